/*
 * Builds the notification shown when a Sim receives the reward. The schema collects a title, text
 * and two icon sources. The export script enables the notification variant, switches it to a
 * literal tuple, writes the text, hands each icon to TuneIcon, and adds the title only when one
 * was typed. TuneIcon chooses between a participant and an image key, preferring the participant,
 * and leaves the icon out entirely when neither is set.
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

namespace StandardContent.Actions.Rewards.General
{
    [AcceptedByElement(typeof(Reward))]
    public class RewardNotification : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Defines a notification that will appear when a Sim receives the reward.");
        public override string Label { get; } = "Reward Notification";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Title", new TextPlug("Title (Optional)"));
            schema.Add("Text", new TextPlug("Text"));
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(propertyId: "PrimaryIconParticipant", label: "Primary Icon Participant", helpText: "If defined, the game will display the face of a Sim or the icon of an object as the icon for the notification."));
            // DefaultValue null keeps the key empty until an image is chosen, so TuneIcon can
            // treat the primary icon as unset.
            schema.Add("PrimaryIconKey", new ImagePlug() { Label = "Primary Icon Key", Notice = "This will be used if \"Primary Icon Participant\" is empty.", DefaultValue = null });
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(propertyId: "SecondaryIconParticipant", label: "Secondary Icon Participant", helpText: "If defined, the game will display the face of a Sim or the icon of an object as the icon for the notification."));
        }

        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Enabling the notification variant and then switching its enabled branch to
                // literal yields the tuple that every later write in Run goes into.
                TunableTuple notificationTunable = Tuning
                    .Set<TunableVariant>(
                        tunableName: "notification",
                        value: "enabled"
                    )
                    .SetVariant<TunableTuple>("enabled", "literal");
                // The text is always written, even when empty, as the single-string form of the
                // text variant.
                notificationTunable.Set<TunableVariant>(
                    tunableName: "text",
                    value: "single"
                ).Set<TunableBasic>(
                    tunableName: "single",
                    value:PropGetter.GetObject(Compo, "Text"));
                // Only the primary icon has an image fallback, because the secondary call passes
                // no key property and so can only come from a participant.
                TuneIcon(notificationTunable, "icon", "PrimaryIconParticipant", "PrimaryIconKey");
                TuneIcon(notificationTunable, "secondary_icon", "SecondaryIconParticipant");
                // An empty title leaves the title variant untouched instead of enabling it with
                // blank text.
                if (!string.IsNullOrEmpty(PropGetter.GetValueAsString(Compo, "Title")))
                {
                    notificationTunable.Set<TunableVariant>(
                        tunableName: "title",
                        value: "enabled"
                    ).Set<TunableBasic>(
                        tunableName: "enabled",
                        value: PropGetter.GetObject(Compo, "Title"));
                }
            }

            /// <summary>
            /// keyProperty is optional; when it is null, key stays null and only the participant
            /// can produce an icon.
            /// </summary>
            private void TuneIcon(TunableTuple notificationTunable, string tunableName, string participantProperty, string keyProperty = null)
            {
                string participant = PropGetter.GetValueAsString(Compo, participantProperty);
                string key = keyProperty != null ? PropGetter.GetValueAsString(Compo, keyProperty) : null;

                // With neither source set, the icon variant is not enabled at all.
                if (string.IsNullOrEmpty(participant) && string.IsNullOrEmpty(key)) { return; }

                TunableVariant icon = notificationTunable.Set<TunableVariant>(
                    tunableName: tunableName,
                    value: "enabled"
                    );

                // The participant wins when both are set, as the PrimaryIconKey notice says. A
                // participant plus a key gives the participant branch, and a key alone gives
                // resource_key. The participant is added as a single enum entry in
                // participant_type.
                if (!string.IsNullOrEmpty(participant))
                {
                    icon.SetVariant<TunableTuple>("enabled", "participant").Get<TunableList>("participant_type").Add<TunableEnum>(participant);
                }
                else if (!string.IsNullOrEmpty(key))
                {
                    // This branch writes the stored property object, while the string read earlier
                    // served only to test for emptiness.
                    icon.SetVariant<TunableTuple>("enabled", "resource_key")
                        .Set<TunableBasic>(
                        tunableName: "key",
                        value: PropGetter.GetObject(Compo, keyProperty));
                }
            }
        }
    }
}
