/*
 * Script helpers that obtain a generated component under a component parent through
 * GeneratedCompoGetter. When no plug is given, the parent's first accepted plug is used. A plug
 * that allows multiple components must go through an overload taking an owner property and slot
 * number, and a single-use plug through the ownerless one. The wrong pairing throws.
 */
using System;
using Constructor.Components;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using System.Linq;
using System.Windows.Controls;

namespace Constructor.Scripts.StandardMethods
{
	public static class ComponentMethods
	{
		/// <summary>
		/// Finds the collection property by Id and uses it as the component parent; the cast throws
		/// if it is not an ICompoParent.
		/// </summary>
		public static Component GenerateCollectionCompo(this ProjectOrProjectNode node, string collectionId, ObjectProperty owner, int ownerSlotNumber = 0, bool canBeDisabled = false, CompoPlug plug = null)
			=> ((ICompoParent)PropertyMethods.GetCollectionProp(node, collectionId)).GenerateCompo(owner, ownerSlotNumber, canBeDisabled, plug);

		public static Component GenerateCompo(this ICompoParent node, bool canBeDisabled = false, CompoPlug plug = null)
		{
			// First throws InvalidOperationException when the parent accepts no plugs.
			if (plug == null) plug = node.GetAcceptedComponentPlugs().First();
			if (plug.AllowMultiple) throw new Exception("GetComponent: The specified plug can be used multiple times and cannot be used with this overhead. Use an overhead that includes an owner.");

			return new GeneratedCompoGetter() { Parent = node, Plug = plug, CanBeDisabled = canBeDisabled }.Get();
		}

		/// <summary>
		/// Lets a call with only an owner and a bool compile, because the bool cannot fill the int
		/// slot parameter; it forwards with slot 0.
		/// </summary>
		public static Component GenerateCompo(this ICompoParent node, ObjectProperty owner, bool canBeDisabled, CompoPlug plug = null)
			=> node.GenerateCompo(owner, 0, canBeDisabled, plug);

		public static Component GenerateCompo(this ICompoParent node, ObjectProperty owner, int ownerSlotNumber = 0, bool canBeDisabled = false, CompoPlug plug = null)
		{
			if (plug == null) plug = node.GetAcceptedComponentPlugs().First();
			if (!plug.AllowMultiple) throw new Exception("GetComponent: The specified plug can only be used once. Use the basic GetComponent overhead (without an owner) instead.");

			return new GeneratedCompoGetter() { Parent = node, Plug = plug, Owner = owner, OwnerSlotNumber = ownerSlotNumber, CanBeDisabled = canBeDisabled }.Get();
		}
	}
}
