/*
 * Adds the "Timed Interaction Objective" type. The schema takes an interaction tag and a duration,
 * and NewExportScript writes a total_interaction_time_elapsed_by_tag objective_test judged by its
 * test result. Both values are copied into the test without any conversion.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class TimedInteractionObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim has performed an interaction with a specified tag for a specified amount of time. This objective types can only be used with tags, not individual interactions, because that's all the game is programmed to support.");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Timed Interaction Objective";

        protected override void OnSetup(PropSchema schema)
        {
            // Only a tag is offered, matching the tag-based test exported below.
            schema.Add("Tag", new StringPlug("Tag", "InteractionTag"));

            // Duration is edited in steps of 60, defaults to 60 and allows 0.
            schema.Add("Duration", new IntegarPlug
            {
                Label = "Duration",
                DefaultValue = 60,
                Minimum = 0,
                Increment = 60,
                HelpInfo = HelpInfo.CreateSimple("Although the duration is specified in Sim minutes, it is converted to hours in the UI.")
            });
        }
        
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "total_interaction_time_elapsed_by_tag");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Duration is written as entered, so 120 gives length_of_time 120; no unit
                // conversion happens in this code.
                testTunable.Set<TunableBasic>("length_of_time", PropGetter.GetObject(Compo, "Duration"));
                // The tag is written as an enum value into tag_to_test.
                testTunable.Set<TunableEnum>("tag_to_test", PropGetter.GetObject(Compo, "Tag"));
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }
        }
    }
}
