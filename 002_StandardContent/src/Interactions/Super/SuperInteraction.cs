using Constructor;
using Constructor.Attributes;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using System.Collections.Generic;

namespace StandardContent.Interactions.Super {
    /// <summary>
    /// Exports as the stock SuperInteraction class from the game's own module, so unlike the trait
    /// picker it needs no generated script.
    /// </summary>
    public class SuperInteraction : TuningPlug {
        public override string GroupLabel { get; } = "3: Advanced";
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateSimple("Defines a simple interaction that can be performed by clicking on a Sim or object, with no scripting unique to the type of interaction.");
        public override string Label { get; } = "Basic Super Interaction";
        /// <summary>
        /// Get the tuning types info for the element.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected override TuningTypeInfo GetTuningTypeInfo(Element element) {
            return new TuningTypeInfo {
                Class = "SuperInteraction",
                InstanceType = "interaction",
                Module = "interactions.base.super_interaction"
            };
        }

        /// <summary>
        /// Build the element's root components.
        /// </summary>
        /// <param name="element"></param>
        protected override void OnBuild(Element element) {
            RootComponentBuilder.Invoke(element, null);
        }

        /// <summary>
        /// Called when adding the interaction to a project.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="isGenerated"></param>
        public override void OnCreate(Element element, bool isGenerated) {
        }
        public override List<string> PresetDirs { get; }
        /// <summary>
        /// Export the interaction.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="tuning"></param>
        protected override void Export(Element element, TuningHeader tuning) {
            // Saveable. The trait picker interaction disables this.
            tuning.Set<TunableVariant>("_saveable", "enabled");

            var categoryTags = tuning.Get<TunableList>("interaction_category_tags");
            // Tagged both as a super interaction and as one of all interactions.
            categoryTags.Add<TunableEnum>("Interaction_Super");
            categoryTags.Add<TunableEnum>("Interaction_All");

            // Components export last, on top of these base values.
            ExportManager.ExportComponents(element, tuning);
        }
    }
}
