/*
 * Exports a utility-bill test as a bills tuple variant. Run writes the participant, appends one
 * entry to the delinquency_states list for each checked utility through AddStateValue, and always
 * writes the test_participant_owned_households flag. Every list entry shares the single IsCutOff
 * setting, so power and water cannot be tested for different states in one component.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Misc
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class UtilityTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        #region Unique
        public override string Label { get; } = "Utility (Power/Water) Test";
        public override string GroupLabel { get; } = "Misc";

        public override bool AllowMultiple { get; } = true;
        #endregion

        public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable() => Tuning.AddVariant<TunableTuple>("bills");

            protected override void Run(TunableTuple testTunable)
            {
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "participant", "Participant", AutoParticipant);

                // With Power and Water both checked and IsCutOff left on, the list gets two
                // tuples, POWER then WATER, each with is_delinquent True. With neither checked,
                // nothing is added to the list.
                var states = testTunable.Get<TunableList>("delinquency_states");
                if (Compo.GetValueAsBool("Power"))
                    AddStateValue(states, "POWER");
                if (Compo.GetValueAsBool("Water"))
                    AddStateValue(states, "WATER");

                // Written on every export from the checkbox, unlike the utility entries, which
                // depend on Power and Water.
                testTunable.Set<TunableBasic>("test_participant_owned_households", Compo.GetBoolValueAsString("TestParticipantHouseholds"));
            }

            /// <summary>
            /// Adds a fresh tuple to the list and reads IsCutOff again on each call. is_delinquent
            /// is written only as True, so an unchecked IsCutOff leaves it out and only utility is
            /// set.
            /// </summary>
            private void AddStateValue(TunableList listTunable, string utilityString)
            {
                var delinquencyState = listTunable.Add<TunableTuple>();

                if (Compo.GetValueAsBool("IsCutOff"))
                    delinquencyState.Set<TunableBasic>("is_delinquent", "True");

                // The utility is written as a TunableEnum, and only the literal POWER or WATER is
                // passed in by Run.
                delinquencyState.Set<TunableEnum>("utility", utilityString);
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("IsCutOff", new BooleanPlug("Is Cut Off?", true) { HelpInfo = HelpInfo.CreateSimple("If checked, the test will pass if the utility is cut off. If unchecked, the test will pass if the utility is NOT cut off.") }, null);
            schema.Add("TestParticipantHouseholds", new BooleanPlug("Test Participant Households", true) { HelpInfo = HelpInfo.CreateSimple("If checked, the test will check the active household of the specified participants. If unchecked, it will only check the household of the active lot.") }, null);
            schema.Add("Power", new BooleanPlug("Power", false), null);
            schema.Add("Water", new BooleanPlug("Water", false), null);

            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
        }
    }
}
