/*
 * Exports a home-area test as an in_home_neighborhood tuple variant whose only setting is the
 * participant. OnSetup registers a Participant item built by the shared ParticipantUtil helper.
 * Run hands that same key, the tuning name participant and the AutoParticipant copied in by
 * GetExportScript back to ParticipantUtil, which writes them into the tuple.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Location
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class InHomeAreaTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        #region Unique
        public override string Label { get; } = "In Home Area Test";
        public override string GroupLabel { get; } = "Location";

        public override bool AllowMultiple { get; } = true;

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if the participant is in their home area.");
        #endregion

        public ExportScript GetExportScript(Component component, object parameter) => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable() => Tuning.AddVariant<TunableTuple>("in_home_neighborhood");

            /// <summary>
            /// The property key Participant must match the key registered in OnSetup; participant
            /// is the tuning key under which the helper writes.
            /// </summary>
            protected override void Run(TunableTuple testTunable) =>
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "participant", "Participant", AutoParticipant);
        }

        protected override void OnSetup(PropSchema schema) =>
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
    }
}
