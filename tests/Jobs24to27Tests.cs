/*
 * Tests the physics car's tree actions, the spline path and its strip renderer, the pause
 * reminder, and the main car's visual and audio reactions. Car builds an inactive tagged object
 * holding a Rigidbody, an XmlBehaviorTree and the requested components, so a test can configure
 * every part before it activates the car. Tests feed triggers and collisions through Host.Send,
 * advance frames, and assert on physics values, materials and blackboard flags. The spline
 * expectations are worked out from one fixed straight path. The look tests wire a nested prefab's
 * private links with Set before instantiating it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class Jobs24to27PhysicsCarTests : GameTest
{
	/// <summary>
	/// A leaf may carry a Children element, which the crash test uses to hang its crash sequence
	/// under IfCollideWith. Without a child the element is empty.
	/// </summary>
	static string Leaf(string action, string child = "")
	{
		return "<Node xsi:type=\"LeafNode\" Action=\"" + action + "\"><Children>" + child + "</Children></Node>";
	}

	static string Nodes(string type, params string[] children)
	{
		return "<Node xsi:type=\"" + type + "\"><Children>" + string.Concat(children) + "</Children></Node>";
	}

	// The old physics car as its scene holds it, built inactive so that every Awake sees all its parts.
	static GameObject Car(string tree, params System.Type[] parts)
	{
		var car = new GameObject("Player");
		car.SetActive(false);
		car.tag = "Player";
		car.AddComponent<Rigidbody>();
		var xml = car.AddComponent<XmlBehaviorTree>();
		// Insert(5, ...) places the namespace declaration right after the five characters of the
		// Node tag name, which every root built by Leaf or Nodes starts with. With a null tree,
		// XmlTree stays unset, and tests call the actions directly instead.
		if (tree != null) xml.XmlTree = new TextAsset(tree.Insert(5, " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"")) { name = "J24Car" };
		foreach (System.Type t in parts) car.AddComponent(t);
		return car;
	}

	/// <summary>
	/// A box collider named and tagged with the given tag.
	/// </summary>
	static Collider Other(string tag)
	{
		var other = Make<BoxCollider>(tag);
		other.tag = tag;
		return other;
	}

	[Fact]
	public void J24_PhysicsCar_DrivesStopsAndBreaksApartOnCrash()
	{
		// When a Car collision has been recorded, the crash sequence runs and stops the tree.
		// Otherwise the select falls through to driving.
		string tree = Nodes("SelectNode",
			Leaf("IfCollideWith", Nodes("SequenceNode", Leaf("ChangeModel"), Leaf("TryDetachWheels"), Leaf("StopExecution"))),
			Nodes("SequenceNode", Leaf("WheelTorque"), Leaf("VelocityLimit")));
		GameObject car = Car(tree, typeof(WheelTorque), typeof(VelocityLimit), typeof(BrakeWheelTorque), typeof(StopAtCrossroad), typeof(IfCollideWith),
			typeof(ChangeModel), typeof(TryDetachWheels), typeof(StopExecution), typeof(CenterOfMass), typeof(MeshFilter));
		var wheels = Enumerable.Range(0, 4).Select(i => Make<WheelCollider>("Wheel" + i, car.transform)).ToList();
		GameObject[] wheelObjects = wheels.Select(w => w.gameObject).ToArray();
		// Speed 300 on the blackboard becomes each wheel's motor torque, and VelocityClamp 3 caps
		// the velocity at (0,0,3).
		car.GetComponent<Blackboard>().SetValue("Speed", 300f);
		car.GetComponent<WheelTorque>().wheels = wheels;
		car.GetComponent<BrakeWheelTorque>().wheels = wheels;
		car.GetComponent<VelocityLimit>().VelocityClamp = 3;
		car.GetComponent<IfCollideWith>().Tags = new List<string> { "Car" };
		var crashMesh = new Mesh();
		car.GetComponent<ChangeModel>().Meshes = new[] { crashMesh };
		var detach = car.GetComponent<TryDetachWheels>();
		detach.Wheels = wheelObjects;
		detach.Treshold1 = 5;
		detach.Treshold2 = 10;
		Set(car.GetComponent<CenterOfMass>(), "_value", new Vector3(0, -0.5f, 0));
		car.SetActive(true);
		var body = car.GetComponent<Rigidbody>();
		Host.Step();
		Assert.Equal(new Vector3(0, -0.5f, 0), body.centerOfMass);
		Assert.Equal(300f, wheels[0].motorTorque);
		Assert.Equal(new Vector3(0, 0, 3), body.velocity);

		// A Stoper trigger stops the car: every wheel gets brake torque 1000 and motor torque 0.
		Host.Send(car, "OnTriggerEnter", Other("Stoper"));
		Host.Step();
		Assert.True(car.GetComponent<WheelTorque>().CarStoped);
		Assert.All(wheels, w => Assert.Equal((1000f, 0f), (w.brakeTorque, w.motorTorque)));

		// A Car collision at velocity (0,0,-12) has length 12, which passes both thresholds, 5 and
		// 10. The crash mesh is applied, constraints are cleared, ExecuteOnStart is switched off,
		// and two wheels come loose. Each loose wheel loses its WheelCollider and gains a convex
		// MeshCollider and a Rigidbody of mass 20.
		Host.Send(car, "OnCollisionEnter", new Collision(Other("Car"), new Vector3(0, 0, -12), new ContactPoint(Vector3.forward, Vector3.back)));
		Host.Step();
		Assert.Same(crashMesh, car.GetComponent<MeshFilter>().sharedMesh);
		Assert.Equal(RigidbodyConstraints.None, body.constraints);
		Assert.False(car.GetComponent<XmlBehaviorTree>().ExecuteOnStart);
		Host.Run(0.1f);
		GameObject[] loose = wheelObjects.Where(w => w.transform.parent == null).ToArray();
		Assert.Equal(2, loose.Length);
		Assert.All(loose, w => Assert.True(w.GetComponent<WheelCollider>() == null && w.GetComponent<MeshCollider>().convex && w.GetComponent<Rigidbody>().mass == 20));
		NoErrors();
	}

	[Fact]
	public void IfTriggerStayWith_BrakesWhileTheFirstTaggedColliderStays()
	{
		GameObject car = Car(null, typeof(IfTriggerStayWith), typeof(FireStartBrake), typeof(FireEndBrake), typeof(StopForce));
		car.GetComponent<IfTriggerStayWith>().Tags = new List<string> { "Car" };
		car.GetComponent<StopForce>().Force = 1;
		car.SetActive(true);
		var body = car.GetComponent<Rigidbody>();
		body.velocity = new Vector3(0, 0, 10);
		var board = car.GetComponent<Blackboard>();
		Collider first = Other("Car"), second = Other("Car");
		// A Wall-tagged trigger does not match the Car tag, so the speed stays at 10.
		Host.Send(car, "OnTriggerEnter", Other("Wall"));
		Host.Run(0.05f);
		Assert.Equal(10f, body.velocity.z);
		// Two Car triggers set Stop, and StopForce slows the body below 10.
		Host.Send(car, "OnTriggerEnter", first);
		Host.Send(car, "OnTriggerEnter", second);
		Host.Run(0.05f);
		Assert.True(body.velocity.z < 10);
		// Stop follows the first Car collider to enter. The second one leaving changes nothing,
		// and the first one leaving clears it. When the second enters alone it sets Stop again,
		// and deactivating its object clears Stop after a step without any exit message.
		Host.Send(car, "OnTriggerExit", second);
		Assert.True(board.GetValue<bool>("Stop"));
		Host.Send(car, "OnTriggerExit", first);
		Assert.False(board.GetValue<bool>("Stop"));
		Host.Send(car, "OnTriggerEnter", second);
		Assert.True(board.GetValue<bool>("Stop"));
		second.gameObject.SetActive(false);
		Host.Step();
		Assert.False(board.GetValue<bool>("Stop"));
		NoErrors();
	}

	[Fact]
	public void SteerToLeftAndRight_RunUntilTheSteerTweenHasMovedTheCar()
	{
		GameObject car = Car(null, typeof(SteerTween), typeof(SteerToLeft), typeof(SteerToRight));
		car.SetActive(true);
		var body = car.GetComponent<Rigidbody>();
		var left = car.GetComponent<SteerToLeft>();
		// The action reports Running while the tween moves. After 0.15 s the car is yawed 5 to 15
		// degrees left; by 0.35 s it sits at x -1.5 and reports Success.
		Assert.Equal(ActionResult.Running, left.Process());
		Host.Run(0.15f);
		Assert.Equal(ActionResult.Running, left.Process());
		Assert.InRange(car.transform.localEulerAngles.y, 345f, 355f);
		Host.Run(0.2f);
		Assert.Equal(-1.5f, body.position.x, 3);
		Assert.Equal(ActionResult.Success, left.Process());
		var right = car.GetComponent<SteerToRight>();
		// SteerToRight is expected to end at x 1.5 after its own 0.35 s.
		Assert.Equal(ActionResult.Running, right.Process());
		Host.Run(0.35f);
		Assert.Equal(ActionResult.Success, right.Process());
		Assert.Equal(1.5f, body.position.x, 3);
		NoErrors();
	}

	[Theory]
	[InlineData(4f, 0)]
	[InlineData(6f, 1)]
	public void TryDetachWheels_DetachesOneWheelPerThresholdReached(float speed, int detached)
	{
		GameObject car = Car(null, typeof(TryDetachWheels));
		GameObject[] wheels = Enumerable.Range(0, 4).Select(i => Make<WheelCollider>("Wheel" + i, car.transform).gameObject).ToArray();
		var detach = car.GetComponent<TryDetachWheels>();
		detach.Wheels = wheels;
		detach.Treshold1 = 5;
		detach.Treshold2 = 10;
		car.SetActive(true);
		// A collision velocity of 4 is below Treshold1 5, so the action fails and detaches no
		// wheel. A velocity of 6 reaches Treshold1 but not Treshold2 10, so it succeeds and one
		// wheel loses its parent within 0.1 s.
		car.GetComponent<Blackboard>().SetValue("CollisionVelocity", new Vector3(0, speed, 0));
		Assert.Equal(detached == 0 ? ActionResult.Fail : ActionResult.Success, detach.Process());
		Host.Run(0.1f);
		Assert.Equal(detached, wheels.Count(w => w.transform.parent == null));
	}

	[Fact]
	public void ClampAngle_PullsYawBackAndEndsTheGameWhenOverturned()
	{
		GameObject car = Car(null, typeof(ClampAngle));
		car.SetActive(true);
		var board = car.GetComponent<Blackboard>();
		// With CanClampAngle set, one 0.02 s step pulls a yaw of 20 to 19.
		board.SetValue("CanClampAngle", true);
		car.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		car.transform.eulerAngles = new Vector3(0, 20, 0);
		Host.Step(0.02f);
		Assert.Equal(19f, car.transform.eulerAngles.y, 1);
		string reason = null;
		GameStateEvents.Instance.GameOver += r => reason = r;
		// Rolling the car 90 degrees raises GameOver with reason Clamp Angle, clears CanClampAngle
		// and frees all Rigidbody constraints.
		car.transform.eulerAngles = new Vector3(0, 0, 90);
		Host.Step(0.02f);
		Assert.Equal("Clamp Angle", reason);
		Assert.False(board.GetValue<bool>("CanClampAngle"));
		Assert.Equal(RigidbodyConstraints.None, car.GetComponent<Rigidbody>().constraints);
	}

	[Fact]
	public void WheelTorque_DrivesAgainAfterInitAndDeinitDropsTheCrossroadStop()
	{
		GameObject car = Car(null, typeof(WheelTorque), typeof(BrakeWheelTorque), typeof(StopAtCrossroad));
		var torque = car.GetComponent<WheelTorque>();
		torque.wheels = new List<WheelCollider> { Make<WheelCollider>("Wheel", car.transform) };
		car.GetComponent<BrakeWheelTorque>().wheels = torque.wheels;
		car.SetActive(true);
		// A Car trigger does not stop driving, while a Stoper trigger makes Process fail. Init
		// then makes it succeed again.
		Host.Send(car, "OnTriggerEnter", Other("Car"));
		Assert.Equal(ActionResult.Success, torque.Process());
		Host.Send(car, "OnTriggerEnter", Other("Stoper"));
		Assert.Equal(ActionResult.Fail, torque.Process());
		torque.Init();
		Assert.Equal(ActionResult.Success, torque.Process());
		// Deinit is expected to remove StopAtCrossroad by the next step.
		torque.Deinit();
		Host.Step();
		Assert.Null(car.GetComponent<StopAtCrossroad>());
	}
}

public class Jobs24to27SplineTests : GameTest
{
	/// <summary>
	/// Handles are offsets from MainPoint; the spline test's numbers depend on this.
	/// </summary>
	static SplinePoint Point(float x, float y, Vector3 right, Vector3 left = default)
	{
		return new SplinePoint { MainPoint = new Vector3(x, y, 0), RightPoint = right, LeftPoint = left };
	}

	// A straight 4-unit path along x with uneven handles (3 and 0.5 units long): t does not run with the length.
	static GameObject Wire(int quality, float start, float end)
	{
		GameObject prefab = Host.Prefab("Wire", go =>
		{
			var path = go.AddComponent<CurvedPath>();
			path.SetPoints(new[] { Point(0, 0, new Vector3(3, 0, 0)), Point(4, 0, Vector3.zero, new Vector3(-0.5f, 0, 0)) });
			var strip = go.AddComponent<SplineRenderer>();
			// The private fields are set on the prefab before Instantiate. Width 1 puts each
			// ring's two vertices one unit either side of the path.
			Set(strip, "Path", path);
			Set(strip, "Quality", quality);
			Set(strip, "_startPercent", start);
			Set(strip, "_endPercent", end);
			strip.Width = 1;
		});
		return Object.Instantiate(prefab);
	}

	[Fact]
	public void J25_Splines_RendererBuildsTheStripAlongItsPath()
	{
		// Quality 4 gives 5 rings of two vertices, 10 in all, and 4 quads of two triangles, 4 × 6
		// = 24 indices. Rings are spaced by arc length, so ring 2 (vertices 4 and 5) lies at x ≈
		// 2, half of the 4-unit length.
		GameObject wire = Wire(4, 0, 1);
		Mesh mesh = wire.GetComponent<MeshFilter>().sharedMesh;
		Vector3[] vertices = mesh.vertices;
		Assert.Equal(10, vertices.Length);
		Assert.Equal(24, mesh.triangles.Length);
		Assert.Equal(new Vector3(0, 1, 0), vertices[0]);
		Assert.Equal(new Vector3(0, -1, 0), vertices[1]);
		Assert.Equal(2f, vertices[4].x, 1);
		Assert.Equal(new Vector3(4, -1, 0), vertices[9]);
		// SetPoints rebuilds the mesh. On a path running up y to (0,8), the last ring's second
		// vertex lies on +x. Each ring's first vertex therefore sits 90 degrees counterclockwise
		// from the direction of travel: up for +x, -x for +y.
		wire.GetComponent<CurvedPath>().SetPoints(new[] { Point(0, 0, Vector3.up), Point(0, 8, Vector3.zero, Vector3.down) });
		Assert.Equal(new Vector3(0, 8, 0) + Vector3.right, wire.GetComponent<MeshFilter>().sharedMesh.vertices[9]);
		NoErrors();
	}

	[Fact]
	public void Spline_PercentGoesByArcLengthFromTheFirstPointToTheLast()
	{
		Spline spline = Wire(1, 0, 1).GetComponent<CurvedPath>().Spline;
		Assert.Equal(Vector3.zero, spline.GetPointByPercent(0));
		Assert.Equal(new Vector3(4, 0, 0), spline.GetPointByPercent(1));
		// GetPoint takes the raw curve parameter. The control points are 0, 0 + 3 = 3, 4 - 0.5 =
		// 3.5 and 4, so at t 0.5, x = (0 + 3·3 + 3·3.5 + 4) / 8 = 2.9375. GetPointByPercent
		// measures arc length instead, giving x 2 at 0.5.
		Assert.Equal(2.9375f, spline.GetPoint(0.5f).x, 3);
		Assert.Equal(2f, spline.GetPointByPercent(0.5f).x, 1);
		// For a path running along +x, the 2D normal is up.
		Assert.Equal(Vector3.up, spline.GetNormal2D(0.3f));
	}

	[Fact]
	public void CurvedPath_JoinsPointsOpenOrClosedWithMirroredHandles()
	{
		var path = Make<CurvedPath>();
		SplinePoint[] points = { Point(0, 0, Vector3.right), Point(4, 0, Vector3.right, new Vector3(0, 5, 0)), Point(4, 4, Vector3.zero) };
		path.SetPoints(points);
		// On an open path, three points give two fragments, each spanning half of t: t 0.5 is the
		// middle point and t 1 the last. The second point's left handle (0,5,0) lifts the first
		// fragment above y 0.
		Assert.Equal(2, path.Spline.FragmentCount);
		Assert.Equal(new Vector3(4, 0, 0), path.Spline.GetPoint(0.5f));
		Assert.Equal(new Vector3(4, 4, 0), path.Spline.GetPoint(1));
		Assert.True(path.Spline.GetPoint(0.25f).y > 0);
		// Closing the path adds a third fragment back to the start, so t 1 returns to the origin
		// and t 1/6 is the middle of the first fragment. With mirrored right points that middle is
		// expected to stay at y 0.
		path.UseMirroredRightPoints = true;
		path.Closed = true;
		path.SetPoints(points);
		Assert.Equal(3, path.Spline.FragmentCount);
		Assert.Equal(0f, path.Spline.GetPoint(1f / 6).y, 4);
		Assert.Equal(Vector3.zero, path.Spline.GetPoint(1));
	}

	[Fact]
	public void SplineRenderer_OrdersPercentsClampsTheLastRingAndClearsWithoutPath()
	{
		// The percents 0.35 and 0.1 are expected to be put in order. With Quality 10, rings fall
		// at 0.1, 0.2 and 0.3, plus a last ring clamped to 0.35: 4 rings and 8 vertices. They run
		// from x 0.4 (0.1 × 4) to x 1.4 (0.35 × 4).
		GameObject wire = Wire(10, 0.35f, 0.1f);
		Mesh mesh = wire.GetComponent<MeshFilter>().sharedMesh;
		Assert.Equal(8, mesh.vertices.Length);
		Assert.Equal(new[] { 0, 3, 1, 0, 2, 3 }, mesh.triangles.Take(6));
		Assert.Equal(0.4f, mesh.vertices[0].x, 1);
		Assert.Equal(1.4f, mesh.vertices[7].x, 1);
		var strip = wire.GetComponent<SplineRenderer>();
		// With Path cleared, setting EndPercent rebuilds the strip into an empty mesh.
		Set(strip, "Path", null);
		strip.EndPercent = 1;
		Assert.Empty(wire.GetComponent<MeshFilter>().sharedMesh.vertices);
	}
}

public class Jobs24to27PushTests : GameTest
{
	[Fact]
	public void J26_PushReminder_ScheduledOnPauseCancelledOnResume()
	{
		// Scheduled is static, so it is cleared first to keep notifications left by other tests
		// out of the assertion.
		AndroidLocalNotification.Scheduled.Clear();
		Make<PushBehaviour>();
		var copy = Make<PushBehaviour>();
		// The second PushBehaviour is expected to be destroyed after a step. copy == null relies
		// on Unity's overloaded equality.
		Host.Step();
		Assert.True(copy == null);
		// Pausing schedules exactly one notification, and resuming cancels it.
		Host.Pause(true);
		Assert.Equal((1, 43200L, "Yield", "Come back to Yield!"), Assert.Single(AndroidLocalNotification.Scheduled));
		Host.Pause(false);
		Assert.Empty(AndroidLocalNotification.Scheduled);
	}
}

public class Jobs24to27LookTests : GameTest
{
	/// <summary>
	/// Parenting with worldPositionStays false keeps the child's local pose at its defaults.
	/// </summary>
	static GameObject Child(string name, GameObject parent, params System.Type[] parts)
	{
		var go = new GameObject(name, parts);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static Material Mat(string name) { return new Material(Shader.Find("Standard")) { name = name }; }

	/// <summary>
	/// A mono clip of 44100 samples at 44100 Hz, one second long.
	/// </summary>
	static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

	/// <summary>
	/// Unity appends (Clone) to the names of instantiated copies, so this counts the effect
	/// instances spawned from a prefab.
	/// </summary>
	static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)"); }

	[Fact]
	public void BackLight_CrashLightStaysOnUnderMainCarMaterial()
	{
		Host.AddResource("Powerups/PowerupManagerSettings", ScriptableObject.CreateInstance<PowerupManagerSettings>());
		Material on = Mat("On");
		// After a TrainFlatten crash the back light is expected to keep its enabled material, even
		// though it also carries MainCarMaterial and the root has a MainCarMaterialSwitcher.
		GameObject light = Object.Instantiate(Host.Prefab("Car", root =>
		{
			root.AddComponent<MainCarMaterialSwitcher>();
			Set(Child("BackLight", root, typeof(MainCarMaterial), typeof(BackLight)).GetComponent<BackLight>(), "_enabledMaterial", on);
		})).transform.Find("BackLight").gameObject;
		light.GetComponent<BackLight>().Crash(CrashReason.TrainFlatten);
		Host.Step();
		Assert.Same(on, light.GetComponent<MeshRenderer>().sharedMaterial);
		NoErrors();
	}

	[Fact]
	public void J27_CarLook_BrakeLightBlinkGhostSoundsAndCrashEffects()
	{
		var settings = ScriptableObject.CreateInstance<PowerupManagerSettings>();
		settings.ActivateBlinkTime = 1;
		settings.DeactivateBlinkTime = 2;
		Host.AddResource("Powerups/PowerupManagerSettings", settings);
		// The collision test expects these three effect prefabs to be instantiated.
		foreach (string effect in new[] { "SmokeDark", "CollisionPunch", "CollisionExplosion" }) Host.AddResource("Effects/" + effect, Host.Prefab(effect, null));
		TrailRenderer skidPrefab = Host.Prefab("Skid", go => go.AddComponent<TrailRenderer>()).GetComponent<TrailRenderer>();
		Material normal = Mat("Normal"), ghost = Mat("Ghost"), blink = Mat("Blink"), off = Mat("Off"), on = Mat("On");
		AudioClip move = Clip("Move"), idle = Clip("Idle"), steer = Clip("Steer"), crash = Clip("Crash");
		var wheelMesh = new Mesh();
		Make<HealthManager>();
		Camera camera = Make<Camera>("Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 10, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		// The prefab splits the car into Logic (input, stop, steer) and Body (physics, view,
		// wheel, engine sound). Set wires the private links between the parts.
		GameObject prefab = Host.Prefab("MainCar", root =>
		{
			GameObject logic = Child("Logic", root, typeof(Blackboard), typeof(Rigidbody), typeof(CarInput), typeof(CarStop), typeof(CarSteer));
			GameObject body = Child("Body", root, typeof(Rigidbody), typeof(CarCollisionEffects));
			GameObject view = Child("View", body, typeof(MainCarView));
			GameObject wheel = Child("Wheel", body, typeof(WheelCollider), typeof(MeshFilter));
			wheel.GetComponent<MeshFilter>().sharedMesh = wheelMesh;
			GameObject shell = Child("Shell", view, typeof(MainCarMaterial));
			GameObject light = Child("BackLight", view, typeof(MainCarMaterial), typeof(BackLight));
			GameObject ufo = Child("UFO", view, typeof(UFOView));
			var hum = Child("Engine", body, typeof(PlayOnCarMove)).GetComponent<PlayOnCarMove>();
			(hum.GetComponent<AudioSource>().clip, hum.GetComponent<AudioSource>().loop) = (move, true);
			var stop = logic.GetComponent<CarStop>();
			hum.CarStop = stop;
			Set(stop, "StopTrigger", logic.GetComponent<CarInput>());
			root.AddComponent<Car>();
			var main = root.AddComponent<MainCar>();
			Set(main, "_rigidbody", body.transform);
			Set(main, "_logicbody", logic.transform);
			var sounds = root.AddComponent<MainCarSounds>();
			(sounds.MoveClip, sounds.IdleClip, sounds.SteerClip, sounds.CrashClip) = (move, idle, steer, crash);
			root.AddComponent<MainCarMaterialSwitcher>();
			var effects = body.GetComponent<CarCollisionEffects>();
			Set(effects, "_showSmokeChance", 1f);
			Set(effects, "_smokePosition", body.transform);
			Set(effects, "_partsThatCanBeDetached", new List<GameObject> { wheel });
			Set(view.GetComponent<MainCarView>(), "_carStop", stop);
			Set(view.GetComponent<MainCarView>(), "_carSteer", logic.GetComponent<CarSteer>());
			Set(view.GetComponent<MainCarView>(), "FrontWheels", new[] { wheel.transform });
			var skid = Child("Skid", wheel, typeof(OptSkidmark)).GetComponent<OptSkidmark>();
			Set(skid, "_carStop", stop);
			Set(skid, "SkidPrefab", skidPrefab);
			var paint = shell.GetComponent<MainCarMaterial>();
			(paint.NormalMaterial, paint.GhostMaterial, paint.BlinkMaterial) = (normal, ghost, blink);
			light.GetComponent<MainCarMaterial>().GhostMaterial = ghost;
			var backLight = light.GetComponent<BackLight>();
			Set(backLight, "_stop", stop);
			Set(backLight, "_move", logic.GetComponent<CarMove>());
			Set(backLight, "_input", logic.GetComponent<CarInput>());
			Set(backLight, "_disabledMaterial", off);
			Set(backLight, "_enabledMaterial", on);
			Set(ufo.GetComponent<UFOView>(), "_engineLight", Child("Light", ufo, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
		});
		GameObject car = Object.Instantiate(prefab);
		AudioSource[] sources = car.GetComponents<AudioSource>();
		Transform view = car.transform.Find("Body/View"), ufo = view.Find("UFO"), wheel = car.transform.Find("Body/Wheel");
		AudioSource engine = car.transform.Find("Body/Engine").GetComponent<AudioSource>();
		MeshRenderer shell = view.Find("Shell").GetComponent<MeshRenderer>(), light = view.Find("BackLight").GetComponent<MeshRenderer>();
		// After the game starts, the first AudioSource loops the move clip and the engine plays.
		// The shell shows its normal material, the back light is off, and the UFO hovers above its
		// origin.
		GameStateEvents.Instance.FireStartGame();
		Host.Run(0.2f);
		Assert.Equal((move, true, true), (sources[0].clip, sources[0].isPlaying, engine.isPlaying));
		Assert.Equal((normal, off), (shell.sharedMaterial, light.sharedMaterial));
		Assert.True(ufo.localPosition.y > 0);

		// Holding the mouse at the screen centre brakes. The light turns on, the engine falls
		// silent, the view pitches 1 to 3 degrees, and a skid trail appears under the wheel. After
		// 0.6 s of holding, the first source has switched to the idle clip. Releasing restores the
		// off light and the engine.
		Input.mousePosition = new Vector3(360, 640, 0);
		Input.SetMouseButton(0, true);
		Host.Run(0.3f);
		Assert.Equal((on, false), (light.sharedMaterial, engine.isPlaying));
		Assert.InRange(view.localEulerAngles.x, 1f, 3f);
		Assert.NotNull(wheel.Find("Skid").GetComponentInChildren<TrailRenderer>());
		Host.Run(0.3f);
		Assert.Same(idle, sources[0].clip);
		Input.SetMouseButton(0, false);
		Host.Run(0.1f);
		Assert.Equal((off, true), (light.sharedMaterial, engine.isPlaying));

		// Steering left plays the steer one-shot on the second source. It rolls the view to 345 to
		// 355 degrees and yaws the front wheel to 310 to 320.
		car.GetComponentInChildren<CarSteer>().Steer(-1);
		Host.Run(0.15f);
		Assert.Contains(steer, sources[1].oneShots);
		Assert.InRange(view.localEulerAngles.z, 345f, 355f);
		Assert.InRange(wheel.eulerAngles.y, 310f, 320f);

		// The ghost powerup first blinks to the blink material tinted with its BlinkColor within
		// 0.6 s, then settles on the ghost material.
		var ghostPowerup = ScriptableObject.CreateInstance<Powerup>();
		ghostPowerup.Effects.Add(typeof(PEVisualGhost));
		ghostPowerup.TimeLength = 10;
		ghostPowerup.BlinkColor = Color.red;
		PowerupManager.Instance.ActivatePowerup(ghostPowerup);
		Assert.True(Host.RunUntil(() => shell.sharedMaterial == blink, 0.6f));
		Assert.Equal(Color.red, blink.color);
		Host.Run(1f);
		Assert.Same(ghost, shell.sharedMaterial);

		// The crash plays the crash clip as the last one-shot, stops the first source, deactivates
		// Logic and turns the back light on.
		car.GetComponent<Car>().Crash(CrashReason.TrainFlatten);
		Assert.Equal((crash, false), (sources[1].oneShots.Last(), sources[0].isPlaying));
		Assert.False(car.transform.Find("Logic").gameObject.activeSelf);
		Assert.Same(on, light.sharedMaterial);
		float hover = ufo.localPosition.y;
		// The collision has two contacts, at x 1 and x 3. It is expected to spawn one punch per
		// contact and one explosion at their midpoint, (1 + 3) / 2 = 2, that is (2,0,2). With
		// _showSmokeChance 1, one smoke always appears. Afterwards the UFO stays at its hover
		// height, and the listed wheel is detached with a mass 20 Rigidbody and a MeshCollider
		// that uses its mesh.
		Host.Send(car.transform.Find("Body").gameObject, "OnCollisionEnter", new Collision(Make<BoxCollider>(), new Vector3(0, 0, 18), new ContactPoint(new Vector3(1, 0, 2), Vector3.back), new ContactPoint(new Vector3(3, 0, 2), Vector3.back)));
		Assert.Equal((2, 1, 1), (Count("CollisionPunch"), Count("CollisionExplosion"), Count("SmokeDark")));
		Assert.Equal(new Vector3(2, 0, 2), GameObject.Find("CollisionExplosion(Clone)").transform.position);
		Host.Run(0.2f);
		Assert.Equal(hover, ufo.localPosition.y);
		Assert.Null(wheel.parent);
		Assert.Equal((20f, wheelMesh), (wheel.GetComponent<Rigidbody>().mass, wheel.GetComponentInChildren<MeshCollider>().sharedMesh));
		NoErrors();
	}
}
