/*
 * A field attribute that accepts a type only when the base constraint passes and InterfaceType is
 * among the interfaces the type implements.
 */
using System;

namespace TypeReferences
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public sealed class ClassImplementsAttribute : ClassTypeConstraintAttribute
	{
        public ClassImplementsAttribute()
        {
        }

		public ClassImplementsAttribute(Type interfaceType)
		{
			InterfaceType = interfaceType;
		}

		public Type InterfaceType { get; private set; }

		public override bool IsConstraintSatisfied(System.Type type)
		{
			if(!base.IsConstraintSatisfied(type))
            {
                return false;
            }

            // GetInterfaces also lists interfaces inherited through base classes and through other
            // interfaces, so indirect implementations match too; a match needs exact type
            // equality, checked in the order the interfaces come back.
            foreach(var interfaceType in type.GetInterfaces())
            {
                if(interfaceType == InterfaceType)
                {
                    return true;
                }
            }

            // Also reached when InterfaceType is null, since no interface equals null.
            return false;
		}
	}
}
