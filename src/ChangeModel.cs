/*
 * Swaps the body mesh for a random entry from Meshes and gives each wheel filter the mesh at the
 * same index. If a source and clips are set, it plays a random crash clip.
 */
using UnityEngine;
using System;

public class ChangeModel : Action {
	public Mesh[] Meshes;
	public UnityEngine.Mesh[] WheelsMeshes;
	public MeshFilter[] Wheels;
	public AudioSource OneShotSource;
	public AudioClip[] CrashClips;

	MeshFilter _mashFilter;
	
	protected override void Awake () {
		base.Awake ();

		_mashFilter = GetComponent<MeshFilter>();
	}
	
	public override ActionResult Process () {
		if(Meshes.Length == 0) {
			return ActionResult.Fail;
		}
		var mesh = Meshes[UnityEngine.Random.Range(0, Meshes.Length)];
		_mashFilter.mesh = mesh;

		for (int i = 0; i < Wheels.Length; i++) {
			// WheelsMeshes needs at least as many entries as Wheels.
			Wheels[i].mesh = WheelsMeshes[i];
		}

		if(OneShotSource != null && CrashClips != null && CrashClips.Length > 0) {
			OneShotSource.PlayOneShot(CrashClips[UnityEngine.Random.Range(0, CrashClips.Length)]);
		}

		return ActionResult.Success;
	}
}
