/*
 * Base for single-Sim goal types that fixes their tuning class and module to the actor goal
 * values.
 */
namespace StandardContent.Situations.Goals.Types;

using Constructor.Components;


public abstract class SingleSimGoal : SituationGoalType {
  public override string TunableClass { get; } = "SituationGoalActor";
  public override string TunableModule { get; } = "situations.situation_goal_actor";
}
