/*
 * Serves as the base for single-Sim goal types. It fixes the tuning class and module to the actor
 * goal and leaves the export script for each subclass to supply.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Scripts.ExportFunctions;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Commodities;
using StandardContent.Shared;

namespace StandardContent.SituationGoals.Types
{
    public abstract class SingleSimGoal : SituationGoalType, IExportableTuningCompo
    {
        public override string TunableClass { get; } = "SituationGoalActor";

        public override string TunableModule { get; } = "situations.situation_goal_actor";

        /// <summary>
        /// Declaring the interface method abstract forces every subclass to give its own export
        /// script.
        /// </summary>
        public abstract ExportScript GetExportScript(Component component, object parameter = null);
    }
}
