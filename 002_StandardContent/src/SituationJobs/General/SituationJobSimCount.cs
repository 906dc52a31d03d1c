/*
 * Configures how many Sims fill a situation job. The schema holds two non-negative integers. On
 * export they are copied into the lower_bound and upper_bound fields of the job's sim_count tuple.
 * The property ids in SetupSchema and Run must match.
 */
namespace StandardContent.SituationJobs.General
{
    #region Using Directives

    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Scripts.StandardMethods;
    using Constructor.Tuning;

    #endregion

    [AcceptedByElement(typeof(SituationJob))]
    public class SituationJobSimCount : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Sim Count";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // Each bound has its own minimum of 0 and no link to the other; the defaults give a
            // count of 0 to 1.
            schema.Add("LowerBound", new IntegarPlug { Label = "Lower Bound", Minimum = 0, DefaultValue = 0 });
            schema.Add("UpperBound", new IntegarPlug { Label = "Upper Bound", Minimum = 0, DefaultValue = 1 });
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Get fetches the nested tuple, so both bounds land inside sim_count rather than
                // at the top level of the job tuning.
                var tuning = Tuning.Get<TunableTuple>("sim_count");
                tuning.Set("lower_bound", Compo.GetObjectProp("LowerBound"));
                tuning.Set("upper_bound", Compo.GetObjectProp("UpperBound"));
            }
        }
    }
}
