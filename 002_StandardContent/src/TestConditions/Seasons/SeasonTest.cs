/*
 * Two test-condition components, one for season and one for temperature, that let a user tick
 * boxes and export the ticked options as an enum list. Each OnSetup registers one BooleanPlug per
 * option under a key. Each nested export script reads those same keys back through PropGetter in
 * Run, so a key renamed in one place must be renamed in the other. GetExportScript copies
 * AutoParticipant from the export parameters into the script. Both classes use the "Seasons" group
 * label.
 */
using Constructor.Attributes;
using Constructor.Utilities;
using Constructor.Interfaces;
using Constructor.Tuning;
using Constructor.Scripts;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs;

namespace StandardContent.TestConditions.Seasons
{
    /// <summary>
    /// Offered inside a TestConditionSet. It writes a "season" variant whose "seasons" list holds
    /// the ticked seasons.
    /// </summary>
    [AcceptedByElement(typeof(TestConditionSet))]
    public class SeasonTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string GroupLabel => "Seasons";

        public override string Label => "Season";

        /// <summary>
        /// The parameter is cast directly, so a non-null argument of any type other than
        /// TestConExportParams throws InvalidCastException.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            TestConExportParams par = (TestConExportParams)parameter;
            return new NewExportScript()
            {
                AutoParticipant = par.AutoParticipant,
            };
        }

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.AddVariant<TunableTuple>("season");
            }
            protected override void Run(TunableTuple testTunable)
            {
                // Options are appended in a fixed order. With Summer and Winter ticked the list is
                // SUMMER, WINTER, and with nothing ticked the list stays empty.
                TunableList list = testTunable.Get<TunableList>("seasons");
                if (PropGetter.GetValueAsBool(Compo, "Summer"))
                {
                    list.Add<TunableEnum>("SUMMER");
                }
                if (PropGetter.GetValueAsBool(Compo, "Fall"))
                {
                    list.Add<TunableEnum>("FALL");
                }
                if (PropGetter.GetValueAsBool(Compo, "Winter"))
                {
                    list.Add<TunableEnum>("WINTER");
                }
                if (PropGetter.GetValueAsBool(Compo, "Spring"))
                {
                    list.Add<TunableEnum>("SPRING");
                }
            }
        }

        /// <summary>
        /// All four boxes start unticked, so an untouched component exports an empty season list.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Summer", new BooleanPlug("Summer", false));
            schema.Add("Fall", new BooleanPlug("Fall", false));
            schema.Add("Winter", new BooleanPlug("Winter", false));
            schema.Add("Spring", new BooleanPlug("Spring", false));
        }
    }
    /// <summary>
    /// Follows the same pattern as SeasonTest, but writes a "weather" variant and offers six
    /// temperature bands.
    /// </summary>
    [AcceptedByElement(typeof(TestConditionSet))]
    public class TemperatureTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string GroupLabel => "Seasons";

        public override string Label => "Temperature";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            TestConExportParams par = (TestConExportParams)parameter;
            return new NewExportScript()
            {
                AutoParticipant = par.AutoParticipant,
            };
        }

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.AddVariant<TunableTuple>("weather");
            }
            protected override void Run(TunableTuple testTunable)
            {
                // This list sits one level deeper than the season list. The "temperature" variant
                // is first switched to "enabled", and the list is read from the tuple that call
                // returns.
                TunableList list = testTunable.SetVariant<TunableTuple>("temperature", "enabled").Get<TunableList>("temperature");
                if (PropGetter.GetValueAsBool(Compo, "Freezing"))
                {
                    list.Add<TunableEnum>("FREEZING");
                }
                if (PropGetter.GetValueAsBool(Compo, "Cold"))
                {
                    list.Add<TunableEnum>("COLD");
                }
                if (PropGetter.GetValueAsBool(Compo, "Cool"))
                {
                    list.Add<TunableEnum>("COOL");
                }
                if (PropGetter.GetValueAsBool(Compo, "Warm"))
                {
                    list.Add<TunableEnum>("WARM");
                }
                if (PropGetter.GetValueAsBool(Compo, "Hot"))
                {
                    list.Add<TunableEnum>("HOT");
                }
                // Each band is independent: ticking only Freezing and Burning gives FREEZING,
                // BURNING, with nothing filled in between.
                if (PropGetter.GetValueAsBool(Compo, "Burning"))
                {
                    list.Add<TunableEnum>("BURNING");
                }
            }
        }

        /// <summary>
        /// All six bands default to unticked, and each key must match the one read in Run.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Freezing", new BooleanPlug("Freezing", false));
            schema.Add("Cold", new BooleanPlug("Cold", false));
            schema.Add("Cool", new BooleanPlug("Cool", false));
            schema.Add("Warm", new BooleanPlug("Warm", false));
            schema.Add("Hot", new BooleanPlug("Hot", false));
            schema.Add("Burning", new BooleanPlug("Burning", false));
        }
    }
}
