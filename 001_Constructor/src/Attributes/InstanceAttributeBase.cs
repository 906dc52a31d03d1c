/*
 * Runs the action on a new instance made through the type's parameterless constructor, public or
 * not.
 */
using System;

namespace Constructor.Attributes
{
	public abstract class InstanceAttributeBase : ActionAttributeBase
	{
		public abstract void Execute(object instance);

		public override void Execute(Type type)
		{
			Execute(Activator.CreateInstance(type, true));
		}
	}
}
