/*
 * Exports a travel-group test as a travel_group tuple variant built from a participant and two
 * checkboxes. GetExportScript creates the script with the AutoParticipant from the export
 * parameters. Run then writes the household flag, the participant, and a test_type variant whose
 * in_travel_group choice holds the inverted flag. The schema in OnSetup provides the Participant,
 * IncludeEntireHousehold and Inverted keys that Run reads.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.PropertyNodes.Plugs;
using StandardContent.Shared;
using Constructor.PropertyNodes.Plugs.Schemas;

namespace StandardContent.TestConditions.Location
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class InTravelGroupTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        #region Unique
        public override string Label { get; } = "In Travel Group (on Vacation)";
        public override string GroupLabel { get; } = "Location";

        public override bool AllowMultiple { get; } = true;
        #endregion

        public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable() => Tuning.AddVariant<TunableTuple>("travel_group");

            protected override void Run(TunableTuple testTunable)
            {
                // Only a checked box writes anything, and then as True; an unchecked box leaves
                // the key out of the tuple.
                if (Compo.GetValueAsBool("IncludeEntireHousehold"))
                    testTunable.Set<TunableBasic>("include_household_travel_group", "True");

                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "participant", "Participant", AutoParticipant);

                // The test_type variant is set to in_travel_group on every export. Inverted is
                // written into this nested tuple rather than into testTunable, so that step must
                // come after this call.
                var testTypeTunable = testTunable.SetVariant<TunableTuple>("test_type", "in_travel_group");

                if (Compo.GetValueAsBool("Inverted"))
                    testTypeTunable.Set<TunableBasic>("exists", "False");
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));

            schema.Add("IncludeEntireHousehold", new BooleanPlug { Label = "Include Entire Household", HelpInfo = HelpInfo.CreateSimple("If checked, the test will check the participant's entire household and pass if any one of them is in a travel group.") }, null);

            schema.Add("Inverted", new BooleanPlug { Label = "Inverted", HelpInfo = HelpInfo.CreateSimple("If checked, the test will pass if the Sim is NOT in a travel group.") }, null);
        }
    }
}
