/*
 * A schema item factory that describes a list property. Create builds a ListPlug from the
 * configured accepted component plugs, label, help and limit, and wires up two batch actions.
 * Batch-added presets go through AddPreset and batch-added elements through AddElement, and both
 * write into the new component's "Value" property. Before building, Create puts the preset
 * directories of the accepted element plugs in front of PresetDirectories.
 */
using System.Collections.Generic;
using System.Linq;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.ViewModels;

namespace Constructor.PropertyNodes.Plugs.Schemas
{
    public class ListItemCreator : ISchemaItemFactory
    {
        public string PropertyId { get; }
        public List<string> PresetDirectories { get; } = new List<string>();
        public List<string> PresetExcludedTags { get; } = new List<string>();

        public ListItemCreator(string propertyId)
        {
            PropertyId = propertyId;
        }

        /// <summary>
        /// The label defaults to the property id here. A null elementPlugType leaves ElementPlugs
        /// unset, so no element preset directories are added.
        /// </summary>
        public ListItemCreator(string propertyId, System.Type plugType, System.Type elementPlugType)
        {
            PropertyId = propertyId;
            Plug = CompoPlugReg.Get(plugType);

            if (elementPlugType != null)
                ElementPlug = ElementPlugRegistry.Get(elementPlugType);

            Label = propertyId;
        }

        /// <summary>
        /// A write-only shortcut: setting one plug replaces ElementPlugs with a one-item array.
        /// </summary>
        public ElementPlug ElementPlug { set { ElementPlugs = new[] { value }; } }
        public ElementPlug[] ElementPlugs { get; set; }
        public int Limit { get; set; }
        public CompoPlug Plug { set { Plugs = new[] { value }; } }
        public CompoPlug[] Plugs { get; set; }
        public HelpInfo HelpInfo { get; set; } = HelpInfo.Empty;
        public string Label { get; set; } = "Values";

        public PropSchemaItem Create()
        {
            AddElementPlugPresetDirectories();

            var plug = new ListPlug
            {
                AcceptedPlugs = Plugs,
                BatchAddPresets = new ListPlug.BatchAddPresetsInfo { Action = AddPreset, Directories = PresetDirectories, ExcludedTags = PresetExcludedTags },
                BatchAddElements = new ListPlug.BatchAddElementsInfo { Action = AddElement, Plugs = ElementPlugs },
                Label = Label,
                HelpInfo = HelpInfo,
                Limit = Limit
            };

            return new PropSchemaItem(PropertyId, plug);
        }

        private static void AddElement(Component component, Element element)
        {
            // Makes the component's value an Existing reference to the chosen element.
            var propertyValue = PropertyGetter.GetObjectProp(component, "Value");
            References.GeneralRefUtil.GetReferenceTypeProperty(propertyValue).Value = (uint)References.RefTypes.Existing;
            References.ExistingRefUtil.GetElementProperty(propertyValue).Value = new NodeBases.ProjectNodeReference(element);
        }

        private static void AddPreset(Component component, Preset preset)
        {
            var propertyValue = PropertyGetter.GetObjectProp(component, "Value");

            // A reference value takes the preset as typed input, and any other value takes the
            // preset's full value directly.
            if (propertyValue.Plug is References.RefPlug)
            {
                PropertyGetter.GetObjectProp(propertyValue, References.RefPlugConfig.ReferenceTypePropertyId).Value = (uint)References.RefTypes.Input;
                PropertyGetter.GetObjectProp(propertyValue, References.RefPlugConfig.InputPropertyId).Value = preset.FullValue;
            }
            else
            {
                propertyValue.Value = preset.FullValue;
            }
        }

        private void AddElementPlugPresetDirectories()
        {
            if (ElementPlugs == null)
                return;

            // ToList runs the iterator first. Inserting each directory at index 0 reverses their
            // order: element directories A and B ahead of an existing X give B, A, X.
            foreach (var dir in GetElementPlugPresetDirectories().ToList())
                PresetDirectories.Insert(0, dir);
        }

        private IEnumerable<string> GetElementPlugPresetDirectories()
        {
            // Element plugs without preset directories are skipped.
            foreach (var plug in ElementPlugs)
                if (plug.PresetDirs != null)
                    foreach (var dir in plug.PresetDirs)
                        yield return dir;
        }
    }
}
