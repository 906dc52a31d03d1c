/*
 * Provides two reward components. One exports a notification, and the other exports the reward's
 * name, description and icon to both tuning and SimData. Each returns a nested ExportScript whose
 * Run reads properties through Compo and writes into Tuning. Optional values such as the title and
 * icons are checked first, so leaving them empty adds no tuning entries.
 */
using Constructor.Attributes;
using Constructor.Components;
using StandardContent.Shared;
using StandardContent.Utilities;
using Constructor.HelpPages;
using Constructor.PropertyNodes.LabelReferences;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardBuildScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.ModifierFilters;
using static Constructor.Scripts.StandardMethods.PropertyMethods;
using static Constructor.Scripts.StandardMethods.PropertyValueMethods;

namespace StandardContent.Reward.General
{
    [AcceptedByElement(typeof (Elements.Reward))]
    public class RewardNotification : StandardCompoPlug, IExportableTuningCompo
    {
        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Every other entry is written inside this tuple, under the enabled branch with
                // the literal variant chosen.
                var tunableTuple = Tuning.Set<TunableVariant>("notification", "enabled").SetVariant<TunableTuple>("enabled", "literal");

                tunableTuple.Set<TunableVariant>("text", "single").Set<TunableBasic>("single", Compo.GetObjectProp("Text"));

                TuneIcon(tunableTuple, "icon", "PrimaryIconParticipant", "PrimaryIconKey");
                // No key property is passed, so the secondary icon can only come from a
                // participant.
                TuneIcon(tunableTuple, "secondary_icon", "SecondaryIconParticipant");

                // An empty or missing title leaves the title variant unset instead of writing an
                // empty string.
                if (!string.IsNullOrEmpty(Compo.GetStringValue("Title"))) tunableTuple.Set<TunableVariant>("title", "enabled").Set<TunableBasic>("enabled", Compo.GetObjectProp("Title"));
            }

            /// <summary>
            /// When both sources are empty it writes nothing. Otherwise a participant wins over a
            /// resource key. For example, an empty participant with a key set writes a resource_key
            /// tuple holding that key.
            /// </summary>
            private void TuneIcon(TunableTuple notificationTunable, string tunableName, string participantProperty, string? keyProperty = null)
            {
                var participant = Compo.GetStringValue(participantProperty);
                var resourceKey = keyProperty is null ? null : Compo.GetStringValue(keyProperty);

                if (string.IsNullOrEmpty(participant) && string.IsNullOrEmpty(resourceKey)) return;

                var icon = notificationTunable.Set<TunableVariant>(tunableName, "enabled");

                if (!string.IsNullOrEmpty(participant))
                {
                    // The participant goes into a one-item participant_type list as an enum value.
                    icon.SetVariant<TunableTuple>("enabled", "participant").Get<TunableList>("participant_type").Add<TunableEnum>(participant);
                }
                else if (!string.IsNullOrEmpty(resourceKey))
                {
                    icon.SetVariant<TunableTuple>("enabled", "resource_key").Set<TunableBasic>("key", Compo.GetObjectProp(keyProperty));
                }
            }
        }

        public override HelpInfo CompoHelp => HelpInfo.CreateSimple("Defines a notification that will appear when a Sim receives the reward.");
        
        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            return new NewExportScript();
        }

        public override string Label => "Reward Notification";

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("Title", new TextPlug { Label = "Title (Optional)" });
            schema.Add("Text", new TextPlug { Label = "Text" });
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "PrimaryIconParticipant", "Primary Icon Participant", "If defined, the game will display the face of a Sim or the icon of an object as the icon for the notification."));
            // A null default means the key stays empty unless chosen, so TuneIcon can skip it.
            schema.Add("PrimaryIconKey", new ImagePlug { Label = "Primary Icon Key", Notice = "This will be used if \"Primary Icon Participant\" is empty.", DefaultValue = null });
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "SecondaryIconParticipant", "Secondary Icon Participant", "If defined, the game will display the face of a Sim or the icon of an object as the icon for the notification."));
        }
    }

    [AcceptedByElement(typeof (Elements.Reward))]
    public class RewardInfo : StandardCompoPlug, IExportableTuningCompo
    {
        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                Tuning.Set<TunableBasic>("name", Compo.GetObjectProp("Name"));
                Tuning.Set<TunableBasic>("icon", Compo.GetObjectProp("Icon"));
                Tuning.Set<TunableBasic>("reward_description", Compo.GetObjectProp("Description"));

                // When the string table has no key for the text, 0 is written instead.
                SimDataHandler.Write(80, (uint)(STBLManager.I.GetKey(Compo.GetObjectProp("Name")) ?? 0U));
                SimDataHandler.Write(84, (uint)(STBLManager.I.GetKey(Compo.GetObjectProp("Description")) ?? 0U));

                var icon = Compo.GetObjectProp("Icon");
                // The image plug converts the icon property to its tunable value, and that value
                // is written into SimData as a resource reference.
                SimDataHandler.WriteTGI(64, icon.GetPlug<ImagePlug>().GetTunableValue(icon));
            }
        }
        
        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            return new NewExportScript();
        }

        public override string Label => "Reward UI Info";

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("Name", new TextPlug { Label = "Name" });
            schema.Add("Description", new TextPlug { Label = "Description" });
            schema.Add("Icon", new ImagePlug { Label = "Icon" });
        }
    }
}
