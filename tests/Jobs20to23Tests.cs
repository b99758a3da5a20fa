/*
 * Tests the behaviour-tree, touch, messaging, pooling and level-spawning components with xUnit,
 * using helpers such as Host, Make, Set and Get. The N, L and V helpers write trees as XML
 * strings, and AddTree attaches them as assets. Bot builds an inactive object that carries the
 * three counting actions, so every component is present before activation. Each test then sets up
 * objects, advances frames with Host.Step or Host.Run or calls Execute directly, and asserts on
 * call counts, blackboard values, positions and active flags. Every Bot call overwrites the A, B
 * and C fields, so they always refer to the most recently built bot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

/// <summary>
/// Test action whose Process returns whatever Result holds and counts each call. B and C subclass
/// it only so that one object can carry three distinct actions, which tree leaves name by type.
/// </summary>
public class Jobs20to23A : Action
{
	/// <summary>
	/// Left unset, Result keeps the enum's default value. The sequence tests pass through that
	/// value as a non-failing result.
	/// </summary>
	public ActionResult Result;
	public int Calls;
	public override ActionResult Process() { Calls++; return Result; }
}
public class Jobs20to23B : Jobs20to23A { }
public class Jobs20to23C : Jobs20to23A { }

/// <summary>
/// Counts Init and Deinit calls, so the pooling test can check how often a pooled child is
/// initialised and released.
/// </summary>
public class Jobs20to23Init : MonoBehaviour, PoolObjectInitializer
{
	public int Inits, Deinits;
	public void Init() { Inits++; }
	public void Deinit() { Deinits++; }
}

/// <summary>
/// Records, in order, which handler each broadcast reached.
/// </summary>
public class Jobs20to23Listener : Controller
{
	public List<string> Got = new List<string>();
	[Event("Tap")] void Tap(TouchEvent e) { Got.Add("Tap"); }
	[Event("Long Tap")] void LongTap(TouchEvent e) { Got.Add("Long"); }
	[Event("Swipe")] void Swipe(TouchEvent e) { Got.Add("Swipe"); }
	[Event("Swipe Left")] void Left(TouchEvent e) { Got.Add("Left"); }
	/// <summary>
	/// The second argument true marks the one handler that the controller test still expects to
	/// fire after a scene load.
	/// </summary>
	[Event("J2023 Kept", true)] void Kept(TouchEvent e) { Got.Add("Kept"); }
}

public class Jobs20to23Tests : GameTest
{
	/// <summary>
	/// Bot overwrites these on every call, so the actions of an earlier bot must be captured first,
	/// as the loaded-tree test does with a1.
	/// </summary>
	Jobs20to23A A, B, C;

	/// <summary>
	/// Builds one Node element carrying an xsi:type and the given attributes. With no kids the
	/// Children element is left out entirely.
	/// </summary>
	static string N(string type, string attrs, params string[] kids)
	{
		return "<Node xsi:type=\"" + type + "\" " + attrs + ">" + (kids.Length > 0 ? "<Children>" + string.Concat(kids) + "</Children>" : "") + "</Node>";
	}
	static string L(string action) { return N("LeafNode", "Action=\"" + action + "\""); }
	/// <summary>
	/// A setter node whose Name is the blackboard key and whose Value is the text to parse into
	/// that key's type.
	/// </summary>
	static string V(string type, string name, string value) { return N(type, "Name=\"" + name + "\" Value=\"" + value + "\""); }

	/// <summary>
	/// Insert(6, ...) adds the XML Schema instance namespace declaration right after the six
	/// characters of the opening Node tag and its space, so the xsi:type attributes resolve. The
	/// asset name is also the name that BehaviourTreeNode Name attributes refer to, as J2023Main1
	/// shows.
	/// </summary>
	static XmlBehaviorTree AddTree(GameObject go, string name, string root)
	{
		var tree = go.AddComponent<XmlBehaviorTree>();
		tree.XmlTree = new TextAsset(root.Insert(6, "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" ")) { name = name };
		return tree;
	}

	// An object with actions A, B, C and StopExecution and one tree per root (named name0, name1, ...); only the first may run by itself.
	XmlBehaviorTree[] Bot(string name, bool run, params string[] roots)
	{
		// The object stays inactive until every action and tree is configured, so nothing runs
		// before ExecuteOnStart is decided.
		var go = new GameObject("Bot");
		go.SetActive(false);
		A = go.AddComponent<Jobs20to23A>();
		B = go.AddComponent<Jobs20to23B>();
		C = go.AddComponent<Jobs20to23C>();
		go.AddComponent<StopExecution>();
		XmlBehaviorTree[] trees = roots.Select((r, i) => AddTree(go, name + i, r)).ToArray();
		foreach (XmlBehaviorTree t in trees) t.ExecuteOnStart = run && t == trees[0];
		go.SetActive(true);
		return trees;
	}

	[Fact]
	public void J20_BehaviourTrees_XmlTreeSetsValuesRunsActionsAndSubtreeThenStops()
	{
		// The second root becomes tree J2023Main1, and the BehaviourTreeNode in the first tree
		// runs it as a subtree. That subtree only calls B.
		XmlBehaviorTree[] t = Bot("J2023Main", true, N("SequenceNode", "", V("SetVector3Node", "Target", "1.5,0,-2"), V("SetIntNode", "Lane", "2"),
			V("SetFloatNode", "Speed", "0.5"), V("SetBooleanNode", "IsPlay", "true"), V("SetStringNode", "Level", "Road"), V("SetKeyCodeNode", "Key", "Space"),
			L("Jobs20to23A"), N("BehaviourTreeNode", "Name=\"J2023Main1\""), L("StopExecution")), L("Jobs20to23B"));
		// While A reports Running, the sequence stops at A on each run, so the subtree and
		// StopExecution are not reached yet.
		A.Result = ActionResult.Running;
		Host.Run(0.1f);
		Blackboard bb = A.blackboard;
		Assert.Equal(new object[] { new Vector3(1.5f, 0, -2), 2, 0.5f, true, "Road", KeyCode.Space }, new[] { "Target", "Lane", "Speed", "IsPlay", "Level", "Key" }.Select(k => bb.GetValue(k)));
		// A value changed while A is still running survives the next run, because the sequence
		// resumes at A instead of rerunning the setter nodes.
		bb.SetValue("Lane", 7);
		Host.Run(0.1f);
		Assert.Equal(7, bb.GetValue("Lane"));
		Assert.Equal(0, B.Calls);
		// Once A succeeds, the subtree calls B once and StopExecution then halts the tree. That is
		// why B.Calls stays at 1 for the rest of the 0.1 s run.
		A.Result = ActionResult.Success;
		Host.Run(0.1f);
		Assert.Equal(1, B.Calls);
		// Restart starts again from the top: within one step Lane returns to 2 and B runs a second
		// time.
		t[0].Restart();
		Host.Step();
		Assert.Equal(2, bb.GetValue("Lane"));
		Assert.Equal(2, B.Calls);
		// A separate tree whose root Rect is 100 by 40. Organize is expected to place the added
		// child at x 170.
		XmlBehaviorTree laid = Bot("J2023Laid", false, "<Node xsi:type=\"SequenceNode\"><Rect width=\"100\" height=\"40\" /></Node>")[0];
		laid.Root.Children.Add(new LeafNode { xmlRect = new Node.XmlRect() });
		laid.Organize();
		Assert.Equal(170f, laid.Root.Children[0].rect.x);
		NoErrors();
	}

	[Fact]
	public void Jobs20to23_Sequence_StopsAtFailureAndResumesAtRunningChild()
	{
		XmlBehaviorTree t = Bot("J2023Seq", false, N("SequenceNode", "", L("Jobs20to23A"), L("Jobs20to23B"), L("Jobs20to23C")))[0];
		B.Result = ActionResult.Fail;
		// Call 1 runs A, then B fails. Call 2 runs A and B again, and B is now Running. Call 3
		// resumes at B without calling A and goes on to C. That gives A 2, B 3, C 1.
		Assert.Equal(ActionResult.Fail, t.Execute());
		B.Result = ActionResult.Running;
		Assert.Equal(ActionResult.Running, t.Execute());
		B.Result = ActionResult.Success;
		Assert.Equal(ActionResult.Success, t.Execute());
		Assert.Equal(new[] { 2, 3, 1 }, new[] { A.Calls, B.Calls, C.Calls });
	}

	[Fact]
	public void Jobs20to23_Select_TakesFirstNonFailingChildAndResumesThere()
	{
		XmlBehaviorTree t = Bot("J2023Sel", false, N("SelectNode", "", L("Jobs20to23A"), L("Jobs20to23B"), L("Jobs20to23C")))[0];
		A.Result = ActionResult.Fail;
		B.Result = ActionResult.Running;
		// A fails and B runs, so A has 1 call and B has 1. The next Execute resumes at B, so A
		// stays at 1 and C is never reached.
		Assert.Equal(ActionResult.Running, t.Execute());
		B.Result = ActionResult.Success;
		Assert.Equal(ActionResult.Success, t.Execute());
		Assert.Equal(new[] { 1, 2, 0 }, new[] { A.Calls, B.Calls, C.Calls });
		// With every child failing, the select has nothing left to choose and fails too.
		A.Result = B.Result = C.Result = ActionResult.Fail;
		Assert.Equal(ActionResult.Fail, t.Execute());
	}

	[Fact]
	public void Jobs20to23_Repeat_CountsDownAndRepeatUntilFailEndsOnFailure()
	{
		// Each Execute makes one pass. Passes 1 to 3 each call A, and the third pass uses up
		// RepeatCount 3 and goes on to B. B keeps repeating in passes 3 and 4. In pass 5, B fails,
		// which ends RepeatUntilFail and the sequence with Success: A 3, B 3.
		XmlBehaviorTree t = Bot("J2023Rep", false, N("SequenceNode", "", N("RepeatNode", "RepeatCount=\"3\"", L("Jobs20to23A")), N("RepeatUntilFailNode", "", L("Jobs20to23B"))))[0];
		var results = new List<ActionResult>();
		for (int i = 0; i < 4; i++) results.Add(t.Execute());
		B.Result = ActionResult.Fail;
		results.Add(t.Execute());
		Assert.Equal(new[] { ActionResult.Running, ActionResult.Running, ActionResult.Running, ActionResult.Running, ActionResult.Success }, results);
		Assert.Equal(new[] { 3, 3 }, new[] { A.Calls, B.Calls });
	}

	[Theory]
	[InlineData(ActionResult.Success, ActionResult.Fail, ActionResult.Success)]
	[InlineData(ActionResult.Fail, ActionResult.Success, ActionResult.Success)]
	[InlineData(ActionResult.Running, ActionResult.Running, ActionResult.Running)]
	public void Jobs20to23_InverterAndSucceeder_MapTheChildResult(ActionResult child, ActionResult inverted, ActionResult succeeded)
	{
		// Both trees wrap the same action A, so a single Result drives both decorators. Running
		// passes through both unchanged.
		XmlBehaviorTree[] t = Bot("J2023Dec", false, N("InverterNode", "", L("Jobs20to23A")), N("SucceederNode", "", L("Jobs20to23A")));
		A.Result = child;
		Assert.Equal(inverted, t[0].Execute());
		Assert.Equal(succeeded, t[1].Execute());
	}

	[Fact]
	public void Jobs20to23_LoadedTree_IsCopiedForASecondObjectNotShared()
	{
		string xml = N("SequenceNode", "", V("SetIntNode", "Lane", "2"), L("Jobs20to23A"));
		// Both bots load an asset named J2023Shared0. The second object must get its own tree,
		// otherwise it would resume at the first bot's running A instead of succeeding.
		XmlBehaviorTree first = Bot("J2023Shared", false, xml)[0];
		Jobs20to23A a1 = A;
		a1.Result = ActionResult.Running;
		first.Execute();
		XmlBehaviorTree second = Bot("J2023Shared", false, xml)[0];
		Assert.Equal(ActionResult.Success, second.Execute());
		Assert.Equal(2, A.blackboard.GetValue("Lane"));
		// Lane 5 on the first bot's blackboard survives its next Execute, because that tree
		// resumes at a1 rather than rerunning SetIntNode. In all, a1 gets 2 calls and the second
		// bot's A gets 1.
		a1.blackboard.SetValue("Lane", 5);
		a1.Result = ActionResult.Success;
		Assert.Equal(ActionResult.Success, first.Execute());
		Assert.Equal(5, a1.blackboard.GetValue("Lane"));
		Assert.Equal(new[] { 2, 1 }, new[] { a1.Calls, A.Calls });
	}

	[Fact]
	public void Jobs20to23_Tree_ExecutionIntervalKeepsItsRate()
	{
		// With 0.04 s between runs, 1.2 s gives 1.2 / 0.04 = 30 calls. The range tolerates one
		// extra call at the boundary.
		Bot("J2023Interval", true, L("Jobs20to23A"))[0].ExecutionInterval = 0.04f;
		Host.Run(1.2f);
		Assert.InRange(A.Calls, 30, 31);
	}

	[Fact]
	public void Jobs20to23_Blackboard_RoundTripsValuesThroughSerialization()
	{
		// OnBeforeSerialize fills the parallel _keys, _types and _values lists. Copying those
		// lists into a fresh Blackboard and calling OnAfterDeserialize rebuilds its entries.
		var bb = Make<Blackboard>();
		var values = new Dictionary<string, object> { { "i", 3 }, { "f", 2.5f }, { "b", true }, { "s", "road" }, { "k", KeyCode.Space }, { "v", new Vector3(1.5f, -2, 0.25f) } };
		foreach (var pair in values) bb.SetValue(pair.Key, pair.Value);
		// The Queue and the null string are set but are absent from the expected dictionary, so
		// the round trip is expected to drop both.
		bb.SetValue("q", new Queue<int>());
		bb.SetValue<string>("n", null);
		bb.OnBeforeSerialize();
		var copy = Make<Blackboard>();
		copy._keys.AddRange(bb._keys);
		copy._types.AddRange(bb._types);
		copy._values.AddRange(bb._values);
		copy.OnAfterDeserialize();
		Assert.Equal(values, copy.Entries);
	}

	static void Camera2D()
	{
		// An orthographic camera ten units back on z, tagged MainCamera so that Camera.main finds
		// it.
		var cam = Make<Camera>("Camera");
		cam.orthographic = true;
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		Make<TouchManager>();
	}

	/// <summary>
	/// A square BoxCollider2D of the given side, with detector T and a listener that records the
	/// events the detector sends.
	/// </summary>
	static Jobs20to23Listener Touchable<T>(float size) where T : TouchableComponent
	{
		Camera2D();
		var go = new GameObject("Touchable");
		go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
		go.AddComponent<T>();
		return go.AddComponent<Jobs20to23Listener>();
	}

	// Mouse at a world point (orthographic size 5 on 720x1280: 128 px a unit), button down or up, one frame.
	static void Finger(float x, float y, bool down)
	{
		// For example, x 2 gives 360 + 2 * 128 = 616 px, two units right of the screen centre at
		// (360, 640).
		Input.mousePosition = new Vector3(360 + x * 128, 640 + y * 128, 0);
		Input.SetMouseButton(0, down);
		Host.Step();
	}

	[Fact]
	public void J21_Touch_ButtonAnimatesWhileTouched()
	{
		// The button keeps BoxCollider2D's default one-unit size, so it reaches half a unit from
		// the centre.
		Camera2D();
		var button = new GameObject("Button");
		button.AddComponent<BoxCollider2D>();
		var touch = button.AddComponent<TouchDetector>();
		touch.StartTouchEvent = "Button Start Touch";
		touch.EndTouchEvent = "Button End Touch";
		Animator animator = button.AddComponent<AnimatedButtonController>().GetComponent<Animator>();
		// A press at x 2 lies outside the collider, so Clicked stays false. A press at the centre
		// sets Clicked, and a release at y 0.2, still inside, clears it.
		Finger(2, 0, true);
		Assert.False(animator.GetBool("Clicked"));
		Finger(2, 0, false);
		Finger(0, 0, true);
		Assert.True(animator.GetBool("Clicked"));
		Finger(0, 0.2f, true);
		Finger(0, 0.2f, false);
		Assert.False(animator.GetBool("Clicked"));
		NoErrors();
	}

	[Fact]
	public void Jobs20to23_Tap_TooLongOrEndingOutsideSendsNothing()
	{
		// The 0.4 box reaches 0.2 from the centre. A quick press and release taps. A press held
		// 0.3 s is too long. A release at x 0.3 ends outside the box. Only the first sends Tap.
		Jobs20to23Listener l = Touchable<TapDetector>(0.4f);
		Finger(0, 0, true);
		Finger(0, 0, false);
		Finger(0, 0, true);
		Host.Run(0.3f);
		Finger(0, 0, false);
		Finger(0, 0, true);
		Finger(0.3f, 0, false);
		Assert.Equal(new[] { "Tap" }, l.Got);
	}

	[Fact]
	public void Jobs20to23_LongTap_FiresOnceAfterTapTime()
	{
		Jobs20to23Listener l = Touchable<LongTapDetector>(1);
		// A press held 1 s, against TapTime 0.5, sends Long exactly once. A press held 0.3 s sends
		// nothing.
		l.GetComponent<LongTapDetector>().TapTime = 0.5f;
		Finger(0, 0, true);
		Host.Run(1);
		Finger(0, 0, false);
		Finger(0, 0, true);
		Host.Run(0.3f);
		Finger(0, 0, false);
		Assert.Equal(new[] { "Long" }, l.Got);
	}

	[Fact]
	public void Jobs20to23_Swipe_FiresItsDirectionOncePerTouch()
	{
		// Each touch drags one unit left over three frames and sends Swipe then Left only once,
		// although the finger keeps moving.
		Jobs20to23Listener l = Touchable<SwipeDetector>(1);
		for (int i = 0; i < 2; i++)
		{
			Finger(0, 0, true);
			Finger(-0.5f, 0, true);
			Finger(-1, 0, true);
			Finger(-1, 0, false);
		}
		Assert.Equal(new[] { "Swipe", "Left", "Swipe", "Left" }, l.Got);
	}

	[Fact]
	public void Jobs20to23_Controller_HandlersFollowEnableTargetAndSceneLoad()
	{
		var l = Make<Jobs20to23Listener>();
		// DontDestroyOnLoad keeps the listener alive across the scene load.
		UnityEngine.Object.DontDestroyOnLoad(l);
		var e = new TouchEvent();
		// A broadcast aimed at another object is ignored, and one aimed at the listener's own
		// object arrives. A disabled listener misses a broadcast, and re-enabling it restores
		// delivery.
		MessageManager.Broadcast("Tap", e, new GameObject("Other"));
		MessageManager.Broadcast("Tap", e, l.gameObject);
		l.enabled = false;
		MessageManager.Broadcast("Tap", e);
		l.enabled = true;
		MessageManager.Broadcast("Tap", e);
		Host.RegisterScene("J2023Scene");
		SceneManager.LoadScene("J2023Scene");
		Host.Step();
		// After the load, the ordinary Tap handler no longer fires, while the handler declared
		// with true does.
		MessageManager.Broadcast("Tap", e);
		MessageManager.Broadcast("J2023 Kept", e);
		Assert.Equal(new[] { "Tap", "Tap", "Kept" }, l.Got);
	}

	static ObjectPool Pool(string name, GameObject prefab, bool fixedSize = false)
	{
		var go = new GameObject(name);
		// The pool stays inactive until Prefab, InitCount and FixedSize are set. InitCount 1
		// leaves one object ready before the first Retain.
		go.SetActive(false);
		var pool = go.AddComponent<ObjectPool>();
		pool.Prefab = prefab;
		pool.InitCount = 1;
		pool.FixedSize = fixedSize;
		go.SetActive(true);
		return pool;
	}

	[Fact]
	public void J22_Pooling_RetainFreeInitsAndRestoresChildPoses()
	{
		// The prefab's wheel sits at local (1,0,0) and carries an initializer that counts its
		// calls.
		GameObject prefab = Host.Prefab("Car", p =>
		{
			p.AddComponent<MainObject>();
			var wheel = new GameObject("Wheel");
			wheel.transform.SetParent(p.transform, false);
			wheel.transform.localPosition = Vector3.right;
			wheel.AddComponent<Jobs20to23Init>();
		});
		ObjectPool pool = Pool("CarPool", prefab);
		GameObject car = pool.Retain(new Vector3(0, 0, 20), Quaternion.identity);
		Transform wheel = car.transform.Find("Wheel");
		Assert.True(car.activeSelf);
		Assert.Equal(new Vector3(0, 0, 20), car.transform.position);
		// The wheel is moved to (5,5,5) and the car freed. The pool is expected to deactivate the
		// car, restore the wheel's prefab pose, and hand back the same instance on the next
		// Retain.
		wheel.localPosition = new Vector3(5, 5, 5);
		pool.Free(car);
		Assert.False(car.activeSelf);
		Assert.Equal(Vector3.right, wheel.localPosition);
		Assert.Same(car, pool.Retain(Vector3.zero, Quaternion.identity));
		Jobs20to23Init init = wheel.GetComponent<Jobs20to23Init>();
		// After retain, free, retain, the wheel's initializer has seen two Init and two Deinit
		// calls.
		Assert.Equal(new[] { 2, 2 }, new[] { init.Inits, init.Deinits });
		NoErrors();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Jobs20to23_ObjectPool_GrowsUnlessFixedSize(bool fixedSize)
	{
		ObjectPool pool = Pool("Pool", Host.Prefab("Thing", null), fixedSize);
		// The first Retain uses the object made up front. The second either adds another child or,
		// with FixedSize, returns null and leaves one child.
		GameObject first = pool.Retain(Vector3.zero, Quaternion.identity);
		GameObject second = pool.Retain(Vector3.zero, Quaternion.identity);
		Assert.NotNull(first);
		Assert.Equal(fixedSize, second == null);
		Assert.Equal(fixedSize ? 1 : 2, pool.transform.childCount);
	}

	[Fact]
	public void J23_OldLevels_TreeLoadsPlacesAndRemovesLevels()
	{
		// Each registered scene creates one object named after itself. The StartScene-tagged
		// object is expected to be gone after the second load.
		foreach (string n in new[] { "LvlA", "LvlB" }) Host.RegisterScene(n, () => new GameObject(n));
		new GameObject("Start").tag = "StartScene";
		Make<Player>();
		var go = new GameObject("Levels");
		go.SetActive(false);
		var select = go.AddComponent<SelectRandomLevel>();
		select.StartSegmentCount = 2;
		select.StraightLevels = new List<SelectRandomLevel.Level> { new SelectRandomLevel.Level { Name = "LvlA" }, new SelectRandomLevel.Level { Name = "LvlB" } };
		select.Levels = select.StraightLevels;
		// SelectRandomLevel was added above with its level lists. These are the remaining actions
		// the tree leaves name, spelled as the leaves spell them.
		foreach (Type type in new[] { typeof(IfLoadNewLevel), typeof(LevelLoad), typeof(FindLevelGameObgect), typeof(RenameLevelObject), typeof(RepositionLevel), typeof(RemoveLoadedScene) }) go.AddComponent(type);
		// The succeeder lets the outer sequence reach RemoveLoadedScene on every run, even when
		// the loading branch fails.
		AddTree(go, "J2023Levels", N("SequenceNode", "", N("SucceederNode", "", N("SequenceNode", "", L("IfLoadNewLevel"), L("SelectRandomLevel"), L("LevelLoad"),
			L("FindLevelGameObgect"), L("RenameLevelObject"), L("RepositionLevel"))), L("RemoveLoadedScene")));
		go.SetActive(true);
		Host.Run(0.1f);
		Blackboard bb = go.GetComponent<Blackboard>();
		string first = bb.GetValue<string>("PreviousLevel");
		// The first loaded level is renamed with suffix _1 and placed at z 28.
		GameObject level1 = GameObject.Find(first + "_1");
		Assert.Equal(28, level1.transform.position.z);
		// After the player moves to z 100, the next level differs from the first, gets suffix _2
		// and sits at z 68, 40 further on.
		Player.Instance.transform.position = new Vector3(0, 0, 100);
		Host.Run(0.1f);
		string second = bb.GetValue<string>("PreviousLevel");
		Assert.NotEqual(first, second);
		Assert.Equal(68, GameObject.Find(second + "_2").transform.position.z);
		// level1 == null uses Unity's overloaded equality, which is true once the object has been
		// destroyed.
		Assert.True(level1 == null);
		Assert.Null(GameObject.FindGameObjectWithTag("StartScene"));
		NoErrors();
	}

	[Fact]
	public void Jobs20to23_RandomTimerSpawn_SpawnObjectRetainsFromNamedPool()
	{
		// Host.Prefab("Enemy", null) supplies a prefab with no extra components.
		ObjectPool pool = Pool("EnemyPool", Host.Prefab("Enemy", null));
		var spawner = new GameObject("Spawner");
		spawner.SetActive(false);
		spawner.transform.position = new Vector3(1.5f, 0, 50);
		spawner.AddComponent<XmlBehaviorTree>();
		spawner.AddComponent<SpawnObject>().Colors = new[] { MeshContainer.CarColor.RED };
		var timer = spawner.AddComponent<RandomTimerSpawn>();
		timer.Min = timer.Max = 1;
		// Prefab holds the pool's object name, not a prefab. Min = Max = 1 fixes the delay at one
		// second. At 0.9 s the pool's pre-made enemy is still inactive; by 1.1 s it is active at
		// the spawner's position.
		timer.Prefab = "EnemyPool";
		spawner.SetActive(true);
		Host.Run(0.9f);
		GameObject car = pool.transform.GetChild(0).gameObject;
		Assert.False(car.activeSelf);
		Host.Run(0.2f);
		Assert.True(car.activeSelf);
		Assert.Equal(spawner.transform.position, car.transform.position);
		// A second spawn one second later finds no free object, so the pool grows to two children.
		Host.Run(1);
		Assert.Equal(2, pool.transform.childCount);
		NoErrors();
	}

	[Fact]
	public void Jobs20to23_SpawnObject_SpeedsUpRootLimitAndTorqueOnce()
	{
		Pool("TruckPool", Host.Prefab("Truck", p =>
		{
			p.AddComponent<XmlBehaviorTree>();
			p.AddComponent<VelocityLimit>().VelocityClamp = 10;
			p.AddComponent<WheelTorque>().StartPower = 4;
		}));
		var spawner = new GameObject("Spawner");
		spawner.SetActive(false);
		spawner.AddComponent<XmlBehaviorTree>();
		var spawn = spawner.AddComponent<SpawnObject>();
		spawn.Colors = new[] { MeshContainer.CarColor.RED };
		spawn.SpeedModify = 1.5f;
		spawner.SetActive(true);
		// With SpeedModify 1.5, the spawned truck's VelocityClamp goes from 10 to 15 and its
		// StartPower from 4 to 6.
		spawn.OnSpawn("TruckPool");
		GameObject truck = GameObject.Find("TruckPool").transform.GetChild(0).gameObject;
		Assert.Equal(15f, truck.GetComponent<VelocityLimit>().VelocityClamp, 3);
		Assert.Equal(6f, truck.GetComponent<WheelTorque>().StartPower, 3);
		NoErrors();
	}

	[Fact]
	public void Jobs20to23_PoolLevelGenerator_QuietSectorsFirstThenAlternatesAndRecycles()
	{
		Make<Player>();
		var coins = new GameObject("Coins");
		coins.SetActive(false);
		coins.AddComponent<XmlBehaviorTree>();
		var gen = coins.AddComponent<GenerateCoins>();
		// The coin generator asks for 3 coins. Its blackboard later receives the sector the
		// generator places.
		gen.NumbersOfCoins.Add(3);
		coins.SetActive(true);
		var go = new GameObject("Levels");
		go.SetActive(false);
		var levels = go.AddComponent<PoolLevelGenerator>();
		Set(levels, "CoinsGenerator", gen);
		levels.RemoveDistance = -50;
		levels.AddDistance = 30;
		// Sector is a non-public nested type, so the test creates instances by reflection, fills
		// their fields with Set, and adds them to the private Sectors list.
		Type sectorType = typeof(PoolLevelGenerator).GetNestedType("Sector", BindingFlags.NonPublic);
		var sectors = new GameObject[5];
		// Sectors 0 to 2 are marked NoObstacles. Sector 4 requires DifficultyMin 5, while sector 3
		// requires nothing.
		for (int i = 0; i < 5; i++)
		{
			sectors[i] = new GameObject("S" + i);
			sectors[i].SetActive(false);
			object s = Activator.CreateInstance(sectorType);
			Set(s, "GameObject", sectors[i]);
			Set(s, "NoObstacles", i < 3);
			Set(s, "DifficultyMin", i == 4 ? 5 : 0);
			Get<IList>(levels, "Sectors").Add(s);
		}
		go.SetActive(true);
		Host.Step();
		// Before the game starts only quiet sectors are shown. There are two of them, at z -30 and
		// 10, 40 apart.
		GameObject[] shown = sectors.Where(s => s.activeSelf).OrderBy(s => s.transform.position.z).ToArray();
		Assert.Equal(2, shown.Length);
		Assert.All(shown, s => Assert.True(Array.IndexOf(sectors, s) < 3));
		Assert.Equal(new[] { -30f, 10f }, shown.Select(s => s.transform.position.z));
		// Once the game starts and the player is at z 40, sector 3 is placed at 50, the next slot
		// 40 after 10. The sector at -30, now 70 behind the player and beyond RemoveDistance -50,
		// is hidden. The coin generator receives sector 3 as LevelObject.
		GameStateEvents.Instance.FireStartGame();
		Player.Instance.transform.position = new Vector3(0, 0, 40);
		Host.Step();
		Assert.Equal(50, sectors[3].transform.position.z);
		Assert.True(sectors[3].activeSelf);
		Assert.False(shown[0].activeSelf);
		Assert.Equal(1, levels.LoadedLevels);
		Assert.Same(sectors[3], gen.blackboard.GetValue<GameObject>("LevelObject"));
		NoErrors();
	}

	[Fact]
	public void Jobs20to23_Spawners_DeciderPlaneAndSparksSpawn()
	{
		GameObject left = new GameObject("Left"), right = new GameObject("Right");
		var deciderGo = new GameObject("Decider");
		deciderGo.SetActive(false);
		var decider = deciderGo.AddComponent<SpawnerDecider>();
		decider.LeftSpawners = new[] { left };
		decider.RightSpawners = new[] { right };
		deciderGo.SetActive(true);
		// Activating the decider is expected to leave exactly one of the two sides active.
		Assert.NotEqual(left.activeSelf, right.activeSelf);

		var planes = Make<PlaneSpawner>();
		Transform at = new GameObject("At").transform;
		// A yaw of 90 degrees makes the spawn point face +x.
		at.position = new Vector3(3, 30, 100);
		at.rotation = Quaternion.Euler(0, 90, 0);
		planes.SpawnPositions = new[] { at };
		planes.PlanePrefab = Host.Prefab("Plane", p => p.AddComponent<StraightMoveVehicle>());
		var car = new GameObject("MainCar");
		car.SetActive(false);
		// The main car's two body references point at its own transform.
		Set(car.AddComponent<MainCar>(), "_rigidbody", car.transform);
		Set(car.GetComponent<MainCar>(), "_logicbody", car.transform);
		car.SetActive(true);
		planes.Min = planes.Max = 1;

		var wire = new GameObject("Wire");
		wire.SetActive(false);
		// The wire's path runs 10 units along x. With TimeForPath 2 and SpawnRate 0.5, the first
		// step is expected to fill the path with 2 / 0.5 = 4 particles.
		wire.AddComponent<CurvedPath>().SetPoints(new[] { new SplinePoint(), new SplinePoint { MainPoint = new Vector3(10, 0, 0) } });
		var sparks = wire.AddComponent<ElectricitySpawner>();
		Set(sparks, "ElectricParticle", Host.Prefab("Spark", p => p.AddComponent<ElectricityParticle>().TimeForPath = 2).GetComponent<ElectricityParticle>());
		sparks.SpawnRate = 0.5f;
		wire.SetActive(true);
		Host.Step();
		Assert.Equal(4, wire.GetComponentsInChildren<ElectricityParticle>().Length);
		Host.Run(3);
		// After 3 s the plane has flown 29 to 30 units along its facing, +x, with no drift in z.
		Vector3 flown = GameObject.Find("Plane(Clone)").transform.position - at.position;
		Assert.InRange(flown.x, 29f, 30f);
		Assert.Equal(0f, flown.z, 3);
		// Particles keep being replaced: 3 to 5 are alive at any time, all between x 0 and 10
		// along the wire.
		ElectricityParticle[] alive = wire.GetComponentsInChildren<ElectricityParticle>();
		Assert.InRange(alive.Length, 3, 5);
		Assert.All(alive, e => Assert.InRange(e.transform.localPosition.x, 0, 10));
		NoErrors();
	}
}
