/*
 * Defines the reward tuning element. Building delegates to the root component builder. Export runs
 * every component's export into both the XML tuning and one SimData handler, then queues that
 * SimData as a separate resource under the tuning's instance key. GetTuningTypeInfo switches the
 * class to HouseholdReward when a HouseholdReward component is present.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Collections.Generic;

namespace StandardContent.Actions.Rewards
{
    public class Reward : TuningPlug
    {
        public override void OnCreate(Element element, bool isGenerated) { }
        protected override void OnBuild(Element element) { RootComponentBuilder.Invoke(element); }

        protected override void Export(Element element, TuningHeader tuning)
        {
            // One handler is shared by all components, so their writes land in the same SimData
            // stream before it is queued.
            SimDataHandler handler = new SimDataHandler("SimData/SimReward.data");

            ExportManager.ExportComponents(element, tuning, handler, false);

            // The stream is queued after ExportComponents so that it holds every component's data;
            // the last value passed is the FNV24 hash of the instance type.
            ExportManager.Current.QueueTGIResource(
                handler.Stream,
                0x545AC67A,
                tuning.InstanceKey,
                FNVHasher.FNV24(tuning.InstanceType)
                );
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            TuningTypeInfo def = new TuningTypeInfo()
            {
                Class = "SimReward",
                InstanceType = "reward",
                Module = "rewards.reward"
            };
            Component householdCompo = element.GetFirstCompo(CompoPlugReg.Get<General.HouseholdReward>(), true);

            // Only the class changes; the instance type stays reward and the module stays
            // rewards.reward.
            if (householdCompo != null) { def.Class = "HouseholdReward"; }
            return def;
        }

        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
        public override string GroupLabel { get; } = "Subordinate Types";
        public override string Label { get; } = "Reward";
        public override List<string> PresetDirs { get; } = new List<string>() { "Reward" };
    }
}
