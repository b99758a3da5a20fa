/*
 * A field attribute that accepts a type only when the base constraint passes and the type is a
 * strict subtype of BaseType.
 */
using System;

namespace TypeReferences
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public sealed class ClassExtendsAttribute : ClassTypeConstraintAttribute
	{
        public ClassExtendsAttribute()
        {
        }
		public ClassExtendsAttribute(Type baseType)
		{
			BaseType = baseType;
		}

		public Type BaseType { get; private set; }

		public override bool IsConstraintSatisfied(System.Type type)
		{
			// The final test excludes BaseType itself, so only types derived from it pass.
			return base.IsConstraintSatisfied(type) && BaseType.IsAssignableFrom(type) && type != BaseType;
		}
	}
}
