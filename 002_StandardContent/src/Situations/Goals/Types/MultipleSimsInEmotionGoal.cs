/*
 * Adds a goal type to Situation Goal elements that completes when several Sims share one mood.
 * OnExport writes the chosen mood and Sim count into the _goal_test tuple and may set two flags on
 * the root tuning, while SituationGoal takes this type's class and module for the tuning header.
 */
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs;
using Constructor.Attributes;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Registry;
using Constructor.Interfaces;

namespace StandardContent.Situations.Goals.Types;


[AcceptedByElement(typeof(SituationGoal))]
public class MultipleSimsInEmotionGoal : SituationGoalType, IExportableTuningCompo {
  public override string Label { get; } = "Multiple Sims in Emotion Goal";
  public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goal will complete if multiple Sims are in the same emotion at the same time.");
  public override string TunableClass { get; } = "SituationGoalMultipleSimsInMood";
  public override string TunableModule { get; } = "situations.situation_goal_multi_sim";

  public void OnExport(ExportScriptParams args, object? parameter) {
    // Get reads the existing _goal_test tuple rather than choosing a variant, unlike the
    // single-Sim goals.
    TunableTuple tuple = args.Tun.Get<TunableTuple>("_goal_test");
    tuple.Set<TunableBasic>("mood", PropGetter.GetObject(args.Compo, "Emotion"));
    tuple.Set<TunableBasic>("sim_count", PropGetter.GetObject(args.Compo, "SimCount"));

    // Each option is written only when enabled, so the default stays in place otherwise.
    if (PropGetter.GetValueAsBool(args.Compo, "AcceptSimsOutsideSituation")) {
      args.Tun.Set<TunableBasic>("_select_sims_outside_of_situation", "True");
    }
    if (PropGetter.GetValueAsBool(args.Compo, "GiveGoalEvenIfItWouldAutoPass")) {
      args.Tun.Set<TunableBasic>("give_goal_even_if_it_would_auto_pass", "True");
    }
  }

  protected override void OnSetup(PropSchema schema) {
    // Presets come from the Mood directory, and the reference defaults to input mode.
    schema.Add(new RefSchemaItemCreator("Emotion") { DefaultType = RefTypes.Input, PresetDirs = { "Mood" } });
    // Minimum 1 and default 2; the value is copied to sim_count as it stands.
    schema.Add("SimCount", new IntegarPlug { Label = "Sim Count", Minimum = 1, DefaultValue = 2 });
    schema.Add("AcceptSimsOutsideSituation", new BooleanPlug("Allow Sims Outside Situation", false));
    schema.Add("GiveGoalEvenIfItWouldAutoPass", new BooleanPlug { Label = "Give the goal even if it would auto pass (recommended if this is the only goal in a goal set, and otherwise would leave no goal to complete)" });
  }
}
