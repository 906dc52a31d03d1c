/*
 * Defines a sim filter term that requires the filtered Sim to be in a world compatible with the
 * active Sim's world. The help text shown to users explains the residential and destination cases.
 * Its only setting is the shared inverted flag. On export, it appends an "in_compatible_region"
 * variant tuple to _filter_terms and writes that flag.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Situations.SimFilters.Types
{
    [AcceptedByElement(typeof(SimFilter))]
    public class InCompatibleRegionFilter : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public override bool AllowMultiple { get; } = true;

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If the active Sim is in a residential world, the filter will require the filtered Sim to also be in a residential world. If the active Sim is in a destination world, the filter will require them to be in the same destination world.");

        public override string GroupLabel { get; } = "■ Filter Types";

        public override string Label { get; } = "Compatible World Filter";

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
        }
    
        public class NewExportScript : SimFilterExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Appends a new "in_compatible_region" term each time, so repeated instances do
                // not overwrite each other.
                return Tuning.Get<TunableList>("_filter_terms").AddVariant<TunableTuple>("in_compatible_region");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Only the inverted setting is exported, because this term has no other fields.
                SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
            }
        }
    }
}
