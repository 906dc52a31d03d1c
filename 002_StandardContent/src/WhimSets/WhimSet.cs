/*
 * Element type for whim sets that have objectives. Root components are built with no parameter,
 * and export is delegated to the attached components. It maps to AspirationWhimSet in
 * whims.whim_set with instance type aspiration.
 */
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using System.Collections.Generic;

namespace StandardContent.WhimSets
{
    public class WhimSet : TuningPlug
    {
        public override string Label { get; } = "Whim Set";
        public override string GroupLabel { get; } = "Subordinate Types";
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
        public override List<string> PresetDirs { get; } = new List<string>() { "WhimSet" };

        public override void OnCreate(Element element, bool isGenerated)
        {
        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element, null);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            ExportManager.ExportComponents(element, tuning);
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            // Shares module and instance type with the objectiveless whim set; only the class
            // differs.
            return new TuningTypeInfo
            {
                Module = "whims.whim_set",
                Class = "AspirationWhimSet",
                InstanceType = "aspiration"
            };
        }
    }
}
