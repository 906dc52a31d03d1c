/*
 * Abstract base for goal type components; SituationGoal reads TunableClass and TunableModule from
 * the first one attached.
 */
namespace StandardContent.Situations.Goals.Types;

using Constructor.Attributes;
using Constructor.Utilities;
using Constructor.Components;


public abstract class SituationGoalType : StandardCompoPlug {
  public override string GroupLabel { get; } = "■ Goal Types (Only One Allowed)";
  public abstract string TunableClass { get; }
  public abstract string TunableModule { get; }
}
