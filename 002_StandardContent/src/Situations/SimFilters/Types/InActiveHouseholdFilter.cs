/*
 * Defines a sim filter term that tests whether a Sim is in the active household. It has no
 * settings of its own beyond the shared inverted flag. On export, it appends an "in_family"
 * variant tuple to _filter_terms and applies inversion to that tuple.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Situations.SimFilters.Types
{
    [AcceptedByElement(typeof(SimFilter))]
    public class InActiveHouseholdFilter : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "■ Filter Types";

        public override string Label { get; } = "Is Active Household";

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
        }

        public class NewExportScript : SimFilterExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Each call appends a fresh "in_family" term, so multiple instances each export
                // separately.
                return Tuning.Get<TunableList>("_filter_terms").AddVariant<TunableTuple>("in_family");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // The term carries no fields of its own; only the inverted setting is written.
                SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
            }
        }
    }
}
