/*
 * Defines a test-condition component for a test condition set that checks whether the Sim's
 * current interaction counts as appropriate. It can be added more than once. Its only setting is a
 * participant. On export it adds an "appropriateness" variant and writes that participant into it,
 * along with the automatic participant the caller supplies.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Misc
{
    [AcceptedByElement(typeof(TestConditionSet), 0)]
    public class AppropriatenessTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "Misc";

        public override string Label { get; } = "Appropriateness Test";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if the interaction the Sim is currently performing is considered appropriate.");

        protected override void OnSetup(PropSchema schema)
        {
            // The setting is stored under the key "Participant", and Run reads it back by that
            // same key, so the two strings must stay in step.
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
        }

        public class NewExportScript : TestConditionExportScript
        {
            /// <summary>
            /// Adds the variant that names this kind of test to the export tuning; Run writes its
            /// fields into a TunableTuple.
            /// </summary>
            protected override TunableTuple GetTestTunable()
            => Tuning.AddVariant<TunableTuple>("appropriateness");

            protected override void Run(TunableTuple testTunable)
            {
                // AutoParticipant is copied from the export parameters in GetExportScript and is
                // passed here with the stored setting, so the helper also has the caller's default
                // participant.
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "participant", "Participant", this.AutoParticipant);
            }
        }

        /// <summary>
        /// The parameter is cast straight to TestConExportParams, so it must be of that type; its
        /// AutoParticipant carries over into the new script.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter)
        => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };
    }
}
