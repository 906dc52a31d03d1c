/*
 * Base for component types. Subclasses supply the label and set up a new component in Initialize,
 * and may allow several components per parent. ShouldAdd tells whether another component of this
 * plug may be added. OnObjectPropChanged refreshes the component's generated label and property
 * visibility after a property edit.
 */
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.Utilities;

namespace Constructor.Components
{
    public abstract class CompoPlugBase
    {
        protected CompoPlugBase()
        {
        }

        public abstract string Label { get; }

        public abstract void Initialize(Component compo);

        public virtual bool AllowMultiple => false;

        public virtual HelpInfo CompoHelp { get; } = HelpInfo.Empty;

        public bool HasInfo => CompoHelp.HelpText != null || Notice != null || CompoHelp.HelpPageId != null;

        public virtual string GroupLabel { get; } = "■ General";

        public virtual string Notice => null;

        public bool ShouldAdd(IHasCompos parent)
        {
            // True for multi-instance plugs, or when the parent has no component of this plug yet.
            return AllowMultiple || CompoFinderUtil.GetFirstCompo(parent, this) == null;
        }

        protected internal virtual string GenerateLabel(Component compo)
        {
            return null;
        }

        protected internal virtual void OnBuild(Component component, object parameter)
        {
        }

        protected internal virtual void OnObjectPropChanged(Component compo, ObjectProp prop)
        {
            // Recomputed on every property change; with the base GenerateLabel the generated label
            // becomes null.
            compo.GeneratedLabel = GenerateLabel(compo);

            Property.SetVisibility(compo);
        }
    }
}
