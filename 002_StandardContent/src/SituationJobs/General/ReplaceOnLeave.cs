/*
 * Component plug for situation jobs that, on export, writes the fixed token REPLACE_THEM into the
 * job's died_or_left_action tuning. It has no schema, so adding it is the only setting, and
 * GetExportScript ignores its arguments and returns a new script each call.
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

    [AcceptedByElement(typeof(SituationJob))]
    public class ReplaceOnLeave : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Replace on Leave";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, any Sim with the job will be replaced if they leave the lot or die.");

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // This is the same token as ReplaceOnNoShow, applied to the died-or-left case.
                Tuning.Set("died_or_left_action", value: "REPLACE_THEM");
            }
        }
    }

}
