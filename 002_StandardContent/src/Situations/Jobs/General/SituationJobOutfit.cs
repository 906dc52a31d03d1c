/*
 * Sets a situation job's uniform from a chosen outfit change reason and a priority flag. The
 * schema, declared through OnSetup, holds a string Value with presets from OutfitChangeReason and
 * a boolean ElevatedPriority. Export selects the uniform_specified variant of job_uniform and
 * writes both values into that tuple. The plug implements ILegacyExportableTuningCompo, unlike the
 * other situation job plugs.
 */
namespace StandardContent.Situations.Jobs.General
{
    #region Using Directives

    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.Interfaces;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Scripts.StandardMethods;
    using Constructor.Tuning;
    using Constructor.Utilities;

    #endregion

    [AcceptedByElement(typeof(SituationJob))]
    public class SituationJobOutfit : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Outfit";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The default, Category_Party, is exported as the outfit change reason until the user
            // picks another.
            schema.Add("Value", new StringPlug("Value", "OutfitChangeReason") { DefaultValue = "Category_Party" });
            schema.Add("ElevatedPriority", new BooleanPlug("Elevated Priority"));
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // SetVariant selects uniform_specified and returns its tuple, so the two fields
                // below are written inside that variant.
                var tuple = Tuning.SetVariant<TunableTuple>("job_uniform", "uniform_specified");
                // Medium unless the elevated priority flag is set (ActiveCareerSituation sets it).
                tuple.Set("outfit_change_priority", Compo.GetValueAsBool("ElevatedPriority") ? "High" : "Medium");
                // The reason is written as an enum value taken directly from the Value property.
                tuple.Set<TunableEnum>("outfit_change_reason", Compo.GetObject("Value"));
            }
        }
    }
}
