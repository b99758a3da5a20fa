// Stand-in for the TypeReferences plug-in: a serializable reference to a class type and its constraint attribute.
using System;
using UnityEngine;

namespace TypeReferences
{
	[Serializable]
	public sealed class ClassTypeReference
	{
		public ClassTypeReference(Type type)
		{
			Type = type;
		}

		public Type Type { get; }

		public static implicit operator Type(ClassTypeReference reference)
		{
			return reference.Type;
		}

		public static implicit operator ClassTypeReference(Type type)
		{
			return new ClassTypeReference(type);
		}
	}

	public abstract class ClassTypeConstraintAttribute : PropertyAttribute
	{
		public virtual bool IsConstraintSatisfied(Type type)
		{
			return !type.IsAbstract;
		}
	}
}
