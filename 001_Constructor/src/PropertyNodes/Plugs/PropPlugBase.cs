using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.ViewModels;
using Constructor.Views;
using System;

namespace Constructor.PropertyNodes.Plugs
{
    /// <summary>
    /// Base class for all classes that represents an in-app property
    /// </summary>
    public abstract class PropPlugBase : IPropPlug
    {
        /// <summary>
        /// Called when the property is displayed in the content panel.
        /// </summary>
        /// <param name="property">The property that was clicked</param>
        /// <returns></returns>
        public abstract object GetEditor(Property property);

        /// <summary>
        /// A function called to check if the property is applicable
        /// Return false to hide the property in the content panel
        /// </summary>
        public Func<Property, bool> CheckVisibility { get; set; }

        /// <summary>
        /// Indicates weather the property should be hidden in the content viewer
        /// </summary>
        public bool IsHidden { get; set; }

        /// <summary>
        /// The label of the property
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// All help information for the property
        /// </summary>
        public HelpInfo HelpInfo { get; set; } = HelpInfo.Empty;
    }
}
