/*
 * Adds a single-Sim goal type that completes when a chosen statistic meets a threshold. OnExport
 * picks the statistic variant of _goal_test and writes the stat reference and a threshold variant
 * that ThresholdUtil builds from Value and its comparison. It then sets the goal's completion type
 * on the root tuning.
 */
namespace StandardContent.Situations.Goals.Types;

using System;
using Constructor.Attributes;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.HelpPages;
using Constructor.Registry;
using Constructor.Interfaces;
using StandardContent.Shared;
using StandardContent.Commodities;


[AcceptedByElement(typeof(SituationGoal))]
public class SingleSimStatisticGoal : SingleSimGoal, IExportableTuningCompo {
  public override string Label { get; } = "Single Sim Skill or Statistic Goal";
  public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goal will complete when the Sim's statistic is of a certain value. If the goal is added when the statistic is already of that value, it will count once it changes (for example, the goal is to reach level 2 of a skill, but the Sim is already level 2, so the goal will instead be to gain a skill point). If the statistic is a skill, the value refers to the skill level, otherwise it refers to the exact value.");

  public void OnExport(ExportScriptParams args, object? parameter) {
    TunableTuple tuple = args.Tun.SetVariant<TunableTuple>("_goal_test", "statistic");

    tuple.Set<TunableBasic>("stat", PropGetter.GetObject(args.Compo, "Statistic"));
    // Unlike the skill tag goal, the threshold is written as a variant, here named
    // value_threshold.
    ThresholdUtil.HandleVariantExport(tuple, "threshold", PropGetter.GetObject(args.Compo, "Value"), PropGetter.GetObject(args.Compo, "ValueComparison"), "value_threshold");

    // This is set on the root tuning, not the test tuple, so it sits beside _goal_test.
    args.Tun.Set<TunableVariant>("objective_completion_type", "use_test_result");
  }

  protected override void OnSetup(PropSchema schema) {
    // The reference is limited to Commodity and the Statistics preset group, with ShouldAutoBuild
    // switched on.
    schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity)) {
      PresetDirGroup = PresetDirectoryGroups.Statistics,
      DefaultType = RefTypes.Input,
      ShouldAutoBuild = true,
    });
    schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison", 1, "Value (Comparison)"));
    schema.Add(ThresholdUtil.CreateValueItem("Value", 2, "Value", 1, Int32.MinValue));
  }
}
