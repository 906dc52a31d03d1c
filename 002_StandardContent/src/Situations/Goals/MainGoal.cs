/*
 * Lets a situation name one goal as its main goal and export it. The RefHandler supplies the
 * schema entry for the goal reference and helps build the referenced goal, giving it a
 * goal-complete audio component with a fixed value. The export writes the chosen reference to
 * "main_goal". The nested Value plug references a goal set instead, and its export appends that
 * set's export strings to the "minor_goal_chains" list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Situations;
using StandardContent.SituationGoals;
using StandardContent.SituationGoals.General;
using StandardContent.SituationGoalSets;
using StandardContent.Utilities;

namespace StandardContent.Situations.Goals
{
    [AcceptedByElement(typeof(Situation))]
    public class MainGoal : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        /// <summary>
        /// The handler is created once per plug and starts goal references at a score of 100. Its
        /// schema item is the only property this component defines.
        /// </summary>
        public SituationGoalRefHandler RefHandler { get; } = new SituationGoalRefHandler() { DefaultScore = 100 };

        public override string GroupLabel { get; } = "Goals";

        public override string Label { get; } = "Main Goal";

        public BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript((script) =>
                {
                    // The callback runs for the element the handler passes in, so each built goal
                    // gets an AudioOnGoalComplete component whose "Value" is set to the given
                    // string.
                    RefHandler.HelpBuildScript(script, (prop, elem) =>
                    {
                        elem.GenerateCompo(true, CompoPlugReg.Get<AudioOnGoalComplete>())
                            .SetProp(
                                "Value",
                                "39b2aa4a:00000000:ed52c39bcc2a7111");
                    }, null);
                });
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(RefHandler.GetSchemaItem());
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // nameof(Value) resolves to the text "Value", so this reads the component's
                // property of that name; it takes nothing from the nested Value class.
                Tuning.Set<TunableBasic>("main_goal", PropertyMethods.GetObjectProp(Compo, nameof(Value), true));
            }
        }

        public class Value : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
        {
            public BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript((script) =>
                {
                    // Builds whatever element the "Value" property points at, so the referenced
                    // goal set is built along with this entry.
                    ElementMethods.GenerateElement(component, nameof(Value), null);
                });
            }

            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                return new ValueExportScript();
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator(nameof(Value), typeof(SituationGoalSet)));
            }

            public class ValueExportScript : ExportScript
            {
                protected override void Run()
                {
                    // Unlike the main goal, which sets one field, each entry appends its export
                    // strings to the shared list, so several entries give several goal chains.
                    Tuning.Get<TunableList>("minor_goal_chains")
                        .AddRange<TunableBasic>(RefExportUtil.GetExportStrings(PropertyMethods.GetObjectProp(Compo, nameof(Value), true)));
                }
            }
        }
    }
}
