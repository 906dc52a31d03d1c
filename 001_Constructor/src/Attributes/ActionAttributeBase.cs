/*
 * Base for class attributes that act on the type they decorate. ExecuteAll keeps the types that
 * carry at least one, sorts them, then calls Execute on each of their attributes with that type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Constructor.Attributes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public abstract class ActionAttributeBase : Attribute
	{
		public abstract void Execute(Type type);

		public virtual int ActionPriority => 0;

		public static void ExecuteAll(IEnumerable<Type> types)
		{
			// Sorting uses only the first matching attribute's ActionPriority, highest first, so a
			// type at 0 runs before one at -1; the true flag also counts inherited attributes.
			IEnumerable<Type> validTypes = 
				from b in types.Select(type => new { type, attributes = type.GetCustomAttributes(typeof(ActionAttributeBase), true) })
				where b.attributes.Length != 0
				orderby ((ActionAttributeBase)b.attributes[0]).ActionPriority descending
				select b.type;
			foreach (Type type in validTypes)
			{
				object[] customAttributes = type.GetCustomAttributes(typeof(ActionAttributeBase), true);
				// Every action attribute on a type runs, in the order reflection returns them.
				for (int j = 0; j < customAttributes.Length; j++)
				{
					((ActionAttributeBase)customAttributes[j]).Execute(type);
				}
			}
		}
	}
}
