/*
 * Resolves the component for one plug under a parent, reusing an existing one where it can and
 * creating a generated one otherwise. Callers set the properties and then call Find. For
 * single-instance plugs the first existing component wins. Otherwise, or when none exists, a flag
 * stored on Owner remembers the component made for that owner, parent key and slot. Each returned
 * component is marked for generated content and added to the active build's UsedComponents.
 */
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.Scripts;
using Constructor.Utilities;

namespace Constructor.Components
{
    internal class CompoFinder
    {
        public bool CanBeDisabled { get; set; }

        public string Label { get; set; }

        public IProjectOrProjectNode Owner { get; set; }

        public int OwnerSlotNumber { get; set; }

        public IHasCompos Parent { get; set; }

        public CompoPlugBase Plug { get; set; }

        public Component Find()
        {
            Component component = null;

            if (Plug.AllowMultiple == false)
            {
                component = CompoFinderUtil.GetFirstCompo(Parent, Plug);
            }

            if (component == null)
            {
                // Reached for multi-instance plugs, and for single-instance plugs that have no
                // component under the parent yet.
                component = GetComponentOfMultiple(Parent);
            }

            // Applies to reused and new components alike; unless CanBeDisabled is true, the
            // component is also forced enabled and locked on.
            component.UsedForGeneratedContent = true;

            if (CanBeDisabled == false)
            {
                component.IsEnabled = true;
                component.CanBeDisabled = false;
            }

            // Overwrites any earlier script label; CompoCreatorUtil never sets Label, so its
            // lookups store null here.
            component.ScriptGeneratedLabel = Label;

            BuildManager.Active.UsedComponents.Add(component);

            return component;
        }

        private Component GetComponentOfMultiple(IHasCompos parent)
        {
            var flag = default(Flag);
            var existingComponent = default(Component);

            if (Owner != null)
            {
                // For example, parent key "abc" and slot 2 give "OwnedComponent_abc_2"; the flag
                // lives on Owner, so one owner can remember one component per parent and slot.
                flag = Flag.Get(Owner, $"OwnedComponent_{parent.Key}_{OwnerSlotNumber}");
                existingComponent = (flag.Value as SerializableNodeReference)?.Node as Component;
            }

            var component = existingComponent;

            // A remembered component is reused only if it still uses this exact plug instance;
            // otherwise a new one is created and the flag is repointed to it.
            if (component != null && ReferenceEquals(component.Plug, Plug))
            {
                return component;
            }

            component = new Component
            {
                Plug = Plug,
                IsGenerated = true
            };

            if (parent is Element)
            {
                component.IsGeneratorExpanded = false;
            }

            ((IProjectOrProjectNode)parent).StandardAddChild(component);

            if (Owner != null)
            {
                // Points the owner's flag at the new component so later calls reuse it.
                flag.Value = new SerializableNodeReference(component);
            }

            // Only components created with no earlier flag target are queued. They are queued on
            // the element's root builder at the priority the element plug gives this component
            // plug.
            if (existingComponent == null && component.Plug is ILegacyBuildableCompo)
            {
                if (parent is Element element)
                {
                    var builder = RootComponentBuilder.GetInstance(element);

                    builder?.AddToQueue(component, element.Plug.GetAcceptedPlugPriority(component.Plug));
                }
            }

            return component;
        }
    }
}
