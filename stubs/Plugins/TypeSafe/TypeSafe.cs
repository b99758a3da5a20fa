// Stand-in for the TypeSafe resource wrappers: typed handles over UnityEngine.Resources.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TypeSafe
{
	public interface IResource
	{
		string Name { get; }
		string Path { get; }
	}

	public class Resource<T> : IResource where T : Object
	{
		public Resource(string name, string path)
		{
			Name = name;
			Path = path;
		}

		public string Name { get; }
		public string Path { get; }

		public T Load()
		{
			return (T)Resources.Load(Path);
		}

		public static implicit operator T(Resource<T> resource)
		{
			return resource.Load();
		}
	}

	public class PrefabResource : Resource<GameObject>
	{
		public PrefabResource(string name, string path) : base(name, path)
		{
		}

		public GameObject Instantiate()
		{
			return Object.Instantiate(Load());
		}
	}

	public static class TypeSafeUtil
	{
		public static List<Resource<T>> GetResourcesOfType<T>(IList<IResource> resources) where T : Object
		{
			return resources.OfType<Resource<T>>().ToList();
		}

		public static void UnloadAll(IList<IResource> resources)
		{
			Resources.UnloadUnusedAssets();
		}
	}

	public sealed class Scene
	{
		public Scene(string name, int index)
		{
			this.name = name;
		}

		public string name { get; }
	}

	public sealed class SortingLayer
	{
		public SortingLayer(string name, int id)
		{
			this.name = name;
		}

		public string name { get; }
	}
}
