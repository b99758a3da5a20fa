/*
 * Runs a behaviour tree of nodes on a Unity object. Awake collects the object's IBehaviourAction
 * components by type name and builds the root through CreateTree. Then Update, LateUpdate or
 * FixedUpdate ticks it, optionally throttled to ExecutionInterval. Each tick resumes from the
 * current node, which sequence and select nodes set to themselves while a child is Running and
 * change as they stop. Leaf nodes look up actions by name, value nodes write converted strings
 * into the shared Blackboard, and decorator nodes reshape one child's result. XmlBehaviorTree
 * reads trees from an XML text asset and caches a parsed tree per asset name, giving later trees
 * deep copies wired to their owner.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

[RequireComponent(typeof(Blackboard))]
public abstract class BehaviourTree : MonoBehaviour, PoolObjectInitializer
{
    /// <summary>
    /// Snapshot of ExecuteOnStart taken in Awake, so Init and Restart can turn ticking back on
    /// after StopExecution cleared the public flag.
    /// </summary>
    private bool _execute;
    /// <summary>
    /// Doubles as the run switch: every update callback checks it, and StopExecution clears it.
    /// </summary>
    public bool ExecuteOnStart = true;
    /// <summary>
    /// Picks the tick callback: Update ticks only when neither flag is set, and with both set
    /// LateUpdate and FixedUpdate both tick.
    /// </summary>
    public bool UseFixedUpdate = false;
    public bool UseLateUpdate = false;
    /// <summary>
    /// Seconds between ticks; zero or less ticks on every callback.
    /// </summary>
    public float ExecutionInterval = 0;
    private Node _root = null;
    /// <summary>
    /// Node the next Execute resumes from; null means start at the root.
    /// </summary>
    private Node _currentNode = null;
    
    private Blackboard _blackboard;

    public Node Root { get { return _root; } set { this._root = value; } }
    /// <summary>
    /// Keyed by each component's runtime class name; a second component of the same class makes Add
    /// throw in InitActions.
    /// </summary>
    Dictionary<string, IBehaviourAction> _actions = new Dictionary<string, IBehaviourAction>();
    /// <summary>
    /// Time accumulated toward the next interval tick.
    /// </summary>
    float _timer;

    /// <summary>
    /// Called once from Awake after actions are registered; a null result makes every Execute
    /// report Fail.
    /// </summary>
    public abstract Node CreateTree();

	public Node CurrentNode
	{
		set { this._currentNode = value; }
	}

    /// <summary>
    /// Names of the registered actions, in dictionary enumeration order.
    /// </summary>
    public string[] Actions
    {
        get
        {
            string[] data = new string[_actions.Count];
            int i = 0;

            foreach (var o in _actions)
            {
                data[i] = o.Key;
                i++;
            }

            return data;
        }
    }

    /// <summary>
    /// Pool hook: restores the run flag captured in Awake, undoing a StopExecution from a previous
    /// use.
    /// </summary>
    public void Init()
    {
        this.ExecuteOnStart = this._execute;
    }

    public void Deinit()
    {

    }

    /// <summary>
    /// Order matters: the run flag is captured before anything can change it, and actions are
    /// registered before CreateTree builds the root.
    /// </summary>
    void Awake()
    {
        this._execute = ExecuteOnStart;
        _blackboard = GetComponent<Blackboard>();
        InitActions();
        _root = CreateTree();
    }

    public void InitActions()
    {
        _actions.Clear();
        IBehaviourAction[] actions = GetComponents<IBehaviourAction>();
        foreach (IBehaviourAction action in actions)
        {
            // The key is the concrete class name, which is what a LeafNode's Action attribute must
            // match.
            _actions.Add(action.GetType().Name, action);
        }
    }

    private void Start()
    {
        // Runs one tick immediately, before the per-frame ticks that follow.
        if (ExecuteOnStart)
            Execute();
    }

    private void Update()
    {
        if (ExecuteOnStart && !UseFixedUpdate && !UseLateUpdate)
        {
            ExecuteFromDeltaTime(Time.deltaTime);
        }
    }

    private void LateUpdate()
    {
        if (ExecuteOnStart && UseLateUpdate)
        {
            ExecuteFromDeltaTime(Time.deltaTime);
        }
    }

    private void FixedUpdate()
    {
        if (ExecuteOnStart && UseFixedUpdate)
        {
            ExecuteFromDeltaTime(Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// The timer keeps its remainder, so a 0.5 interval fed 0.3 and then 0.3 ticks once at 0.6 and
    /// keeps 0.1; a single call ticks at most once even if several intervals have built up.
    /// </summary>
    private void ExecuteFromDeltaTime(float deltaTime)
    {
        if (ExecutionInterval > 0)
        {
            _timer += deltaTime;
            if (_timer >= ExecutionInterval)
            {
                _timer -= ExecutionInterval;
                Execute();
            }
        }
        else
        {
            Execute();
        }
    }

    /// <summary>
    /// Resets node state from the root down, resumes at the root and restores the run flag; needs a
    /// non-null root.
    /// </summary>
    public void Restart()
    {
        ExecuteOnStart = _execute;
        _currentNode = _root;
        _root.Restart();
    }

    /// <summary>
    /// Processes only the current node; composite nodes move the current node as they report
    /// Running or stop, so successive calls resume mid-tree.
    /// </summary>
    public ActionResult Execute()
    {
        if (_root == null) return ActionResult.Fail;
        if (_currentNode == null)
            _currentNode = _root;

        return _currentNode.ProcessNode();
    }

    /// <summary>
    /// Only clears the run flag; the current node and node state are kept until Restart, and Init
    /// turns ticking back on.
    /// </summary>
    public void StopExecution()
    {
        this.ExecuteOnStart = false;
    }

    internal IBehaviourAction GetAction(string name)
    {
        if (_actions.ContainsKey(name))
            return _actions[name];

        return null;
    }

    internal Blackboard GetBlackboard()
    {
        return _blackboard;
    }

    /// <summary>
    /// Searches only XmlBehaviorTree components on this same object, matching the XML asset's name.
    /// </summary>
    public BehaviourTree FindXmlTree(string treeName)
    {
        XmlBehaviorTree[] trees = GetComponents<XmlBehaviorTree>();
        foreach (XmlBehaviorTree tree in trees)
        {
            if (tree.XmlTree.name == treeName)
            {
                return tree;
            }
        }
        return null;
    }
}


/// <summary>
/// Runs another XmlBehaviorTree on the same object, found by asset name, as a subtree; its result
/// is that tree's Execute result.
/// </summary>
[Serializable]
public class BehaviourTreeNode : Node
{
    private BehaviourTree _tree;

    [XmlAttribute("Name")]
    public string TreeName { get; set; }
    [XmlIgnore]
    public BehaviourTree NodeTree
    {
        get
        {
            // Resolved on first use and cached; a failed lookup stays null and is tried again on
            // the next read.
            if (_tree == null)
                _tree = this.Tree.FindXmlTree(TreeName);
            return _tree;
        }
        set { this._tree = value; }
    }

    public override ActionResult ProcessNode()
    {
        if (NodeTree == null) return ActionResult.Fail;
        // Reads the field directly because the NodeTree check just above has cached it.
        return _tree.Execute();
    }

    protected override void CopyImpl(Node copyable, Node copy)
    {
        var copyableObject = copyable as BehaviourTreeNode;
        var copyObject = copy as BehaviourTreeNode;

        // Only the name is copied; the copy resolves the subtree again through its own tree.
        copyObject.TreeName = (string)copyableObject.TreeName.Clone();
        base.CopyImpl(copyable, copy);

    }
}


/// <summary>
/// Writes a named value into the owning tree's blackboard; subclasses choose how the XML Value text
/// is converted.
/// </summary>
[Serializable]
[XmlInclude(typeof(SetFloatNode))]
[XmlInclude(typeof(SetKeyCodeNode))]
[XmlInclude(typeof(SetStringNode))]
[XmlInclude(typeof(SetIntNode))]
[XmlInclude(typeof(SetVector3Node))]
[XmlInclude(typeof(SetBooleanNode))]
public abstract class BlackboardValueNode : Node
{
    private object _value;

    [XmlAttribute("Name")]
    public string Name { get; set; }
    [XmlAttribute("Value")]
    public string XmlValue { get; set; }
    [XmlIgnore]
    public object Value
    {
        get
        {
            // Converted once on first read and cached; a conversion that yields null is repeated
            // on each read.
            if (_value == null)
                _value = ConvertValue(XmlValue);
            return _value;
        }
        set { this._value = value; }
    }

    protected abstract object ConvertValue(string value);

    public override ActionResult ProcessNode()
    {
        // Fails without touching any blackboard when the node has no tree.
        if (Tree == null) return ActionResult.Fail;

        Tree.GetBlackboard().SetValue(Name, Value);
        return ActionResult.Success;
    }

    protected override void CopyImpl(Node copyable, Node copy)
    {
        var copyableObject = copyable as BlackboardValueNode;
        var copyObject = copy as BlackboardValueNode;

        // Only the raw strings are copied, so the copy converts its value again on first use.
        copyObject.Name = (string)copyableObject.Name.Clone();
        copyObject.XmlValue = (string)copyableObject.XmlValue.Clone();

        base.CopyImpl(copyable, copy);
    }
}


/// <summary>
/// Swaps Success and Fail of its first child; Running passes through and extra children are
/// ignored.
/// </summary>
[Serializable]
public class InverterNode : Node
{
    public override ActionResult ProcessNode()
    {
        if (Children == null || Children.Count == 0)
            return ActionResult.Fail;

        var result = Children[0].ProcessNode();
        if (result == ActionResult.Running)
            return ActionResult.Running;

        if (result == ActionResult.Fail)
            return ActionResult.Success;

        return ActionResult.Fail;
    }
}


/// <summary>
/// Runs a named action; on Success it chains into its first child and returns that child's result
/// instead.
/// </summary>
[Serializable]
public class LeafNode : Node
{
    private IBehaviourAction _action;

    [XmlAttribute("Action")]
    public string XmlAction { get; set; }
    [XmlIgnore]
    public IBehaviourAction Action
    {
        get
        {
            // The lookup needs Tree to be set; an unknown name yields null, so the node fails and
            // looks up again next tick.
            if (_action == null)
                _action = Tree.GetAction(XmlAction);
            return _action;
        }
        set { this._action = value; }
    }

    public override ActionResult ProcessNode()
    {
        if (Action == null) return ActionResult.Fail;

        var result = Action.Process();
        if (result == ActionResult.Success && Children != null && Children.Count > 0)
            return Children[0].ProcessNode();

        return result;
    }

    protected override void CopyImpl(Node copyable, Node copy)
    {
        var copyableObject = copyable as LeafNode;
        var copyObject = copy as LeafNode;

        copyObject.XmlAction = (string)copyableObject.XmlAction.Clone();

        base.CopyImpl(copyable, copy);
    }
}


/// <summary>
/// The XmlInclude list lets the serializer read and write each concrete node type through the
/// Node-typed Children list.
/// </summary>
[Serializable]
[XmlInclude(typeof(SequenceNode))]
[XmlInclude(typeof(SetVector3Node))]
[XmlInclude(typeof(SelectNode))]
[XmlInclude(typeof(RepeatUntilFailNode))]
[XmlInclude(typeof(RepeatNode))]
[XmlInclude(typeof(LeafNode))]
[XmlInclude(typeof(InverterNode))]
[XmlInclude(typeof(BlackboardValueNode))]
[XmlInclude(typeof(BehaviourTreeNode))]
[XmlInclude(typeof(SucceederNode))]
[XmlInclude(typeof(SetKeyCodeNode))]
[XmlInclude(typeof(SetStringNode))]
[XmlInclude(typeof(SetBooleanNode))]
[XmlInclude(typeof(SetIntNode))]
[XmlInclude(typeof(SetFloatNode))]
public abstract class Node
{
    public class XmlRect
    {
        [XmlAttribute] public float x { get; set; }
        [XmlAttribute] public float y { get; set; }
        [XmlAttribute] public float width { get; set; }
        [XmlAttribute] public float height { get; set; }
    }

    /// <summary>
    /// All zeros means unset; the rect getter then fills it from xmlRect.
    /// </summary>
    private Rect _rect = new Rect(0, 0, 0, 0);

    [XmlIgnore]
    public BehaviourTree Tree { get; set; }
    [XmlArray("Children"), XmlArrayItem("Node")]
    public List<Node> Children { get; set; }
    [XmlElement("Rect")]
    public XmlRect xmlRect { get; set; }
    [XmlIgnore]
    public Rect rect
    {
        get
        {
            // A rect set to all zeros counts as unset and is replaced by xmlRect on the next read.
            if (_rect.Equals(new Rect(0, 0, 0, 0)) && xmlRect != null)
            {
                _rect = new Rect(xmlRect.x, xmlRect.y, xmlRect.width, xmlRect.height);
            }

            return _rect;
        }
        set { this._rect = value; }
    }

    public virtual void Restart()
    {
        if (Children != null)
            foreach (Node n in Children)
                n.Restart();
    }

    public abstract ActionResult ProcessNode();

    /// <summary>
    /// Deep copy: builds the same concrete type through its parameterless constructor, and CopyImpl
    /// overrides copy their fields and call base to copy children. Tree, xmlRect, cached lookups
    /// and execution indices start fresh in the copy.
    /// </summary>
    public Node Copy()
    {
        var copy = (Node)Activator.CreateInstance(this.GetType());
        this.CopyImpl(this, copy);
        return copy;
    }

    protected virtual void CopyImpl(Node copyable, Node copy)
    {
        if (copyable.Children != null)
        {
            copy.Children = new List<Node>();
            foreach (var child in copyable.Children)
                copy.Children.Add(child.Copy());
        }
    }

    /// <summary>
    /// Depth-first search that returns the direct parent of child by reference, or null when child
    /// is absent or is this node itself.
    /// </summary>
    public Node FindParent(Node child)
    {
        if (child == null) return null;
        if (Children == null || Children.Count == 0) return null;
        foreach (Node n in Children)
        {
            if (n == child) return this;
            else
            {
                var parent = n.FindParent(child);
                if (parent != null) return parent;
            }
        }
        return null;
    }

    public void Print()
    {
        Debug.Log(this.GetType().Name);
        if (Children != null)
        {
            foreach (Node n in Children)
                n.Print();
        }
    }
}


[Serializable]
public class RepeatNode : Node
{
    int _count;
    /// <summary>
    /// Zero or less, including this -1 default, means repeat forever.
    /// </summary>
    int _repeatCount = -1;

    [XmlAttribute("RepeatCount")]
    public int RepeatCount
    {
        get
        {
            return _repeatCount;
        }
        set
        {
            // Setting the count also resets the runs that remain.
            _count = value;
            _repeatCount = value;
        }
    }

    /// <summary>
    /// With RepeatCount 3 and a child that finishes every tick, ticks 1 and 2 return Running as
    /// _count goes from 3 to 2 to 1. Tick 3 drops it to 0, resets it to 3 and returns the child's
    /// last result. Without a limit it reports Running whatever the child returns.
    /// </summary>
    public override ActionResult ProcessNode()
    {
        if (Children == null || Children.Count == 0)
            return ActionResult.Success;

        var result = Children[0].ProcessNode();

        // Checked after the child has run, so an unlimited repeat still ticks its child every
        // time.
        if (_repeatCount <= 0) return ActionResult.Running;

        if (result == ActionResult.Running)
            return ActionResult.Running;

        _count--;
        if (_count > 0) return ActionResult.Running;

        _count = _repeatCount;
        return result;
    }

    public override void Restart()
    {
        _count = _repeatCount;
        base.Restart();
    }

    protected override void CopyImpl(Node copyable, Node copy)
    {
        var copyableObject = copyable as RepeatNode;
        var copyObject = copy as RepeatNode;

        copyObject.RepeatCount = copyableObject.RepeatCount;

        base.CopyImpl(copyable, copy);

    }
}


/// <summary>
/// Keeps ticking its first child and reports Running until the child fails, then Success; with no
/// children it succeeds at once.
/// </summary>
[Serializable]
public class RepeatUntilFailNode : Node
{
    public override ActionResult ProcessNode()
    {
        if (Children == null || Children.Count == 0)
            return ActionResult.Success;

        var result = Children[0].ProcessNode();
        if (result == ActionResult.Fail)
        {
            return ActionResult.Success;
        } 

        return ActionResult.Running;
    }
}


[Serializable]
public class SelectNode : Node
{
    int _executionIndex = 0;

    /// <summary>
    /// Tries children in order, starting from the one left Running last time; the first child that
    /// does not fail decides the result.
    /// </summary>
    public override ActionResult ProcessNode()
    {
        if (Children != null)
        {
            for (int i = _executionIndex; i < Children.Count; i++)
            {
                var child = Children[i];
                var result = child.ProcessNode();
                if (result == ActionResult.Fail) continue;
                else if (result == ActionResult.Running)
                {
                    // Marks itself as the resume point so the next Execute starts here, not at the
                    // root, and skips the children that already failed.
                    Tree.CurrentNode = this;
                    _executionIndex = i;
                    return ActionResult.Running;
                }
                else
                {
                    // Clears the resume point so the next Execute starts from the root again.
                    Tree.CurrentNode = null;
                    _executionIndex = 0;
                    return ActionResult.Success;
                }
            }
        }
        
        // Reached when every child failed or there are no children.
        _executionIndex = 0;
        return ActionResult.Fail;
    }

    public override void Restart()
    {
        _executionIndex = 0;
        base.Restart();
    }
}


[Serializable]
public class SequenceNode : Node
{
    int _executionIndex = 0;

    /// <summary>
    /// Runs children in order until one does not succeed: with A Success and B Running it returns
    /// Running with index 1, and the next tick starts at B without running A again.
    /// </summary>
    public override ActionResult ProcessNode()
    {
        if (Children != null)
        {
            for(int i=_executionIndex; i<Children.Count; i++)
            {
                var child = Children[i];
                var result = child.ProcessNode();
                if(result != ActionResult.Success)
                {
                    if(result == ActionResult.Running)
                    {
                        Tree.CurrentNode = this;
                        _executionIndex = i;
                    }
                    else
                    {
                        Tree.CurrentNode = null;
                        _executionIndex = 0;
                    }
                    
                    return result;
                }
            }
        }

        // Each remaining child succeeded, or there were none; the index resets for the next pass.
        _executionIndex = 0;
        return ActionResult.Success;
    }

    public override void Restart()
    {
        _executionIndex = 0;
        base.Restart();
    }
}


public class SetBooleanNode : BlackboardValueNode
{
    protected override object ConvertValue(string value)
    {
        return Convert.ChangeType(value, TypeCode.Boolean);
    }
}


/// <summary>
/// Convert parses with the current culture, so the decimal separator follows it.
/// </summary>
public class SetFloatNode : BlackboardValueNode
{
    protected override object ConvertValue(string value)
    {
        return Convert.ChangeType(value, TypeCode.Single);
    }
}


public class SetIntNode : BlackboardValueNode
{
    protected override object ConvertValue(string value)
    {
        return Convert.ChangeType(value, TypeCode.Int32);
    }
}


public class SetKeyCodeNode : BlackboardValueNode
{
    protected override object ConvertValue(string value)
    {
        // The text must name a KeyCode member, matched case-sensitively.
        return Enum.Parse(typeof(KeyCode), value);
    }
}


public class SetStringNode : BlackboardValueNode
{
    protected override object ConvertValue(string value)
    {
        return value;
    }
}


public class SetVector3Node : BlackboardValueNode
{
    protected override object ConvertValue(string value)
    {
        // Uses the same Vector3 text format as the blackboard's stored values.
        return new Vector3Serializer().Deserialize(value);
    }
}


/// <summary>
/// Reports Success whatever its first child returns, except Running, which passes through.
/// </summary>
[Serializable]
public class SucceederNode : Node
{
    public override ActionResult ProcessNode()
    {
        if (Children != null && Children.Count > 0)
        {
            var result = Children[0].ProcessNode();
            if (result == ActionResult.Running)
                return ActionResult.Running;
        }
        
        return ActionResult.Success;
    }
}


public class XmlBehaviorTree : BehaviourTree
{
    public TextAsset XmlTree;

    /// <summary>
    /// Static, so every tree in the process shares it. The first tree to load an asset keeps the
    /// parsed instance itself, and later trees get copies of it.
    /// </summary>
    static Dictionary<string, Node> _loaded = new Dictionary<string, Node>();

    public override Node CreateTree()
    {
        if (XmlTree == null)
        {
            return null;
        }

        // The cache is used only in play mode, so loads outside play mode always parse the asset
        // again.
        if (Application.isPlaying)
        {
            Node cachedNode = null;
            if (_loaded.TryGetValue(XmlTree.name, out cachedNode))
            {
                Node loadedNode = cachedNode.Copy();
                // Copies carry no Tree reference, so every node is wired to this tree.
                initNode(loadedNode);
                return loadedNode;
            }
        }

        var serializer = getSerializer();
        Node node = (Node)serializer.Deserialize(new System.IO.StringReader(XmlTree.text));
        initNode(node);

        if (Application.isPlaying)
        {
            if (!_loaded.ContainsKey(XmlTree.name))
            {
                _loaded.Add(XmlTree.name, node);
            }
        }
        return node;
    }

    private XmlSerializer getSerializer()
    {
        // Lists the known node types explicitly, alongside the XmlInclude attributes on Node.
        return new XmlSerializer(typeof(Node), new[] {
            typeof(BlackboardValueNode),
            typeof(InverterNode),
            typeof(LeafNode),
            typeof(RepeatNode),
            typeof(RepeatUntilFailNode),
            typeof(SelectNode),
            typeof(SequenceNode),
            typeof(SucceederNode),
            typeof(SetIntNode),
            typeof(SetFloatNode),
            typeof(SetBooleanNode),
            typeof(SetStringNode),
            typeof(SetKeyCodeNode),
            typeof(SetVector3Node),
            typeof(BehaviourTreeNode),
        });
    }

    void initNode(Node node)
    {
        node.Tree = this;
        if (node.Children != null)
        {
            foreach (Node n in node.Children)
                initNode(n);
        }
    }


    public void Organize()
    {
        OrganizeNodePosition(this.Root, 0, 0);
    }

    /// <summary>
    /// Lays the subtree out left to right by depth and top to bottom by order, and returns the
    /// height offset after it. A root with two leaf children goes to (20, 50); the first child goes
    /// to (170, 50), then height grows by 70; the second goes to (170, 120), then 20 more, so 90 is
    /// returned.
    /// </summary>
    private int OrganizeNodePosition(Node node, int depth, int height)
    {
        // Needs an xmlRect on every node; width and height are kept from it.
        node.xmlRect.x = depth * 150 + 20;
        node.xmlRect.y = height + 50;

        node.rect = new Rect()
        {
            x = node.xmlRect.x,
            y = node.xmlRect.y,
            width = node.xmlRect.width,
            height = node.xmlRect.height,
        };

        var currentHeight = height;
        for (int i = 0; node.Children != null && i < node.Children.Count; i++)
        {
            currentHeight = OrganizeNodePosition(node.Children[i], depth + 1, currentHeight);

            if(i!=node.Children.Count - 1)
            {
                currentHeight += 70;
            }
            else
            {
                currentHeight += 20;
            }
        }
        return currentHeight;
    }
}
