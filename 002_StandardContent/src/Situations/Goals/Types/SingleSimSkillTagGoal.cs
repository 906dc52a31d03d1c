/*
 * Adds a single-Sim goal type that completes when enough skills with a given tag reach a level.
 * OnExport selects the skill_tag variant of _goal_test and writes the quantity, the tag and a
 * threshold that ThresholdUtil builds from the Level value and its comparison. The class and
 * module come from SingleSimGoal.
 */
namespace StandardContent.Situations.Goals.Types;

using Constructor.Attributes;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs;
using Constructor.HelpPages;
using Constructor.Interfaces;
using StandardContent.Shared;


[AcceptedByElement(typeof(SituationGoal))]
public class SingleSimSkillTagGoal : SingleSimGoal, IExportableTuningCompo {
  public override string Label { get; } = "Single Sim Skill Tag Goal";
  public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goal will complete when at least one skill with a specified tag reaches a certain value. If the goal is added when the skill is already of that value, it will complete when the skill increases.");

  public void OnExport(ExportScriptParams args, object? parameter) {
    // SetVariant selects the variant and returns its tuple, so the writes below land inside
    // skill_tag.
    TunableTuple tuple = args.Tun.SetVariant<TunableTuple>("_goal_test", "skill_tag");

    tuple.Set<TunableBasic>("skill_quantity", PropGetter.GetObject(args.Compo, "Quantity"));
    tuple.Set<TunableBasic>("skill_tag", PropGetter.GetObject(args.Compo, "SkillTag"));
    ThresholdUtil.HandleTupleExport(tuple, "skill_threshold", PropGetter.GetObject(args.Compo, "Level"), PropGetter.GetObject(args.Compo, "LevelComparison"));
  }

  protected override void OnSetup(PropSchema schema) {
    // Defaults to Skill_All; Quantity defaults to 1 and cannot go below 1.
    schema.Add("SkillTag", new StringPlug("Skill Tag", "SkillTag") { DefaultValue = "Skill_All" });
    schema.Add("Quantity", new IntegarPlug { Label = "Quantity", DefaultValue = 1, Minimum = 1, HelpInfo = HelpInfo.CreateSimple("If defined, the Sim will need to have multiple skills of the specified value.") });
    schema.Add(ThresholdUtil.CreateComparisonItem("LevelComparison", 1, "Level (Comparison)"));
    schema.Add(ThresholdUtil.CreateValueItem("Level", 2, "Level", 1, 0));
  }
}
