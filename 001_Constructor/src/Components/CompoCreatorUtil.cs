/*
 * Extension methods that find or create components under a node and then fill their value
 * property. A component can live in a named collection property or directly under an IHasCompos
 * parent. Owned lookups key the result by an ObjectProp and slot, and need a plug that allows
 * multiple components. Unowned lookups need a plug that allows only one. Both build a CompoFinder
 * and return what Find returns, so each component obtained that way is marked for generated
 * content and recorded in the active build. CreateUserCompo skips the finder and adds a new
 * component on every call.
 */
using System.Linq;
using Constructor.Interfaces;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.Registry;
using Constructor.Utilities;

namespace Constructor.Components
{
    public static class CompoCreatorUtil
    {
        /// <summary>
        /// Finds or creates the component owned by owner (slot 0) in the named collection, then
        /// writes value into its value property through SetGenValue.
        /// </summary>
        public static Component AddToCollection(this IHasProps node, string collectionPropId, ObjectProp owner, object value,
            CompoPlugBase plug = null, bool canBeDisabled = false, string valuePropId = "Value")
        {
            var compo = GetCompoForCollection(node, collectionPropId, owner, plug, canBeDisabled);

            compo.SetGenValue(valuePropId, value);

            return compo;
        }

        /// <summary>
        /// Same as the ObjectProp overload, but the CompoOwner also carries the slot number, so one
        /// property can own a separate component per slot.
        /// </summary>
        public static Component AddToCollection(this IHasProps node, string collectionPropId, CompoOwner owner, object value,
            CompoPlugBase plug = null, bool canBeDisabled = false, string valuePropId = "Value")
        {
            var compo = GetCompoForCollection(node, collectionPropId, owner, plug, canBeDisabled);

            compo.SetGenValue(valuePropId, value);

            return compo;
        }

        /// <summary>
        /// Does not assign a value. It copies propToClone into the component's ObjectProp named
        /// valuePropId through CloneFrom.
        /// </summary>
        public static Component AddToCollection(this IHasProps node, string collectionPropId, CompoOwner owner, ObjectProp propToClone,
            CompoPlugBase plug = null, bool canBeDisabled = false, string valuePropId = "Value")
        {
            var compo = GetCompoForCollection(node, collectionPropId, owner, plug, canBeDisabled);

            compo.GetObject(valuePropId).CloneFrom(propToClone);

            return compo;
        }

        /// <summary>
        /// Adds a new component on every call, with IsUserExpanded set. It is not marked as
        /// generated content or added to the build's used components. The cast requires parent to
        /// also implement IProjectOrProjectNode, otherwise it throws InvalidCastException.
        /// </summary>
        public static Component CreateUserCompo(this IHasCompos parent, CompoPlugBase plug, string label = null)
        {
            Component compo = new Component
            {
                Plug = plug,
                UserLabel = label,
                IsUserExpanded = true
            };

            ((IProjectOrProjectNode)parent).StandardAddChild(compo);

            return compo;
        }

        public static Component GetCompoForCollection(this IHasProps node, string collectionPropId, ObjectProp owner,
            CompoPlugBase plug = null, bool canBeDisabled = false)
        {
            // Wraps the ObjectProp as a CompoOwner with slot 0.
            return GetCompoForCollection(node, collectionPropId, new CompoOwner(owner), plug, canBeDisabled);
        }

        public static Component GetCompoForCollection(this IHasProps node, ObjectProp owner, CompoPlugBase plug = null, bool canBeDisabled = false)
        {
            // Uses the collection property with id "Values".
            return GetCompoForCollection(node, "Values", new CompoOwner(owner), plug, canBeDisabled);
        }

        public static Component GetCompoForCollection(this IHasProps node, CompoOwner owner, CompoPlugBase plug = null, bool canBeDisabled = false)
        {
            return GetCompoForCollection(node, "Values", owner, plug, canBeDisabled);
        }

        public static Component GetCompoForCollection(this IHasProps node, string collectionPropId, CompoOwner owner,
            CompoPlugBase plug = null, bool canBeDisabled = false)
        {
            // The collection returned for collectionPropId must implement IHasCompos, or the cast
            // below throws.
            var collection = node.GetCollection(collectionPropId);

            return ((IHasCompos)collection).GetOwnedCompo(owner, canBeDisabled, plug);
        }

        public static Component GetCompoUsingCollection(this IHasCompos node, bool canBeDisabled, CompoPlugBase plug,
            CollectionProp propToClone, string valuePropId = "Values")
        {
            // The target property defaults to "Values" here, not "Value", because a whole
            // CollectionProp is cloned into it; the unowned path requires a single-instance plug.
            var compo = GetUnownedCompo(node, canBeDisabled, plug);

            compo.GetCollection(valuePropId).CloneFrom(propToClone);

            return compo;
        }

        public static Component GetOwnedCompo(this IHasCompos node, CompoOwner owner, bool canBeDisabled = false, CompoPlugBase plug = null)
        {
            // With no plug given, the node's first accepted plug is used; First throws if the node
            // accepts none.
            if (plug == null)
            {
                plug = node.GetAcceptedComponentPlugs().First();
            }

            // Ownership only matters for multi-instance plugs, because CompoFinder reuses the
            // first existing component of a single-instance plug whatever the owner is.
            if (plug.AllowMultiple == false)
            {
                throw new System.Exception("GetComponent: The specified plug can only be used once. Use GenCompo instead.");
            }

            // The owner's property and slot become part of the flag key CompoFinder uses to
            // remember which component belongs to this owner.
            var finder = new CompoFinder
            {
                Parent = node,
                Plug = plug,
                Owner = owner.Property,
                OwnerSlotNumber = owner.SlotNumber,
                CanBeDisabled = canBeDisabled
            };

            return finder.Find();
        }

        public static Component GetOwnedCompo(this IHasCompos node, ObjectProp owner, CompoPlugBase plug = null, bool canBeDisabled = false)
        {
            return GetOwnedCompo(node, new CompoOwner(owner), canBeDisabled, plug);
        }

        public static Component GetOwnedCompo(this IHasCompos node, ObjectProp owner)
        {
            // Uses slot 0, the node's first accepted plug, and a component that cannot be
            // disabled.
            return GetOwnedCompo(node, new CompoOwner(owner), false);
        }

        public static Component GetUnownedCompo(this IHasCompos node, CompoPlugBase plug, object value, bool canBeDisabled = false,
            string valuePropId = "Value")
        {
            // Gets or creates the single component of the plug, then writes value into its value
            // property.
            var compo = GetUnownedCompo(node, canBeDisabled, plug);

            compo.SetGenValue(valuePropId, value);

            return compo;
        }

        /// <summary>
        /// The property is cloned into the component's value property through the ObjectProp
        /// overload of SetGenValue.
        /// </summary>
        public static Component GetUnownedCompo(this IHasCompos node, CompoPlugBase plug, ObjectProp propToCloneFrom, bool canBeDisabled = false,
            string valuePropId = "Value")
        {
            var compo = GetUnownedCompo(node, canBeDisabled, plug);

            compo.SetGenValue(valuePropId, propToCloneFrom);

            return compo;
        }

        /// <summary>
        /// The unowned component of the registered plug of type T.
        /// </summary>
        public static Component GetUnownedCompo<T>(this IHasCompos node, bool canBeDisabled = false) where T : CompoPlugBase
        {
            // CompoPlugReg.Get<T>() supplies the registered plug instance of type T.
            return GetUnownedCompo(node, canBeDisabled, CompoPlugReg.Get<T>());
        }

        public static Component GetUnownedCompo(this IHasCompos node, bool canBeDisabled = false, CompoPlugBase plug = null)
        {
            if (plug == null)
            {
                plug = node.GetAcceptedComponentPlugs().First();
            }

            // Without an Owner, CompoFinder has no flag to remember a component of a
            // multi-instance plug and would add a new one on every call, so such plugs are
            // refused.
            if (plug.AllowMultiple)
            {
                throw new System.Exception("GetComponent: The specified plug can be used multiple times. Use GenUnowned Compo instead.");
            }

            // No Owner is set, so Find returns the first existing component of the plug, or
            // creates one if there is none.
            var finder = new CompoFinder
            {
                Parent = node,
                Plug = plug,
                CanBeDisabled = canBeDisabled
            };

            return finder.Find();
        }
    }
}
