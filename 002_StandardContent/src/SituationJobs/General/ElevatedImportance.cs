/*
 * Defines four component plugs that can be attached to a situation job, and each one exports a
 * single fixed tuning value. All four have the same shape: an editor Label, a GetExportScript that
 * ignores its arguments and returns a new NewExportScript, and a Run override that writes one
 * constant into the job's tuning. None declares a schema, so there is nothing for the user to set;
 * adding the component is the whole setting. Two also carry help text that explains the effect in
 * the editor.
 */
namespace StandardContent.SituationJobs.General
{
    #region Using Directives

    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.HelpPages;
    using Constructor.Scripts;

    #endregion

    /// <summary>
    /// AcceptedByElement limits this plug to SituationJob elements; every class in this file
    /// carries the same restriction.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob))]
    public class ElevatedImportance : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Elevated Importance";
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // The value is the string literal "True", not a bool, and nothing from the
                // component is read, so every job using this plug exports the same text.
                Tuning.Set("elevated_importance", value: "True");
            }
        }
    }

    [AcceptedByElement(typeof(SituationJob))]
    public class ConfirmLeaveForWork : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Confirm Leave for Work";
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Same pattern as Elevated Importance, with only the tuning key changed.
                Tuning.Set("confirm_leave_situation_for_work", value: "True");
            }
        }
    }

    [AcceptedByElement(typeof(SituationJob))]
    public class NPCsShouldIgnoreWork : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "NPCs Should Ignore Work";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, NPCs will ignore their work schedules to attend the event.");
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // The export only writes the flag string; the behaviour described in the help text
                // comes from that tuning key, not from code here.
                Tuning.Set("participating_npcs_should_ignore_work", value: "True");
            }
        }
    }


    [AcceptedByElement(typeof(SituationJob))]
    public class ReplaceOnNoShow : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Replace on No Show";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If for some reason the Sim doesn't show up, another Sim will be sent in their place.");
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Unlike the three flag plugs above, this writes the token REPLACE_THEM;
                // ReplaceOnLeave writes the same token under died_or_left_action.
                Tuning.Set("no_show_action", value: "REPLACE_THEM");
            }
        }
    }
}
