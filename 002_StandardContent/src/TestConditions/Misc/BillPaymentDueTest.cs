/*
 * Defines a misc test-condition component that checks whether household bills are due. It has two
 * check boxes, both on by default: one chooses whether passing means bills are due or not due, the
 * other whether the participants' households or only the active lot's household is tested. Export
 * adds a "bills" variant, writes both flags as strings into payment_due and
 * test_participant_owned_households, and then writes the participant.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Utilities;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Misc
{
    [AcceptedByElement(typeof(TestConditionSet), 0)]
    public class BillPaymentDueTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "Misc";

        public override string Label { get; } = "Bills Due Test";

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
            // The default of true is what Run exports as payment_due, so an untouched test passes
            // only when bills are due; unchecking it flips the outcome to "not due".
            schema.Add("BillsDue", new BooleanPlug() { Label = "Bills Due?", DefaultValue = true, HelpInfo = HelpInfo.CreateSimple("If checked, the test will pass if the bills are due. If unchecked, the test will pass if the bills are NOT due.") });
            // Stored under "TestParticipantHouseholds" and exported as
            // test_participant_owned_households; when unchecked, only the active lot's household
            // is checked, as the help text says.
            schema.Add("TestParticipantHouseholds", new BooleanPlug() { Label = "Test Participant Households", DefaultValue = true, HelpInfo = HelpInfo.CreateSimple("If checked, the test will check the active household of the specified participants. If unchecked, it will only check the household of the active lot.") });
        }

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            => Tuning.AddVariant<TunableTuple>("bills");

            protected override void Run(TunableTuple testTunable)
            {
                // PropGetter turns each check box into a string before it is set, because tunable
                // fields here are set from string values.
                testTunable.Set("payment_due", PropGetter.GetBoolValueAsString(Compo, "BillsDue"));
                // Both flags are always written, so the exported tuning states each choice
                // explicitly, even when it matches the default.
                testTunable.Set("test_participant_owned_households", PropGetter.GetBoolValueAsString(Compo, "TestParticipantHouseholds"));
                // The participant goes last, using the "Participant" setting and the
                // AutoParticipant copied in GetExportScript.
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "participant", "Participant", this.AutoParticipant);
            }
        }

        /// <summary>
        /// Although the parameter defaults to null, it is cast to TestConExportParams to read
        /// AutoParticipant, so callers pass that type.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };
    }
}
