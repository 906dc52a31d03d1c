/*
 * A test condition that checks whether a chosen participant can age up. Its only setting is the
 * participant, which the export script writes to the "who" field of an "age_up_test" variant.
 * AllowMultiple lets the element appear more than once in a set.
 */
using Constructor.Attributes;
using Constructor.Utilities;
using Constructor.Interfaces;
using Constructor.Tuning;
using Constructor.Scripts;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Shared;

namespace StandardContent.TestConditions.SimInfo
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class CanAgeUpTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple => true;

        public override string GroupLabel => "Sim Info";

        public override string Label => "Can Age Up";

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
                return Tuning.AddVariant<TunableTuple>("age_up_test");
            }
            protected override void Run(TunableTuple testTunable)
            {
                // Reads the schema item registered under "Participant" and passes along the
                // AutoParticipant that GetExportScript copied from the export parameters.
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "who", "Participant", AutoParticipant);
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The key "Participant" given here is the one Run reads back, so the two must stay
            // identical.
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
        }
    }
}
