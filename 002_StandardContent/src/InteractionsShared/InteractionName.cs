/*
 * Gives social and immediate interactions a display name, a target-side name and optional
 * per-emotion name overrides. SetupSchema adds Name, TargetName and one text field per emotion
 * keyed {Emotion}Override. The export script reads those same keys back, so the schema and export
 * lists must stay in step. At export, each filled override becomes a mood-tested entry under
 * display_name_overrides. Two participant text tokens, Actor then Object, are appended on every
 * export.
 */
using Constructor.Components;
using Constructor.NodeBases;
using Constructor.PackageNodes;
using Constructor.PackageNodes.Scripts;
using Constructor.Projects;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.ImmediateInteractions;
using StandardContent.SocialInteractions;

namespace StandardContent.InteractionsShared {
  [Constructor.Attributes.AcceptedByElement(typeof(SocialInteraction))]
  [Constructor.Attributes.AcceptedByElement(typeof(ImmediateInteraction))]
  public class InteractionName : StandardCompoPlug, IExportableTuningCompo {

    public override string Label { get; } = "Interaction Name";
    
    public ExportScript GetExportScript(Constructor.Components.Component component, object parameter = null) {
      return new NewExportScript();
    }
    
    protected override void SetupSchema(PropSchema schema) {
      schema.Add("Name", new TextPlug {
        Label = "Name"
      });
      
      schema.Add("TargetName", new TextPlug {
        Label = "Target Name",
        HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("This is the name that will be displayed when hovering over the icon in the interaction queue for the Sim who is the target of the interaction. For example, \"Tell Joke\" becomes \"Listen to {0.SimFirstName}'s Joke\"")
      });

      // Each call adds a field keyed, for example, AngryOverride and labelled Angry Override.
      // SetEmotionOverride builds the same key, so an emotion added here also needs a matching
      // export call with its mood id.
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
    }

    void AddOverrideSchemaItem(PropSchema schema, string emotionName) {
      schema.Add(string.Format("{0}Override", emotionName), new TextPlug {
        Label = string.Format("{0} Override", emotionName),
        HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("You can override the name for any emotion. If an emotion has an override, a highlight will appear next to the name in game. You can make the highlight appear without actually overriding the name by just copying and pasting the main name.")
      });
    }

    protected class NewExportScript : ExportScript {
      protected override void Run() {
        Tuning.Set<TunableBasic>("display_name", PropertyMethods.GetObjectProp(Compo, "Name", true));
        Tuning.Set<TunableBasic>("display_name_target", PropertyMethods.GetObjectProp(Compo, "TargetName", true));
        
        // Each emotion is paired with a mood id that goes into its override's test; the pairs are
        // fixed here and are not read from the schema.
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

        // Tokens are added after the overrides, on every export, whatever fields are set.
        SetTextTokens();
      }

      private void AddParticipantType(TunableList tokensTunable, string value) {
        // Each token is a participant_type variant reading from_participant, so order in the
        // tokens list follows call order.
        tokensTunable.AddVariant<TunableTuple>("participant_type", null)
          .SetVariant<TunableTuple>("objects", "from_participant")
          .Set<TunableEnum>("participant", value);
      }

      private void SetEmotionOverride(string emotionName, string emotionId) {
        // Reads the override as a string only to test for emptiness; the exported value is fetched
        // again below as an object property.
        var emotionValue = PropertyValueMethods.GetStringValue(Compo, string.Format("{0}Override", emotionName), true);
        
        // Empty or missing overrides are skipped, so display_name_overrides is switched to its
        // testable variant only when at least one override is filled.
        if (!string.IsNullOrEmpty(emotionValue)) {
          // Each filled override appends a new tuple to the same overrides list. For example,
          // Angry and Sad filled give two entries, in the order of the calls in Run.
          var overrideTunable = Tuning.SetVariant<TunableTuple>("display_name_overrides", "testable").Get<TunableList>("overrides").Add<TunableTuple>(null);
          overrideTunable.SetVariant<TunableBasic>("new_display_name", PropertyMethods.GetObjectProp(Compo, string.Format("{0}Override", emotionName), true), "enabled");
          // The test gets one inner list holding a single mood check with this emotion's id.
          overrideTunable.Get<TunableList>("test").Add<TunableList>(null).AddVariant<TunableTuple>("mood", null).Set<TunableBasic>("mood", emotionId);
        }
      }
      
      private void SetTextTokens() {
        var tokenListTunable = Tuning.Get<TunableTuple>("display_name_text_tokens").Get<TunableList>("tokens");
        
        // Actor is added before Object, so Actor precedes Object in the tokens list.
        AddParticipantType(tokenListTunable, "Actor");
        AddParticipantType(tokenListTunable, "Object");
      }
    }
  }
}
