using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.ViewModels;
using Constructor.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Constructor.PropertyNodes.Plugs
{
    /// <summary>
    /// A Plug for choosing strings
    /// </summary>
    public class StringPlug : StandardPropPlugBase, Interfaces.ITuningValuePlug
    {
        public StringPlug(string label)
        {
            this.Label = label;
        }
        public StringPlug(string label, string presetDirectory)
        {
            this.Label = label;
            this.PresetDirectory = presetDirectory;
        }

        /// <summary>
        /// Set this to a preset directory to enable selecting presets in the drop-down menu
        /// </summary>
        public string PresetDirectory { set => PresetDirectories = new string[] { value }; }

        /// <summary>
        /// Set this to multiple directories to enable selecting presets in the drop-down menu
        /// </summary>
        public IEnumerable<string> PresetDirectories { set => GetPresetTypesFunction = property => new Tuple<string[], string[]>(value.ToArray(), null); }

        /// <summary>
        /// A function to be called when getting directories to pull presets from
        /// </summary>
        public Func<ObjectProp, Tuple<string[], string[]>> GetPresetTypesFunction { get; set; }

        /// <summary>
        /// Null-safe, unlike the image and integer plugs, because StringPlug has no default value.
        /// </summary>
        public string GetTunableValue(ObjectProp property) => property.Value?.ToString().StripAt(" <<<");

        /// <summary>
        /// With no preset function set, both outputs are null and the preset item is hidden.
        /// </summary>
        protected override string[] GetPresetDirectories(ObjectProp property, out string[] excludedTags)
        {
            var ret = GetPresetTypesFunction?.Invoke(property);
            excludedTags = ret?.Item2;
            return ret?.Item1;
        }


        protected override object GetWrappedContent(ObjectProp property)
        {
            return new TextControl() { DataContext = property, };
        }

        public override string GetSetCode(ObjectProp prop)
        {
            if (prop.UserValue == null) return null;
            // The text is wrapped in quotes, with embedded backslashes and quotes escaped.
            return $"\"{prop.UserValue.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")}\"";
        }

        public override object DefaultValue { get; set; }
    }
}
