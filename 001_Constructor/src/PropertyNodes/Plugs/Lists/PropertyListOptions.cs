/*
 * Holds the options that the ListPlug factories copy onto a new list plug, along with the element
 * batch-add settings and their default action.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Utilities;
using System;
using System.Collections.Generic;

namespace Constructor.PropertyNodes.Plugs.Lists
{
    /// <summary>
    ///     Configuration options for setting new lists. This for exclusive use
    ///     with <see cref="ListPlug"/>s.
    /// </summary>
    public struct ListPlugBuildOptions
    {
        /// <summary>
        /// Returns a new options value on each access, with only ShouldAutoBuild set. The other
        /// fields keep their defaults: null lists, a zero limit and no label.
        /// </summary>
        public static ListPlugBuildOptions AutoBuild
        {
            get => new ListPlugBuildOptions { ShouldAutoBuild = true };
        }
        public static ListPlugBuildOptions Empty => new ListPlugBuildOptions();

        public List<string> BatchAddPresetDirectories { get; set; }

        /// <summary>
        ///     Tags that will be excluded if batch adding element plugs that share the
        ///     same tags.
        /// </summary>
        public List<string> BatchAddExcludedTags { get; set; }
        public bool IgnoreAutoPresetGroups { get; set; }
        public HelpInfo HelpInfo { get; set; }

        public string Label { get; set; }
        public int Limit { get; set; }
        public bool ShouldAutoBuild { get; set; }
    }
    public struct BatchAddElementsInfo
    {
        /// <summary>
        /// Turns the component's Value reference into an Existing reference. It sets the reference
        /// type subproperty to Existing, then stores a serializable node reference to the element
        /// in the Existing subproperty.
        /// </summary>
        public static void DefaultAction(Component component, Element element)
        {
            var valueProp = PropGetter.GetObject(component, "Value", true);
            RefPlug.GetRefTypeSubprop(valueProp)
                .Value = (uint)RefTypes.Existing;
            ExistingRefType.GetExistingElementSubprop(valueProp)
                .Value = new SerializableNodeReference(element);
        }
        public Action<Component, Element> Action { get; set; }
        public IEnumerable<ElementPlug> Plugs { get; set; }
    }
}
