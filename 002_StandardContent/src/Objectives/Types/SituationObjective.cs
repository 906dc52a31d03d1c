/*
 * Defines an objective that iterates while the Sim is in one of a chosen set of situations. The
 * schema collects an iteration count, an optional medal level and a list of allowed situations.
 * Run tunes a situation_running_test with iteration-based completion, adds the level only when one
 * is set, and passes the test tuple to each list entry. Each entry is a nested Value plug holding
 * one Situation reference, and its export script puts that situation into the test's
 * situation_whitelist.
 */
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Situations;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class SituationObjective : StandardCompoPlug, IExportableTuningCompo
    {
        #region IExportableTuningCompo methods

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        #endregion

        #region CompoPlug overrides

        protected override void SetupSchema(PropSchema schema)
        {
            // Keep the iterations property
            schema.Add("Iterations", new IntegarPlug
            {
                Label = "Iterations",
                DefaultValue = 1,
                Minimum = 1
            });
            // also medal levels
            schema.Add("Level", new IntegarPlug
            {
                Label = "Medal Level (1 = Bronze, 2 = Silver, 3 = Gold)",
                Minimum = 0,
                DefaultValue = 0
            });
            // add a new list property for situations
            schema.Add(new ListItemCreator("AllowedSituations", typeof(Value), typeof(Situation))
            {
                Label = "Allowed Situations"
            });
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The objective will iterate when the Sim is in a specified situation (for example, a social event).");

        #endregion

        #region Overrides

        public override string Label { get; } = "Situation Objective";

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        #endregion

        #region Export scripts

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Returns the situation_running_test tuple that Run and each Value entry write
                // into.
                return Tuning.SetVariant<TunableTuple>("objective_test", "situation_running_test");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Overall objective Tuning
                Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations")
                    .Set("iterations_required_to_pass", Compo.GetObjectProp("Iterations", true));
                // Set the testTunable for this iteration
                testTunable.Set("check_for_initiating_sim", "True");
                // Level returned?
                if (Compo.GetInt32Value("Level") != 0)
                {
                    // Specify level
                    testTunable.SetVariant<TunableTuple>("level", "enabled")
                        .Set("value", Compo.GetObjectProp("Level", true));
                }
                // Eligible participant
                testTunable.Set<TunableVariant>("participant", "enabled");
                // Situation whitelist
                Compo.ExportCollectionCompos(this, "AllowedSituations", testTunable);
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// One list entry holding a single Situation reference, exported into the parent test tuple
        /// it receives as parameter.
        /// </summary>
        protected class Value : ListValueComponentPlug, IExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
            {
                // Each entry selects the enabled variant of situation_whitelist on the received
                // tuple and adds its situation's export strings to that list; a parameter that is
                // not a TunableTuple makes the cast throw.
                return new RelayExportScript(s =>
                {
                    // First, add this thing to the tuple's situation whitelist tunable (which takes a list)
                    ((TunableTuple) parameter).SetVariant<TunableList>("situation_whitelist", "enabled")
                        .AddRange(component.GetObjectProp("Value", true).GetExportStrings());
                });
            }

            protected override void SetupSchema(PropSchema schema)
            {
                // The reference is restricted to Situation, the same type the AllowedSituations
                // list is created with.
                schema.Add(new RefSchemaItemCreator("Value", typeof(Situation))
                {
                    DefaultType = RefTypes.Normal
                });
            }
        }

        #endregion
    }
}
