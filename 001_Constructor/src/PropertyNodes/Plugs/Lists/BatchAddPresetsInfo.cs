/*
 * Describes how a list batch-adds presets: which preset directories to offer, which tags to
 * exclude, and the action that writes a chosen preset into a new component.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.ViewModels;
using System;
using System.Collections.Generic;

namespace Constructor.PropertyNodes.Plugs.Lists
{
    public struct BatchAddPresetsInfo
    {
        public Action<Component, Preset> Action { get; set; }

        public IEnumerable<string> Directories { get; set; }
        public IEnumerable<string> ExcludedTags { get; set; }

        /// <summary>
        /// Writes the preset's full value into the component's Value property. When Value is a
        /// reference property, the reference type is switched to Input and the value goes into the
        /// Input subproperty instead of Value.
        /// </summary>
        public static void DefaultAction(Component component, Preset preset)
        {
            var valueSubprop = PropGetter.GetObject(component, "Value", true);
            if (valueSubprop.Plug is RefPlug)
            {
                PropGetter.GetObject(valueSubprop,
                    RefPlugConfig.ReferenceTypePropertyId, true)
                    .Value = (uint)RefTypes.Input;
                PropGetter.GetObject(valueSubprop,
                    RefPlugConfig.InputPropertyId, true)
                    .Value = preset.FullValue;
            }
            else
            {
                valueSubprop.Value = preset.FullValue;
            }
        }
    }
}
