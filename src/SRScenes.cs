using UnityEngine;

/// <summary>
/// Scene Resources auto-generated using TypeSafe v1.2.2-Unity5
/// </summary>
using TypeSafe;
using System.Collections.ObjectModel;
using System.Collections.Generic;

public sealed class SRScenes {
	const string _tsInternal="1.2.2-Unity5";

	private SRScenes() {
	}

	/// <summary>
	/// The getters below read fixed positions in this list, so order matters; each Scene's second
	/// argument equals its position here.
	/// </summary>
	static IList<Scene> __all = new ReadOnlyCollection<Scene>(
		new [] {
               new Scene("Preloader",0)
,new Scene("Launcher",1)
,new Scene("main",2)
,new Scene("Garage",3)
		});

	/// <summary>Gets the scene Preloader</summary>
	public static Scene Preloader { get { return __all[0]; } }
	/// <summary>Gets the scene Launcher</summary>
	public static Scene Launcher { get { return __all[1]; } }
	/// <summary>Gets the scene main</summary>
	public static Scene main { get { return __all[2]; } }
	/// <summary>Gets the scene Garage</summary>
	public static Scene Garage { get { return __all[3]; } }

	/// <summary>The list of all defined Scene Resources</summary>
	public static IList<Scene> All { get {return __all;} }
}
