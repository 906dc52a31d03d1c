/*
 * Adds a goal type to Situation Goal elements that completes when several Sims perform the same
 * interaction or one carrying listed tags. OnExport fills the _goal_test tuple with the
 * interaction reference, one enum entry per tag component in the InteractionTags list, and the Sim
 * count. It then sets the outside-situation flag on the root tuning only when that option is
 * enabled.
 */
using System;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs;
using Constructor.Attributes;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Components;
using Constructor.Components.Templates;
using StandardContent.Shared.ListValues;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.Utilities;
using Constructor.Registry;
using Constructor.Interfaces;
using StandardContent.Shared;

namespace StandardContent.Situations.Goals.Types;


[AcceptedByElement(typeof(SituationGoal))]
public class MultipleSimsInInteractionGoal : SituationGoalType, IExportableTuningCompo {
  public override string Label { get; } = "Multiple Sims in Interaction Goal";
  public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goal will complete if multiple Sims are performing an interaction at the same time. This can be a specific interaction or a tag.");
  public override string TunableClass { get; } = "SituationGoalMultipleSimsInInteraction";
  public override string TunableModule { get; } = "situations.situation_goal_multi_sim";

  public void OnExport(ExportScriptParams args, object? parameter) {
    TunableTuple tuple = args.Tun.Get<TunableTuple>("_goal_test");
    tuple.Set<TunableBasic>("affordance", PropGetter.GetObject(args.Compo, "Interaction"));
    // Each list component adds its Value string, in collection order; with an empty list the loop
    // never runs and the tags list is not touched.
    foreach (Component c in CompoFinderUtil.GetComposInCollection(args.Compo!, "InteractionTags")) {
      tuple.Get<TunableList>("tags").Add<TunableEnum>(PropGetter.GetValueAsString(c, "Value"));
    }
    tuple.Set<TunableBasic>("sim_count", PropGetter.GetObject(args.Compo, "SimCount"));

    // Unlike the emotion goal, there is no auto-pass option, so this is the only root flag
    // written.
    if (PropGetter.GetValueAsBool(args.Compo, "AcceptSimsOutsideSituation")) {
      args.Tun.Set<TunableBasic>("_select_sims_outside_of_situation", "True");
    }
  }

  protected override void OnSetup(PropSchema schema) {
    schema.Add(new RefSchemaItemCreator("Interaction") { DefaultType = RefTypes.Input, PresetDirs = { "Interaction" } });
    // Tags use the shared InteractionTagValue entries, and batch adding draws from the
    // InteractionTag presets.
    schema.Add("InteractionTags", ListPlug.Create(typeof(InteractionTagValue), new ListPlugBuildOptions {
      BatchAddPresetDirectories = ["InteractionTag"],
      Label = "Interaction Tags",
    }));
    schema.Add("SimCount", new IntegarPlug { Label = "Sim Count", Minimum = 1, DefaultValue = 2 });
    schema.Add("AcceptSimsOutsideSituation", new BooleanPlug("Allow Sims Outside Situation", false));
  }

  /// <summary>
  /// The true argument makes any reference to TagValue a compile error and points code to the
  /// shared InteractionTagValue.
  /// </summary>
  [Obsolete($"Use shared {nameof(InteractionTagValue)} instead", true)]
  public class TagValue : ListValueComponentPlug {
    protected override void OnSetup(PropSchema schema) {
      schema.Add("Value", new StringPlug("Tag", "InteractionTag") { DefaultValue = "Interaction_Chat" });
    }
    protected override string? GenerateLabel(Component component) => PropGetter.GetObject(component, "Value").Value!.ToString();
  }
}
