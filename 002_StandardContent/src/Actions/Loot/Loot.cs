/*
 * Defines the Loot element type, listed under the subordinate types group with presets from the
 * Loot directory. Building hands the element to the root component builder. Export passes the
 * element and its tuning header to ExportManager, so the element's components fill in the tuning.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using System.Collections.Generic;

namespace StandardContent.Actions.Loot {
    public class Loot : TuningPlug {
        public override string GroupLabel { get; } = "Subordinate Types";
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("LootsHelp");

        public override string Label { get; } = "Loot";

        public override List<string> PresetDirs { get; } = new List<string>() { "Loot" };

        public override void OnCreate(Element element, bool isGenerated) { }

        protected override void Export(Element element, TuningHeader tuning) {
            ExportManager.ExportComponents(element, tuning);
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element) {
            // Declares the exported resource as a LootActions action instance from the
            // interactions.utils.loot module.
            return new TuningTypeInfo() { Class = "LootActions", InstanceType = "action", Module = "interactions.utils.loot" };
        }

        protected override void OnBuild(Element element) {
            RootComponentBuilder.Invoke(element);
        }
    }
}
