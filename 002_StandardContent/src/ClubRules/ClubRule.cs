/*
 * Defines the club rule element type, exported as club_interaction_group tuning of class
 * ClubInteractionGroup. Export opens a SimData handler on the ClubRule.data template and lets the
 * components write both tuning and SimData. It then queues the SimData stream as a separate
 * resource. The build step only runs the root component builder.
 */
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using System.Collections.Generic;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.ClubRules
{
    public class ClubRule : TuningPlug
    {
        public override string GroupLabel { get; } = "1: Beginner";
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
        public override string Label { get; } = "Club Rule";
        public override List<string> PresetDirs { get; } = new List<string>() { "ClubRule" };

        public override void OnCreate(Element element, bool isGenerated)
        {

        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            var simData = new SimDataHandler("SimData/ClubRule.data");

            // Components such as ClubRuleInfo write their SimData values during this call, so the
            // stream is queued only after it returns.
            ExportManager.ExportComponents(element, tuning, simData);
            // The SimData resource reuses the tuning's instance key. Its group is the 24-bit FNV
            // hash of the instance type string, which pairs it with the tuning by key.
            ExportManager.Current.QueueTGIResource(simData.Stream, 1415235194u, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "ClubInteractionGroup",
                InstanceType = "club_interaction_group",
                Module = "clubs.club_tuning",
            };
        }

    }
}
