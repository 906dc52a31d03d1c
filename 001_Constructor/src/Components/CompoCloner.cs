/*
 * Copies components and properties from one project subtree into another. Every new component goes
 * through GeneratedCompoGetter, so copies are marked as generated and a later copy into the same
 * target finds them again. CloneComponent and CloneProp are the entry points, and each builds a
 * cloner that holds the source as Root. CopyComponent and CopyProp recurse through CopyChildProps:
 * a component copies its properties, an object property copies its value and sub-properties, and a
 * collection property copies each enabled child component. Plugs that implement
 * ICompoWithCloneAction or IPropertyWithCustomCloneAction do their own copying instead.
 */
using System.Linq;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;

namespace Constructor.Components
{
    public class CompoCloner
    {
        private CompoCloner() {}

        public Projects.IProjectNode Root { get; set; }

        public static Component CloneComponent(ICompoParent targetParent, Component component)
        {
            // The source component is passed as owner, so the copy is remembered in a flag on the
            // source under slot 0.
            var cloner = new CompoCloner { Root = component };
            return cloner.CopyComponent(component, targetParent, cloner.Root);
        }

        public static Property CloneProp(Property propertyToClone, Projects.IProjectNode targetParent, string targetId)
        {
            return new CompoCloner { Root = propertyToClone }.CopyProp(propertyToClone, targetParent, targetId);
        }

        public void CopyChildProps(Projects.IProjectOrProjectNode sourceParent, Projects.IProjectOrProjectNode targetParent)
        {
            foreach (var property in PropertyGetter.GetAllProperties(sourceParent))
                CopyProp(property, targetParent);
        }

        protected Component CopyComponent(Component source, ICompoParent targetParent, Projects.IProjectOrProjectNode owner, int ownerSlotNumber = 0)
        {
            // Disabled components are not copied, and callers receive null.
            if (!source.IsEnabled)
                return null;

            if (source.Plug is ICompoWithCloneAction x)
                return x.Clone(source, targetParent);

            var component = new GeneratedCompoGetter { Parent = targetParent, Plug = source.Plug, CanBeDisabled = source.CanBeDisabled, Owner = owner, OwnerSlotNumber = ownerSlotNumber }.Get();
            CopyChildProps(source, component);
            return component;
        }

        protected Property CopyProp(Property sourceProperty, Projects.IProjectOrProjectNode targetParent, string targetId = null)
        {
            switch (sourceProperty)
            {
                case ObjectProperty x:
                    return CopyObjectProp(x, targetParent, targetId);

                case CollectionProperty x:
                    return CopyCollectionProp(x, targetParent, targetId);
            }

            return null;
        }

        private CollectionProperty CopyCollectionProp(CollectionProperty source, Projects.IProjectOrProjectNode targetParent, string targetId = null)
        {
            if (targetId == null)
                targetId = source.Id;

            var property = PropertyGetter.GetCollectionProp(targetParent, targetId);
            var i = 0;
            // Only enabled children are counted, so slot numbers skip disabled ones: children A
            // (enabled), B (disabled) and C (enabled) get slots 0 and 1. ToArray takes the list
            // before any copy is made.
            foreach (var component in GeneralCompoGetter.GetAll(source, true).ToArray())
            {
                // The source collection is the owner, so each slot's copy is tracked by a flag on
                // the source, and a later clone into the same target reuses that component.
                CopyComponent(component, property, source, i);
                i++;
            }

            return property;
        }

        private ObjectProperty CopyObjectProp(ObjectProperty sourceProperty, Projects.IProjectOrProjectNode targetParent, string targetId = null)
        {
            if (targetId == null)
                targetId = sourceProperty.Id;

            if (sourceProperty.Plug is IPropertyWithCustomCloneAction x)
            {
                // The plug does its own copying, and null is returned here even if it created a
                // property.
                x.CloneProperty(sourceProperty, targetParent, this, targetId);
                return null;
            }

            // When the lookup gives no property for this id, nothing is copied and null is
            // returned.
            var property = PropertyGetter.GetObjectProp(targetParent, targetId, false);
            if (property == null)
                return null;

            // The value is set as generated before the sub-properties are copied into the new
            // property.
            property.SetGeneratedValue(sourceProperty.Value);
            CopyChildProps(sourceProperty, property);
            return property;
        }
    }
}
