/*
 * Defines the element type for situation goal sets. Building runs `RootComponentBuilder` on the
 * element, and export passes the element's components to `ExportManager`. `GetTuningTypeInfo`
 * supplies the class, instance type and module names that label the exported tuning. `OnCreate`
 * does nothing, so a new element has no setup beyond what building adds.
 */
using Constructor;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using System.Collections.Generic;
using Constructor.Utilities;
using static Constructor.Utilities.PropGetter;

namespace StandardContent.Situations.GoalSet
{
    public class SituationGoalSet : TuningPlug
    {
        public override void OnCreate(Element element, bool isGenerated) { }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            ExportManager.ExportComponents(element, tuning);
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            // These three strings identify the exported tuning, so changing any of them changes
            // what the output declares itself to be.
            return new TuningTypeInfo { Class = "SituationGoalSet", InstanceType = "situation_goal_set", Module = "situations.situation_goal_set" };
        }

        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("Situations");
        public override string GroupLabel { get; } = "Subordinate Types";
        public override string Label { get; } = "Situation Goal Set";
        public override List<string> PresetDirs { get; } = new List<string> { "SituationGoalSet" };
    }
}
