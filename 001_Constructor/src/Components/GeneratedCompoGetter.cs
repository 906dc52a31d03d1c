/*
 * Gets or creates the component that generated content writes into under Parent, so repeated
 * generation reuses existing components instead of adding new ones. When the plug allows only one
 * component, Get reuses the first matching one. Otherwise GetComponentOfMultiple looks up, through
 * a flag on Owner, the component that an owner slot produced before. Every result is marked as
 * used for generated content and recorded in the active build's used components.
 */
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.Projects;
using Constructor.Scripts;

namespace Constructor.Components
{
    public class GeneratedCompoGetter
    {
        public bool CanBeDisabled { get; set; }
        public string Label { get; set; }
        public IProjectOrProjectNode Owner { get; set; }
        public int OwnerSlotNumber { get; set; }
        public ICompoParent Parent { get; set; }
        public CompoPlug Plug { get; set; }

        public Component Get()
        {
            Component component = null;

            // Disabled components count here too, so a single-instance plug's component is found
            // even when switched off.
            if (!Plug.AllowMultiple)
                component = GeneralCompoGetter.GetFirst(Parent, false, Plug);

            if (component == null)
                component = GetComponentOfMultiple(Parent);

            component.UsedForGeneratedContent = true;
            // A component that may not be disabled is switched on and locked on.
            if (!CanBeDisabled)
            {
                component.IsEnabled = true;
                component.CanBeDisabled = false;
            }

            component.ScriptGeneratedLabel = Label;
            BuildManager.Active.UsedComponents.Add(component);
            return component;
        }

        private Component GetComponentOfMultiple(ICompoParent parent)
        {
            Flag flag = null;
            Component hadComponent = null;

            if (Owner != null)
            {
                // Example: a parent with Key 42 and slot 1 gives the flag name
                // "OwnedComponent_42_1".
                flag = Flag.Get(Owner, $"OwnedComponent_{parent.Key}_{OwnerSlotNumber}");
                hadComponent = (flag.Value as ProjectNodeReference)?.Node as Component;
            }

            var component = hadComponent;
            // A remembered component with a different plug is not reused: a new one is created and
            // the flag is repointed to it.
            if (component != null && component.Plug == Plug)
                return component;

            component = new Component { Plug = Plug, IsGenerated = true };

            if (parent is Elements.Element)
                component.IsGeneratorExpanded = false;

            parent.StandardAddChild(component);

            if (Owner != null)
                flag.Value = new ProjectNodeReference(component);

            // Only components new to this slot are queued with the root builder, at the priority
            // the element's plug gives the component's plug.
            if (hadComponent == null && component.Plug is IBuildableCompo)
                if (parent is Elements.Element forElement)
                    RootComponentBuilder.GetInstance(forElement)?.AddToQueue(component, forElement.Plug.GetAcceptedPlugPriority(component.Plug));

            return component;
        }
    }
}
