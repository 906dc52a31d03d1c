/*
 * Defines an objective that passes once the Sim has spent a set total time in interactions that
 * carry a chosen tag. Its schema holds Tag and Duration. The export script selects the
 * total_interaction_time_elapsed_by_tag test, writes both values into it and uses the test result
 * for completion. The component also supplies a build script whose Run has no steps.
 */
#region

using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

#endregion

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective), 0)]
    public class TimedInteractionObjective : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo
    {
        protected class NewBuildScript : BuildScript
        {
            protected override void Run()
            {
            }
        }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return this.Tuning.SetVariant<TunableTuple>("objective_test", "total_interaction_time_elapsed_by_tag");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Duration is passed as entered, in Sim minutes; per its help text the UI shows it
                // in hours, so the default of 60 appears as one hour.
                testTunable.Set<TunableBasic>("length_of_time", PropertyMethods.GetObjectProp(this.Compo, "Duration"));
                // Only a tag is written, not a single interaction, in line with the help text's
                // note that this test supports tags alone.
                testTunable.Set<TunableEnum>("tag_to_test", PropertyMethods.GetObjectProp(this.Compo, "Tag"));
                
                this.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }
        }

        #region Overrides of StandardCompoPlug

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("Tag", new StringPlug { Label = "Tag", PresetDirectory = "InteractionTag" });
            // Minimum 0 allows a zero duration, and the increment of 60 moves the value one hour
            // at a time.
            schema.Add("Duration", new IntegarPlug { Label = "Duration", DefaultValue = 60, Minimum = 0, Increment = 60, HelpInfo = HelpInfo.CreateSimple("Although the duration is specified in Sim minutes, it is converted to hours in the UI.")});
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim has performed an interaction with a specified tag for a specified amount of time. This objective types can only be used with tags, not individual interactions, because that's all the game is programmed to support.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Timed Interaction Objective";

        #endregion

        public BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new NewBuildScript();
        }
        
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
    }
}
