/*
 * Adds a goal type that completes when several Sims share an emotion at the same time. Its schema
 * holds an emotion reference, a Sim count of at least 1 (default 2) and two flags. The export
 * script writes the emotion and count into the "_goal_test" tuple. The two flags add top-level
 * tunables only when they are switched on.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.ExportFunctions;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Commodities;

namespace StandardContent.SituationGoals.Types
{
    [AcceptedByElement(typeof(SituationGoal))]
    public class MultipleSimsInEmotionGoal : SituationGoalType, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goal will complete if multiple Sims are in the same emotion at the same time.");

        public override string Label { get; } = "Multiple Sims in Emotion Goal";

        public override string TunableClass { get; } = "SituationGoalMultipleSimsInMood";

        public override string TunableModule { get; } = "situations.situation_goal_multi_sim";

        /// <summary>
        /// A fresh script is made on each call; the component and parameter arguments are not used
        /// here.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript();

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Emotion") { DefaultType = RefTypes.Method, PresetDirs = { "Mood" } });
            schema.Add("SimCount", new IntegarPlug { Label = "Sim Count", Minimum = 1, DefaultValue = 2 });
            schema.Add("AcceptSimsOutsideSituation", BooleanPlug.CreateSimple("Allow Sims Outside Situation", false));
            schema.Add("GiveGoalEvenIfItWouldAutoPass", new BooleanPlug { Label = "Give the goal even if it would auto pass (recommended if this is the only goal in a goal set, and otherwise would leave no goal to complete)" });
        }

        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Both goal fields go inside the "_goal_test" tuple, while the flag tunables below
                // are set on the tuning root.
                var tuple = this.Tuning.Get<TunableTuple>("_goal_test");

                tuple.Set<TunableBasic>("mood", this.Compo.GetObjectProp("Emotion"));
                tuple.Set<TunableBasic>("sim_count", this.Compo.GetObjectProp("SimCount"));

                // When a flag is off, nothing is written, so the tuning keeps whatever value it
                // would have without this entry.
                if (this.Compo.GetBoolValue("AcceptSimsOutsideSituation"))
                {
                    this.Tuning.Set<TunableBasic>("_select_sims_outside_of_situation", "True");
                }

                if (this.Compo.GetBoolValue("GiveGoalEvenIfItWouldAutoPass"))
                {
                    this.Tuning.Set<TunableBasic>("give_goal_even_if_it_would_auto_pass", "True");
                }
            }
        }
    }
}
