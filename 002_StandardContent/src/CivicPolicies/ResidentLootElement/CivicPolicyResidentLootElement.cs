/*
 * Defines the resident loot effect element for civic policies. It builds and exports the same way
 * as CivicPolicy, but it writes a snippet of class StreetResidentSimLootEffect from
 * civic_policies.street_civic_policy_effect and offers presets from the
 * CivicPolicyResidentLootEffect directory.
 */
using Constructor.Attributes;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using System.Collections.Generic;

namespace StandardContent.CivicPolicies.ResidentLootElement
{
    public class CivicPolicyResidentLootElement : TuningPlug
    {
        public override string GroupLabel { get; } = "Subordinate Types";
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
        public override string Label { get; } = "Civic Policy Resident Loot Effect";
        public override List<string> PresetDirs { get; } = new List<string>() { "CivicPolicyResidentLootEffect" };

        public override void OnCreate(Element element, bool isGenerated)
        {

        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element);
        }
        /// <summary>
        /// Only tuning is exported here. Unlike ClubRule, no SimData handler is created or queued.
        /// </summary>
        protected override void Export(Element element, TuningHeader tuning)
        {
            ExportManager.ExportComponents(element, tuning);
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "StreetResidentSimLootEffect",
                InstanceType = "snippet",
                Module = "civic_policies.street_civic_policy_effect",
            };
        }
    }
}
