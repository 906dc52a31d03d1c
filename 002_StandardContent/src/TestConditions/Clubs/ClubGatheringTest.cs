/*
 * Defines the "Club Gathering Test", which checks whether a club gathering exists and whether the
 * participant and the target are in one. OnSetup declares two participant slots and three enum
 * options. The nested NewExportScript reads them back by key, maps each non-Any option to fixed
 * text, and writes only the options that map to text. The club is always exported as any club, and
 * GetExportScript passes the AutoParticipant from the export parameter to the subject slot only.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Clubs
{
    [AcceptedByElement(typeof(TestConditionSet), 0)]
    public class ClubGatheringTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        /// <summary>
        /// Any (0) exports nothing; the other values map to the texts in
        /// GetClubGatheringExistenceString.
        /// </summary>
        public enum ClubGatheringExistence : uint
        {
            Any,
            GatheringExists,
            NoGatheringExists
        }

        /// <summary>
        /// The participant and target status options both use this enum. Any (0) leaves that side
        /// out of the export.
        /// </summary>
        public enum ClubGatheringStatus : uint
        {
            Any,
            InGathering,
            NotInGathering
        }

        public override string GroupLabel { get; } = "Clubs";
        public override string Label { get; } = "Club Gathering Test";
        public override bool AllowMultiple { get; } = true;

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // The parameter must be a TestConExportParams. A null or other-typed argument throws
            // on the cast.
            return new NewExportScript() { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(label: "Participant", helpText: "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
            // The key Target is read back in Run, where it is exported as target with no automatic
            // participant.
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Target", "Target Participant (if applicable, defaults to TargetSim if empty)", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
            schema.Add("ClubGatheringExistence", OptionPlug.CreateFromEnum("Club Gathering Existence", typeof(ClubGatheringExistence)));
            schema.Add("ParticipantClubGatheringStatus", OptionPlug.CreateFromEnum("Participant Club Gathering Status", typeof(ClubGatheringStatus)));
            // The three option keys must match the ones read in Run and in
            // GetClubGatheringExistenceString.
            schema.Add("TargetClubGatheringStatus", OptionPlug.CreateFromEnum("Target Club Gathering Status", typeof(ClubGatheringStatus)));
        }

        #region Export Script

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.AddVariant<TunableTuple>("club_gathering_test");
            }
            protected override void Run(TunableTuple testTunable)
            {
                // This is set with isOverride and no value, so every export targets any club. No
                // schema item chooses a specific club.
                testTunable.SetVariant<TunableBasic>("club", "use_any_club", isOverride: true);

                string existenceString = GetClubGatheringExistenceString();
                if(!string.IsNullOrEmpty(existenceString))
                {
                    testTunable.SetVariant<TunableVariant>("club_gathering_status", "enabled", existenceString);
                }

                // Both statuses go through one mapper. For example, InGathering gives In
                // Gathering, which is written under actor_club_gathering_status, while Any gives
                // null and the field is skipped.
                string participantStatusString = GetClubGatheringStatusString(Compo.GetObject("ParticipantClubGatheringStatus"));
                if(!string.IsNullOrEmpty(participantStatusString))
                {
                    testTunable.SetVariant<TunableVariant>("actor_club_gathering_status", "enabled", participantStatusString);
                }

                string targetStatusString = GetClubGatheringStatusString(Compo.GetObject("TargetClubGatheringStatus"));
                if(!string.IsNullOrEmpty(targetStatusString))
                {
                    testTunable.SetVariant<TunableVariant>("target_club_gathering_status", "enabled", targetStatusString);
                }

                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "subject", "Participant", AutoParticipant);
                // Unlike subject, target gets null rather than AutoParticipant, so no automatic
                // participant is applied to it.
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "target", "Target", null);
            }

            private string GetClubGatheringExistenceString()
            {
                switch((ClubGatheringExistence)Compo.GetObject("ClubGatheringExistence").Value)
                {
                    case ClubGatheringExistence.GatheringExists: return "Gathering Exists";
                    case ClubGatheringExistence.NoGatheringExists: return "No Gathering Exists";
                    // Any, and any value not listed, returns null, which Run treats as nothing to
                    // write.
                    default: return null;
                }
            }

            private string GetClubGatheringStatusString(ObjectProp property)
            {
                switch((ClubGatheringStatus)property.Value)
                {
                    case ClubGatheringStatus.InGathering: return "In Gathering";
                    case ClubGatheringStatus.NotInGathering: return "Not In Gathering";
                    // Returning null here is what keeps an Any status out of both the actor and
                    // the target fields.
                    default: return null;
                }
            }
        }

        #endregion
    }
}
