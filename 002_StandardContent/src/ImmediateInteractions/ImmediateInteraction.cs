/*
 * Describes an element for an interaction that is performed by clicking a Sim, shown under the
 * advanced group, which exports as an ImmediateSuperInteraction instance from the immediate
 * interaction module. Building hands the element to RootComponentBuilder, and exporting first
 * writes the element's components and then fixes several tuning values.
 */
using Constructor;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using System.Collections.Generic;

namespace StandardContent.ImmediateInteractions
{
    public class ImmediateInteraction : TuningPlug, IBuildableElement
    {
        public override string Label { get; } = "Immediate Interaction";

        public override string GroupLabel { get; } = "3: Advanced";

        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateSimple("Defines an interaction that can be performed immediately by clicking on a Sim.");

        public override List<string> PresetDirs { get; }

        public override void OnCreate(Element element, bool isGenerated)
        {
        }

        void IBuildableElement.Build(Element element)
        {
            RootComponentBuilder.Invoke(element);
        }

        /// <summary>
        /// Component export runs first and the fixed settings come after it. On every export this
        /// turns off saveability and content score, appends INVALID to the category tags, disables
        /// the progress bar and sets the target type to OBJECT.
        /// </summary>
        protected override void Export(Element element, Tuning tuning)
        {
            ExportManager.ExportComponents(element, tuning);

            tuning.Set<TunableVariant>("_saveable", "disabled");
            tuning.Set<TunableVariant>("content_score", "disabled");
            tuning.Get<TunableList>("interaction_category_tags").Add<TunableBasic>("INVALID");
            tuning.Get<TunableTuple>("progress_bar_enabled").Set<TunableBasic>("bar_enabled", "False");
            tuning.Set<TunableEnum>("target_type", "OBJECT");
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "ImmediateSuperInteraction",
                InstanceType = "interaction",
                Module = "interactions.base.immediate_interaction",
            };
        }
    }
}
