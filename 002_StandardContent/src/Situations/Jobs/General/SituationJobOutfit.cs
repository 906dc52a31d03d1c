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

    /// <summary>
    /// Gives the job a specified uniform chosen by an outfit change reason.
    /// </summary>
    [AcceptedByElement(typeof(SituationJob))]
    public class SituationJobOutfit : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Outfit";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // The value comes from the OutfitChangeReason preset list but is a free string, so the
            // name is not checked here.
            schema.Add("Value", new StringPlug { Label = "Value", PresetDirectory = "OutfitChangeReason", DefaultValue = "Category_Party" });
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Picks the uniform_specified variant of job_uniform; the two fields below exist
                // only inside that variant.
                var tuple = Tuning.SetVariant<TunableTuple>("job_uniform", "uniform_specified");
                // Priority is fixed at Medium and cannot be set by the modder.
                tuple.Set("outfit_change_priority", "Medium");
                tuple.Set<TunableEnum>("outfit_change_reason", Compo.GetObjectProp("Value"));
            }
        }
    }
}
