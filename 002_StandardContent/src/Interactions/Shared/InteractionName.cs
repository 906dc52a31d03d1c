/*
 * Sets an interaction's displayed names: the main name, the name shown to the target, per-emotion
 * overrides, and the text tokens the names can use. OnSetup declares Name, TargetName, and one
 * "<Emotion>Override" text field for each of fifteen emotions. NewExportScript reads the same keys
 * back. Only emotions whose override is non-empty add an entry under display_name_overrides, and
 * each entry is tested against the mood id paired with that emotion. The emotion lists in OnSetup
 * and in Run name the same fifteen emotions, and they must stay aligned for an override to be
 * exported.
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
using StandardContent.Interactions.Immediate;
using StandardContent.Interactions.Social;
using StandardContent.Interactions.Super;

namespace StandardContent.Interactions.Shared
{
    [AcceptedByElement(typeof(SocialInteraction))]
    [AcceptedByElement(typeof(ImmediateInteraction))]
    [AcceptedByElement(typeof(SuperInteraction))]
    public class InteractionName : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Interaction Name";

        #region Export

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                Tuning.Set<TunableBasic>("display_name", PropGetter.GetObject(Compo, "Name"));
                Tuning.Set<TunableBasic>("display_name_target", PropGetter.GetObject(Compo, "TargetName"));

                // Each call pairs a property prefix with a mood id. An emotion added here also
                // needs a matching AddOverrideSchemaItem call, or there is no field for the user
                // to fill in.
                SetEmotionOverride("Angry", "14632");
                SetEmotionOverride("Bored", "14633");
                SetEmotionOverride("Confident", "14634");
                SetEmotionOverride("Embarrassed", "14635");
                SetEmotionOverride("Energized", "14636");
                SetEmotionOverride("Flirty", "14638");
                SetEmotionOverride("Focused", "14639");
                SetEmotionOverride("Happy", "14640");
                SetEmotionOverride("Inspired", "14641");
                SetEmotionOverride("Playful", "14642");
                SetEmotionOverride("Sad", "14643");
                SetEmotionOverride("Dazed", "14644");
                SetEmotionOverride("Tense", "14645");
                SetEmotionOverride("Uncomfortable", "14646");
                SetEmotionOverride("Fine", "14637");

                // Tokens are added on every export, whether or not a name uses them.
                SetTextTokens();
            }

            private void AddParticipantType(TunableList tokensTunable, string value)
            {
                // Each token resolves the named participant as a from_participant object.
                // SetTextTokens adds Actor first and Object second, so token 0 is Actor and token
                // 1 is Object, as in the {0.SimFirstName} example in the TargetName help.
                tokensTunable.AddVariant<TunableTuple>("participant_type")
                        .SetVariant<TunableTuple>("objects", "from_participant")
                        .Set<TunableEnum>("participant", value);
            }

            private void SetEmotionOverride(string emotionName, string emotionId)
            {
                // An empty or missing override skips the emotion entirely. For example, if only
                // HappyOverride is filled in, one override entry is exported, tested against mood
                // 14640.
                if (!string.IsNullOrEmpty(PropGetter.GetValueAsString(Compo, emotionName + "Override")))
                {
                    // Each filled emotion selects the testable variant and adds one tuple to its
                    // overrides list.
                    var overrides = Tuning.SetVariant<TunableTuple>("display_name_overrides", "testable").Get<TunableList>("overrides");
                    var tuple = overrides.Add<TunableTuple>();
                    // The override text goes into an enabled new_display_name. The test below is a
                    // single mood test using the paired id.
                    tuple.SetVariant<TunableBasic>("new_display_name", PropGetter.GetObject(Compo, emotionName + "Override"), "enabled");
                    tuple.Get<TunableList>("test").Add<TunableList>()
                        .AddVariant<TunableTuple>("mood")
                        .Set<TunableBasic>("mood", emotionId);
                }
            }

            private void SetTextTokens()
            {
                // Reaches the tokens list inside display_name_text_tokens, where
                // AddParticipantType appends to it.
                var tokensTunable = Tuning.Get<TunableTuple>("display_name_text_tokens").Get<TunableList>("tokens");

                AddParticipantType(tokensTunable, "Actor");
                AddParticipantType(tokensTunable, "Object");
            }
        }

        #endregion

        #region Plug

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Name", new TextPlug("Name"));
            schema.Add("TargetName", new TextPlug("Target Name") { HelpInfo = HelpInfo.CreateSimple("This is the name that will be displayed when hovering over the icon in the interaction queue for the Sim who is the target of the interaction. For example, \"Tell Joke\" becomes \"Listen to {0.SimFirstName}'s Joke\"") });
            AddOverrideSchemaItem(schema, "Angry");
            AddOverrideSchemaItem(schema, "Bored");
            AddOverrideSchemaItem(schema, "Confident");
            AddOverrideSchemaItem(schema, "Embarrassed");
            AddOverrideSchemaItem(schema, "Energized");
            AddOverrideSchemaItem(schema, "Flirty");
            AddOverrideSchemaItem(schema, "Focused");
            AddOverrideSchemaItem(schema, "Happy");
            AddOverrideSchemaItem(schema, "Inspired");
            AddOverrideSchemaItem(schema, "Playful");
            AddOverrideSchemaItem(schema, "Sad");
            AddOverrideSchemaItem(schema, "Dazed");
            AddOverrideSchemaItem(schema, "Tense");
            AddOverrideSchemaItem(schema, "Uncomfortable");
            AddOverrideSchemaItem(schema, "Fine");
        }

        private void AddOverrideSchemaItem(PropSchema schema, string emotionName)
        {
            // Builds the key as emotionName + "Override", the same key SetEmotionOverride reads.
            // The label uses a space, as in "Happy Override".
            schema.Add(emotionName + "Override", new TextPlug(emotionName + " Override") { HelpInfo = HelpInfo.CreateSimple("You can override the name for any emotion. If an emotion has an override, a highlight will appear next to the name in game. You can make the highlight appear without actually overriding the name by just copying and pasting the main name.") });
        }

        #endregion
    }
}
