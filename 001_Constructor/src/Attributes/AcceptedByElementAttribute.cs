/*
 * Class attribute naming one element type that accepts the decorated component plug; executing it
 * adds that plug, with the given priority, to that element plug's accepted list.
 */
using Constructor.Elements;
using Constructor.Registry;
using System;

namespace Constructor.Attributes
{
	public class AcceptedByElementAttribute : ActionAttributeBase
	{
		public AcceptedByElementAttribute(Type type, int priority = 0)
		{
			ElementType = type;
			Priority = priority;
		}

		/// <summary>
		/// -1 puts the type after default-priority types when this is its first action attribute.
		/// </summary>
		public override int ActionPriority => -1;
		public Type ElementType { get; }
		public int Priority { get; set; }

		public override void Execute(Type type)
		{
			Components.CompoPlugBase plugInstance = CompoPlugReg.Get(type);
			ElementPlugReg.Get(ElementType).AcceptedComponentPlugs.
				Add(new AcceptedCompoPlug(plugInstance, Priority));
		}
	}
}
