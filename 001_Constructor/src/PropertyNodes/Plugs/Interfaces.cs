using Constructor.HelpPages;
using System;
using System.Linq;
using Constructor.Projects;
using Constructor.Components;

namespace Constructor.PropertyNodes.Plugs
{
    /// <summary>
    /// Interface marking a <see cref="ObjectProperty"/> plug a having a default value. (This interface is for internal usage).
    /// </summary>
    public interface IObjectPropertyPlug : IPropertyPlug
    {
        /// <summary>
        /// Property containing the plug's default value.
        /// </summary>
        object DefaultValue { get; set; }
        /// <summary>
        /// Property containing the plug's notice.
        /// A notice displayed below the label while property configuration is shown and (as additional text) in the property itself. (XAML-styling not yet supported) 
        /// </summary>
        string Notice { get; set; }
    }

    /// <summary>
    /// Interface defining an inheriting class as a basic property plug operating with widgets. (This interface is for internal usage.)
    /// </summary>
    public interface IPropertyPlug
    {
        /// <summary>
        /// Property containing a method to determine visibility of a property.
        /// Added as OnPropertyChanged event in <see cref="Property.Plug_PropertyChanged(object, System.ComponentModel.PropertyChangedEventArgs)"/>.
        /// </summary>
        Func<Property, bool> CheckVisibility { get; set; }
        /// <summary>
        /// Property containing the label inside of a configuration pane.
        /// </summary>
        string Label { get; set; }
        /// <summary>
        /// Property containing the information to the property as a <see cref="HelpInfo"/>.
        /// </summary>
        HelpInfo HelpInfo { get; set; }
        /// <summary>
        /// Property detemining whether the current property plug is hidden.
        /// </summary>
        bool IsHidden { get; set; }

        /// <summary>
        /// Method returning the widget. Overridden by every IPropertyPlug inheriting class.
        /// </summary>
        object GetEditor(Property property);
    }

    /// <summary>
    /// Interface making a <see cref="ObjectProperty"/> plug a a <see cref="IPropertyWithCustomCloneAction"/>, providing project-referencing tools. (This interface is for internal usage.)
    /// </summary>
    public interface IPropertyWithCustomCloneAction
    {
        /// <summary>
        /// Method to reference project elements correctly and port the properties to a new instance of a ModComponent.
        /// </summary>
        /// <param name="sourceProperty">The <see cref="ObjectProperty"/> to port from.</param>
        /// <param name="targetParent">The <see cref="IProjectOrProjectNode"/> that is the hypothetical add location.</param>
        /// <param name="componentCloner">A <see cref="Components.CompoCloner"/> to register elements.</param>
        /// <param name="id">The 32-Bit-key of the component.</param>
        void CloneProperty(ObjectProperty sourceProperty, IProjectOrProjectNode targetParent, CompoCloner componentCloner, string id);
    }

    /// <summary>
    /// Interface marking <see cref="IObjectPropertyPlug"/> as a plug operating with a tuning-export compliant value. (This interface is for internal usage.)
    /// </summary>
    public interface ITuningValuePlug : IObjectPropertyPlug
    {
        /// <summary>
        /// Method returning the tunable value.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        string GetTunableValue(ObjectProperty property);
    }
}
