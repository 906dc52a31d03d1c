/*
 * Defines the holiday tradition tuning element. When a user creates one, it seeds an info
 * component and a preferences component. On build it runs the root component builder. On export it
 * writes the components both into the tuning and into a SimData resource, then queues that
 * resource under the tuning's instance key. GetTuningTypeInfo names the tuning class, module and
 * instance type.
 */
using Constructor;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Registry;
using StandardContent.HolidayTraditions.General;

namespace StandardContent.HolidayTraditions
{
    public class HolidayTradition : TuningPlug
    {
        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements skip the seeding, so only user-created ones get these default
            // components.
            if (isGenerated)
                return;

            // The info component's Name starts out equal to the element's label.
            element.CreateUserCompo(CompoPlugReg.Get<HolidayTraditionInfo>())
                .GetObject("Name", true).Value = element.Label;

            var prefs = element.CreateUserCompo(CompoPlugReg.Get<HolidayTraditionPreferences>())
                .GetCollection("Values", true);

            // The toddler and baby preferences both start with PreferenceType set to the unsigned
            // value 1.
            prefs.CreateUserCompo(CompoPlugReg.Get<HolidayTraditionPreferences.ToddlerPref>())
                .GetObject("PreferenceType", true).Value = 1u;
            prefs.CreateUserCompo(CompoPlugReg.Get<HolidayTraditionPreferences.BabyPref>())
                .GetObject("PreferenceType", true).Value = 1u;
        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element, null);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            // The SimData template is loaded first so that ExportComponents can fill it alongside
            // the tuning.
            var resource = new SimDataHandler("SimData/HolidayTradition.data");

            ExportManager.ExportComponents(element, tuning, resource);

            // This is queued only after the components are exported, so the stream holds their
            // data. The instance is the tuning's own key, and the last value is the FNV24 hash of
            // the instance type string.
            ExportManager.Current.QueueTGIResource(resource.Stream,
                0x545AC67Au, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo
            {
                Class = "HolidayTradition",
                Module = "holidays.holiday_tradition",
                InstanceType = "holiday_tradition"
            };
        }

        public override string GroupLabel { get; } = "2: Intermediate";
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("HolidayTraditionsHelp");
        public override string Label { get; } = "Holiday Tradition";
        public override List<string> PresetDirs { get; } = new List<string> { "HolidayTradition"};
    }
}
