/*
 * Exports an inappropriateness test as an inappropriateness tuple variant that carries only a
 * participant. OnSetup registers the Participant item through ParticipantUtil, and GetExportScript
 * creates a script holding the AutoParticipant from the export parameters. Run passes the tuple,
 * the tuning key participant, the property key Participant and that AutoParticipant to
 * ParticipantUtil.HandleParticipantPropExport.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Misc
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class InappropriatenessTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        #region Unique
        public override string Label { get; } = "Inappropriateness Test";
        public override string GroupLabel { get; } = "Misc";

        public override bool AllowMultiple { get; } = true;

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if the interaction the Sim is currently performing is considered inappropriate.");
        #endregion

        /// <summary>
        /// The parameter is cast to TestConExportParams, so passing any other type throws an
        /// InvalidCastException.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter) => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable() => Tuning.AddVariant<TunableTuple>("inappropriateness");

            protected override void Run(TunableTuple testTunable) =>
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "participant", "Participant", AutoParticipant);
        }

        protected override void OnSetup(PropSchema schema) =>
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
    }
}
