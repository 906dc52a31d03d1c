/*
 * Defines the base for goal-type components; SituationGoal copies their tuning class and module
 * into its export type info.
 */
using Constructor.Components;

namespace StandardContent.SituationGoals.Types
{
    public abstract class SituationGoalType : StandardCompoPlug
    {
        public override string GroupLabel { get; } = "■ Goal Types (Only One Allowed)";

        public abstract string TunableClass { get; }

        public abstract string TunableModule { get; }
    }
}
