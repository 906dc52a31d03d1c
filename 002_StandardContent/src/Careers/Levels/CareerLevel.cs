/*
 * Defines the career level element: building hands off to the root component builder, and
 * exporting writes fixed base tuning before the components add their own tuning and simdata.
 * Export order matters. TuneBasicContent runs first, so component exports write into a header that
 * already holds the defaults. The simdata stream is queued only after ExportComponents has filled
 * it. GetTuningTypeInfo supplies the instance type string that Export also hashes for the queued
 * resource.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Levels.General;

namespace StandardContent.Careers.Levels
{
    public class CareerLevel : TuningPlug
    {
        /// <summary>
        /// Nothing is set up when the element is created; all content comes from OnBuild and
        /// Export.
        /// </summary>
        public override void OnCreate(Element element, bool isGenerated)
        {
        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element, null);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            // One handler is shared by every component export, so all of their simdata ends up in
            // a single stream.
            SimDataHandler simDataHandler = new SimDataHandler("SimData/CareerLevel.data");
            this.TuneBasicContent(tuning);
            ExportManager.ExportComponents(element, tuning, simDataHandler, null);
            // The stream is queued after the component exports, together with the tuning's
            // instance key and an FNV-24 hash of the instance type ("career_level" from
            // GetTuningTypeInfo). This ties the simdata resource to the same instance as the
            // tuning.
            ExportManager.Current.QueueTGIResource(simDataHandler.Stream, 1415235194U, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            // InstanceType here is also the string hashed in Export, so changing it changes the
            // key of the queued simdata resource.
            return new TuningTypeInfo
            {
                Class = "CareerLevel",
                InstanceType = "career_level",
                Module = "careers.career_tuning"
            };
        }

        /// <summary>
        /// Writes values every career level gets, whatever components it has: end-of-day loot, join
        /// loot, the promotion sting, paid time off per day and the tone setup.
        /// </summary>
        private void TuneBasicContent(TuningHeader tuning)
        {
            tuning.Get<TunableList>("end_of_day_loot").Add<TunableBasic>("163484");
            tuning.Set<TunableBasic>("loot_on_join", "99354");
            // Each Set/Get call returns the nested node, so this chain enables the variant and
            // fills the audio field inside its "enabled" tuple.
            tuning.Set<TunableVariant>("promotion_audio_sting", "enabled").Get<TunableTuple>("enabled").Set<TunableBasic>("audio", "39b2aa4a:00000000:c16f7f8c8e553337");
            tuning.Set<TunableBasic>("pto_per_day", "0.2");
            // The enabled "tones" tuple holds the default action list, the leave-early entry and
            // the optional actions filled in below.
            TunableTuple tunableTuple1 = tuning.Set<TunableVariant>("tones", "enabled").Get<TunableTuple>("enabled");
            TunableList tunableList = tunableTuple1.Get<TunableList>("default_action_list");
            // The default action list gets three tuples. The first two are each gated by a trait
            // test whitelisting one trait, and the third has no test.
            TunableTuple tunableTuple2 = tunableList.Add<TunableTuple>(null);
            tunableTuple2.Set<TunableBasic>("default_action", "76717");
            // Each Add/Get returns the new node, so the chain builds the nested structure: enabled
            // test list, inner list, "trait" variant, then the whitelist holding one entry.
            tunableTuple2.Set<TunableVariant>("default_action_test", "enabled").Get<TunableList>("enabled").Add<TunableList>(null).Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("161625");
            TunableTuple tunableTuple3 = tunableList.Add<TunableTuple>(null);
            tunableTuple3.Set<TunableBasic>("default_action", "76759");
            tunableTuple3.Set<TunableVariant>("default_action_test", "enabled").Get<TunableList>("enabled").Add<TunableList>(null).Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("whitelist_traits").Add<TunableBasic>("161626");
            tunableList.Add<TunableTuple>(null).Set<TunableBasic>("default_action", "75577");
            tunableTuple1.Set<TunableBasic>("leave_work_early", "100837");
            // Eleven optional actions are added, including the three ids used as default actions
            // above.
            TunableList tunableList1 = tunableTuple1.Get<TunableList>("optional_actions");
            tunableList1.Add<TunableBasic>("75577");
            tunableList1.Add<TunableBasic>("99731");
            tunableList1.Add<TunableBasic>("99743");
            tunableList1.Add<TunableBasic>("99724");
            tunableList1.Add<TunableBasic>("99720");
            tunableList1.Add<TunableBasic>("99739");
            tunableList1.Add<TunableBasic>("99725");
            tunableList1.Add<TunableBasic>("99746");
            tunableList1.Add<TunableBasic>("76717");
            tunableList1.Add<TunableBasic>("76759");
            tunableList1.Add<TunableBasic>("76762");
        }

        public override bool IsFnv32 { get; } = true;

        public override string GroupLabel { get; } = "Subordinate Types";

        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;

        public override string Label { get; } = "Career Level";

        public override List<string> PresetDirs { get; } = new List<string>() { "CareerLevel" };
    }
}
