/*
 * Adds a goal type that completes when a Sim performs an interaction for a set number of Sim
 * minutes. OnExport fills the existing _goal_test tuple with the interaction reference, the tag
 * list and the duration. SituationGoal uses this type's class and module for the tuning header.
 */
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs;
using Constructor.Attributes;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.ListValues;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.Registry;
using Constructor.Interfaces;

namespace StandardContent.Situations.Goals.Types;


[AcceptedByElement(typeof(SituationGoal))]
public class TimedInteractionGoal : SituationGoalType, IExportableTuningCompo {
  public override string Label { get; } = "Timed Interaction Goal";
  public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goal will complete when the Sim performs an interaction for a certain amount of Sim minutes.");
  public override string TunableClass { get; } = "SituationGoalInteractionTime";
  public override string TunableModule { get; } = "situations.situation_goal_interaction_time";

  public void OnExport(ExportScriptParams args, object? parameter) {
    TunableTuple tuple = args.Tun.Get<TunableTuple>("_goal_test");
    tuple.Set<TunableBasic>("interaction", PropGetter.GetObject(args.Compo, "Interaction"));
    // The whole InteractionTags collection is passed in one call, instead of the per-component
    // loop that the multiple-Sims interaction goal uses.
    tuple.ListStringValues<TunableEnum>("tags", PropGetter.GetCollection(args.Compo, "InteractionTags"));
    tuple.Set<TunableBasic>("duration", PropGetter.GetObject(args.Compo, "Duration"));
  }

  protected override void OnSetup(PropSchema schema) {
    // Presets come from the Interaction directory, and the reference defaults to input mode.
    schema.Add(new RefSchemaItemCreator("Interaction") { DefaultType = RefTypes.Input, PresetDirs = { "Interaction" } });
    schema.Add("InteractionTags", ListPlug.Create(typeof(InteractionTagValue), new ListPlugBuildOptions {
      BatchAddPresetDirectories = ["InteractionTag"],
      Label = "Interaction Tags",
    }));
    // Minimum 1 and default 10; the value is copied to duration as it stands.
    schema.Add("Duration", new IntegarPlug { Label = "Duration (Sim Minutes)", Minimum = 1, DefaultValue = 10 });
  }
}
