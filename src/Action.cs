/*
 * Base for behaviour-tree leaf actions. Awake caches the sibling Blackboard, Transform and
 * BehaviourTree components, and each subclass implements Process to return an ActionResult.
 */
using UnityEngine;

[RequireComponent(typeof(Blackboard))]
public abstract class Action: MonoBehaviour, IBehaviourAction {
	Transform _transform;
	Blackboard _blackboard;
	BehaviourTree _tree;
	BehaviourTree[] _trees;
		
	public Transform transform { get { return _transform; } }
	public Blackboard blackboard { get { return _blackboard; } }
	public BehaviourTree tree { get { return _tree; } }
	public BehaviourTree[] trees { get { return _trees; } }

	protected virtual void Awake() {
		_blackboard = GetComponent<Blackboard>();
		_transform = GetComponent<Transform>();
		_trees = GetComponents<BehaviourTree>();
		// The object needs at least one BehaviourTree, and the first one found becomes tree.
		_tree = _trees[0];
	}

	public abstract ActionResult Process();
}
