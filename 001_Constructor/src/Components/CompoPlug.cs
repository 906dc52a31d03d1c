using System;
using System.Collections.Generic;
using System.Linq;
using Constructor.Elements;
using System.ComponentModel;
using Constructor.GeneralUtilities;
using Constructor.HelpPages;

namespace Constructor.Components
{
    /// <summary>
    /// A component plug.
    /// This class is the basis of defining a component, such as a wall or a fence.
    /// New component plugs may derive from this class; every non-abstract inheriting class
    /// is registered through <see cref="CompoPlugReg.RegisterAll(IEnumerable{Type})"/>.
    /// </summary>
    public abstract class CompoPlug
    {
        /// <summary>
        /// The base label used in the "Add Component Screen" of a mod project.
        /// </summary>
        public abstract string Label { get; }

        /// <summary>
        /// Whether a mod may have more than one of that component plugs attached. (Default: false)
        /// </summary>
        public virtual bool AllowMultiple => false;

        /// <summary>
        /// Whether the component has info to serve in the component info pane. (This property is for internal usage.)
        /// </summary>
        public bool HasInfo => (CompoHelp.HelpText != null)
            || (Notice != null)
            || (CompoHelp.HelpPageId != null);

        /// <summary>
        /// Add-compo plugs may use this to show a Notice in the add screen. XAML styling is possible. Consider using <see cref="CompoHelp"/> instead if you don't use custom XAML elements.
        /// </summary>
        public virtual string Notice => null;

        /// <summary>
        /// If more than one component gets added to a group (Element, Model, Tuning, etc.), they're grouped using that group label.
        /// To differentiate between groups, ■ is usually added to the label name and some extra space is added.
        /// </summary>
        public virtual string GroupLabel => "■ General";

        /// <summary>
        /// Returns what the component should be labeled as in the component tree of a project.
        /// </summary>
        /// <param name="component">The component to be queried</param>
        /// <returns></returns>
        protected internal virtual string GenerateLabel(Component component) => null;

        /// <summary>
        /// Initializes a component plug with settings it needs. Common task: adding <see cref="PropertyNodes.Plugs.PropertyPlug"/> to <see cref="Component.Properties"/>.
        /// This methods gets called after adding a new component to a mod project and should interact with the <see cref="Component"/> to be handled.
        /// </summary>
        /// <param name="component">The affected component.</param>
        public abstract void Initialize(Component component);

        /// <summary>
        /// Method that is called when a component of the same plug gets a property changed. Writes back the <see cref="GenerateLabel(Component)"/> and executes <see cref="Property.SetVisibility(Component)"/>. (This method is for internal usage.)
        /// </summary>
        /// <param name="component">The affected component.</param>
        /// <param name="property">The affected property.</param>
        protected internal virtual void OnObjectPropertyChanged(Component component, PropertyNodes.ObjectProperty property)
        {
            // The label is regenerated before visibility is reapplied, so a plug whose label
            // depends on the changed property shows the new value at once. The default
            // GenerateLabel returns null, which clears any earlier generated label.
            component.GeneratedLabel = GenerateLabel(component);
            // Visibility is re-evaluated for the whole component, not only the changed property,
            // because one property's value may decide whether others are shown.
            PropertyNodes.Property.SetVisibility(component);
        }

        /// <summary>
        /// Property returning an instance of <see cref="HelpPages.HelpInfo"/> containing information supposed to be shown in the component info. (Alternative way: <see cref="Notice"/>)
        /// </summary>
        public virtual HelpInfo CompoHelp { get; } = HelpInfo.Empty;

        /// <summary>
        /// Returns whether a mod may add this plug as another component depending on whether <see cref="AllowMultiple"/> and whether more than one instance of this coomponent plug is already added.
        /// </summary>
        /// <param name="parent">The component plug's parent, usually a mod project.</param>
        /// <returns></returns>
        public bool ShouldAdd(ICompoParent parent)
        {
            // With AllowMultiple set, no lookup is done, so the plug can always be added again
            // regardless of how many exist.
            if (AllowMultiple) return true;
            // Otherwise adding is allowed only while the parent holds no component of this plug
            // yet. An existing one blocks a second add.
            return (GeneralCompoGetter.GetFirst(parent, false, this) == null);
        }
    }
}
