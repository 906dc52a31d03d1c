/*
 * Element type for whim sets without objectives, built and exported the same way as WhimSet but
 * mapped to the ObjectivelessWhimSet class. Components marked as accepted by it include the
 * cooldown timer, general priority, whim reason and whims.
 */
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using System.Collections.Generic;

namespace StandardContent.WhimSets
{
    public class WhimSetObjectiveless : TuningPlug
    {
        public override string Label { get; } = "Objectiveless Whim Set";
        public override string GroupLabel { get; } = "Subordinate Types";
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
        public override List<string> PresetDirs { get; } = new List<string>() { "WhimSetObjectiveless" };

        public override void OnCreate(Element element, bool isGenerated)
        {
        }

        protected override void OnBuild(Element element)
        {
            // Root components are built with no parameter, as in the other element types here.
            RootComponentBuilder.Invoke(element, null);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            ExportManager.ExportComponents(element, tuning);
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo
            {
                Module = "whims.whim_set",
                Class = "ObjectivelessWhimSet",
                InstanceType = "aspiration"
            };
        }
    }
}
