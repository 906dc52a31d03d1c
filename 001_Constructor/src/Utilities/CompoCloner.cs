using System.Linq;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.Components;

namespace Constructor.Utilities {
    /// <summary>
    /// Private constructor: instances come only from the static clone methods, which set Root to
    /// the item being cloned.
    /// </summary>
    public class CompoCloner {
        private CompoCloner() {
        }

        public IProjectNode Root { get; set; }

        /// <summary>
        /// Creates a clone of the provided compo - possibly owned by a previous parent
        /// or the overall project, and immediatly adds it to the target parent by finding
        /// (and potentially creating) the appropriate compo.
        /// </summary>
        public static Component CloneCompo(IHasCompos targetParent, Component component) {
            // The cloned component is both Root and the owner passed for its copy.
            var cloner = new CompoCloner { Root = component };
            return cloner.CopyCompo(component, targetParent, cloner.Root);
        }

        /// <summary>
        /// Creates a clone of a prop - see <see cref="CloneCompo"/>.
        /// </summary>
        public static Property CloneProp(Property propertyToClone, IHasProps targetParent, string targetId = null) {
            var cloner = new CompoCloner { Root = propertyToClone };
            return cloner.CopyProp(propertyToClone, targetParent, targetId);
        }

        /// <summary>
        /// Mostly a simple copy and paste - but does not copy the ownership information.
        /// Still creates a clone, just like the unexposed <see cref="CopyCompo"/> and
        /// <see cref="CopyProp"/>
        /// </summary>
        public void CopyChildProps(IHasProps sourceParent, IHasProps targetParent) {
            foreach (var x in sourceParent.GetAllProps())
                CopyProp(x, targetParent);
        }

        protected Component CopyCompo(Component source, IHasCompos targetParent, IProjectOrProjectNode owner, int ownerSlotNumber = 0) {
            // Disabled components are not copied and yield null, so callers must allow for null.
            if (!source.IsEnabled)
                return null;
            // A plug with its own clone action replaces the whole default path, so no finder
            // lookup or child prop copying happens here.
            var customClonable = source.Plug as ICompoWithCloneAction;
            if (customClonable != null)
                return customClonable.Clone(source, targetParent);
            // Per the summary above, Find locates or creates the matching component in the target,
            // using plug, owner and slot.
            var result = new CompoFinder {
                Parent = targetParent,
                Plug = source.Plug,
                CanBeDisabled = source.CanBeDisabled,
                Owner = owner,
                OwnerSlotNumber = ownerSlotNumber
            }.Find();
            CopyChildProps(source, result);
            return result;
        }

        /// <summary>
        /// Only object and collection props are copied; any other Property type returns null.
        /// </summary>
        protected Property CopyProp(Property sourceProperty, IHasProps targetParent, string targetId = null) {
            switch (sourceProperty)
            {
                case ObjectProp objectProp:
                    return CopyObjectProp(objectProp, targetParent, targetId);
                case CollectionProp collectionProp:
                    return CopyCollectionProp(collectionProp, targetParent, targetId);
            }

            return null;
        }

        CollectionProp CopyCollectionProp(CollectionProp source, IHasProps targetParent, string targetId = null) {
            if (targetId == null) targetId = source.Id;
            var targetCollection = PropGetter.GetCollection(targetParent, targetId, true);
            // Slot number is the position among enabled compos only. For example, the third
            // enabled compo is copied with owner source and slot 2, and disabled ones are skipped
            // without using a slot.
            var i = 0;
            // A snapshot, so the loop does not enumerate child nodes while copying may change
            // them.
            foreach (var compo in source.GetAllCompos().ToArray())// copy all compos
            {
                CopyCompo(compo, targetCollection, source, i);
                i++;
            }
            return targetCollection;
        }

        ObjectProp CopyObjectProp(ObjectProp sourceProp, IHasProps targetParent, string targetId = null) {
            if (targetId == null) targetId = sourceProp.Id;
            // typically a string will override the value without problems, but there can be exceptions, like the waterfalls.
            var customLogic = sourceProp.Plug as IPropWithCustomCloneAction;
            if (customLogic != null) {
                // Returns null even though the custom action may have written the target.
                customLogic.OnClone(this, sourceProp, targetParent, targetId);
                return null;
            }
            var targetProp = targetParent.GetObject(targetId, false);
            // No target object prop means nothing is copied.
            if (targetProp == null)
                return null;
            // The value is set before child props are copied into the target.
            targetProp.SetGenValue(sourceProp.Value);
            CopyChildProps(sourceProp, targetProp);
            return targetProp;
        }
    }
}
