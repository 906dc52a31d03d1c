/*
 * Lets a career level set its work schedule: start hour and minute, shift length in hours, and the
 * weekdays it runs. Export writes those values twice. Tuning gets a work_schedule entry plus a
 * wakeup_time two hours before the start. SimData gets the same values at fixed positions. Run
 * calls the three writers in turn. Each reads the compo's props directly and writes separate keys,
 * so they share no state beyond the Compo being exported.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Careers.Levels.General
{

    [AcceptedByElement(typeof(CareerLevel))]
    public class CareerDayAndTime : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Career Day and Time";

        /// <summary>
        /// Both arguments are ignored; all data comes from the Compo the script runs with.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter)
        {
            return new BaseExportScript();
        }

        /// <summary>
        /// Hour and Minute are bounded to a valid clock time, while Duration has only a lower bound
        /// of 0. Days default to Monday through Friday on and the weekend off.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Hour", new IntegarPlug
            {
                DefaultValue = 9,
                Minimum = 0,
                Maximum = 23,
                Label = "Start Hour"
            });
            schema.Add("Minute", new IntegarPlug
            {
                DefaultValue = 0,
                Minimum = 0,
                Maximum = 59,
                Label = "Start Minute"
            });
            schema.Add("Duration", new IntegarPlug
            {
                DefaultValue = 8,
                Minimum = 0,
                Label = "Duration (Hours)"
            });
            schema.Add("Monday", new BooleanPlug("Monday", true));
            schema.Add("Tuesday", new BooleanPlug("Tuesday", true));
            schema.Add("Wednesday", new BooleanPlug("Wednesday", true));
            schema.Add("Thursday", new BooleanPlug("Thursday", true));
            schema.Add("Friday", new BooleanPlug("Friday", true));
            schema.Add("Saturday", new BooleanPlug("Saturday", false));
            schema.Add("Sunday", new BooleanPlug("Sunday", false));
        }

        public class BaseExportScript : ExportScript
        {
            protected override void Run()
            {
                TuneStartTime();
                TuneWakeupTime();
                SetSimData();
            }

            /// <summary>
            /// The argument type selects which Write overload is used. Duration goes as a float,
            /// while Hour and Minute go as 32-bit ints. The days use consecutive positions 352 to
            /// 358 starting with Sunday, the same Sunday-first order as the days_available keys.
            /// </summary>
            private void SetSimData()
            {
                SimDataHandler.Write(340, PropGetter.GetValueAsFloat(Compo, "Duration"));
                SimDataHandler.Write(368, PropGetter.GetValueAsInt32(Compo, "Hour"));
                SimDataHandler.Write(372, PropGetter.GetValueAsInt32(Compo, "Minute"));
                SimDataHandler.Write(352, PropGetter.GetValueAsBool(Compo, "Sunday"));
                SimDataHandler.Write(353, PropGetter.GetValueAsBool(Compo, "Monday"));
                SimDataHandler.Write(354, PropGetter.GetValueAsBool(Compo, "Tuesday"));
                SimDataHandler.Write(355, PropGetter.GetValueAsBool(Compo, "Wednesday"));
                SimDataHandler.Write(356, PropGetter.GetValueAsBool(Compo, "Thursday"));
                SimDataHandler.Write(357, PropGetter.GetValueAsBool(Compo, "Friday"));
                SimDataHandler.Write(358, PropGetter.GetValueAsBool(Compo, "Saturday"));
            }

            private void TuneStartTime()
            {
                // Each export appends one schedule entry rather than replacing existing ones.
                var entry = Tuning.Get<TunableTuple>("work_schedule").Get<TunableList>("schedule_entries").Add<TunableTuple>();
                var daysAvailable = (TunableTuple)entry.Get<TunableTuple>("days_available");
                daysAvailable.Set<TunableBasic>("0 SUNDAY", PropGetter.GetBoolValueAsString(Compo, "Sunday"));
                daysAvailable.Set<TunableBasic>("1 MONDAY", PropGetter.GetBoolValueAsString(Compo, "Monday"));
                daysAvailable.Set<TunableBasic>("2 TUESDAY", PropGetter.GetBoolValueAsString(Compo, "Tuesday"));
                daysAvailable.Set<TunableBasic>("3 WEDNESDAY", PropGetter.GetBoolValueAsString(Compo, "Wednesday"));
                daysAvailable.Set<TunableBasic>("4 THURSDAY", PropGetter.GetBoolValueAsString(Compo, "Thursday"));
                daysAvailable.Set<TunableBasic>("5 FRIDAY", PropGetter.GetBoolValueAsString(Compo, "Friday"));
                daysAvailable.Set<TunableBasic>("6 SATURDAY", PropGetter.GetBoolValueAsString(Compo, "Saturday"));

                // Duration is written as the plain prop string, for example 8 for an eight-hour
                // shift, with no unit conversion.
                entry.Set<TunableBasic>("duration", PropGetter.GetValueAsString(Compo, "Duration"));

                var startTime = (TunableTuple)entry.Get<TunableTuple>("start_time");
                startTime.Set<TunableBasic>("hour", PropGetter.GetValueAsString(Compo, "Hour"));
                startTime.Set<TunableBasic>("minute", PropGetter.GetValueAsString(Compo, "Minute"));
            }

            private void TuneWakeupTime()
            {
                var tune = (TunableTuple)Tuning.Get<TunableTuple>("wakeup_time");
                // Adding 22 and taking mod 24 subtracts 2 while staying in 0 to 23. For example,
                // start 9 gives 7, start 1 gives 23, and start 0 gives 22. The minute is copied
                // unchanged, and nothing marks the move to the previous day when the hour wraps.
                tune.Set<TunableBasic>("hour", ((PropGetter.GetValueAsInt32(Compo, "Hour") + 22) % 24).ToString());
                tune.Set<TunableBasic>("minute", PropGetter.GetValueAsString(Compo, "Minute"));
            }
        }
    }
}
