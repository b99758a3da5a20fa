/*
 * Switches a car's body and wheel meshes to the variant for a chosen color, and gives the matching
 * crash meshes to the ChangeModel on the same object. If the color has no normal entry or no crash
 * entry, SetColor leaves everything unchanged. Awake must run first because it caches both
 * components.
 */
using UnityEngine;


	[RequireComponent(typeof(MeshFilter), typeof(ChangeModel))]
	public class MeshContainer : MonoBehaviour
	{
		public ColorMesh[] Meshes;
		public ColorMesh[] CrashMeshes;
		public MeshFilter[] Wheels;

		private MeshFilter _mesh;
		private ChangeModel _changeModel;

		private void Awake()
		{
			_mesh = GetComponent<MeshFilter>();
			_changeModel = GetComponent<ChangeModel>();
		}

		public void SetColor(CarColor color)
		{
			var
				cm = GetMesh(color);
			if (cm == null)
				return;

			var
				crashCm = GetCrashMesh(color);
			if (crashCm == null)
				return;

			_mesh.mesh = cm.Car;

			// Wheels and cm.Wheels pair up by index, so cm.Wheels needs at least as many entries
			// as Wheels.
			for (var i = 0; i < Wheels.Length; i++)
			{
				Wheels[i].mesh = cm.Wheels[i];
			}

			// A new one-element array replaces ChangeModel's meshes, so it holds only the crash
			// body.
			_changeModel.Meshes = new Mesh[1];
			_changeModel.Meshes[0] = crashCm.Car;

			_changeModel.WheelsMeshes = crashCm.Wheels;
		}

		private ColorMesh GetMesh(CarColor color)
		{
			// The first entry with a matching color wins; later duplicates are ignored.
			foreach (var mesh in Meshes)
			{
				if (mesh.ColorType == color)
					return mesh;
			}

			return null;
		}

		private ColorMesh GetCrashMesh(CarColor color)
		{
			foreach (var mesh in CrashMeshes)
			{
				if (mesh.ColorType == color)
					return mesh;
			}

			return null;
		}

		[System.Serializable]
		public class ColorMesh
		{
			public CarColor ColorType;
			public Mesh Car;
			public Mesh[] Wheels;
		}

		public enum CarColor
		{
			BLUE_DARK,
			BLUE_LIGHT,
			GREEN,
			GREEN_DARK,
			RED,
			YELLOW
		}
	}
