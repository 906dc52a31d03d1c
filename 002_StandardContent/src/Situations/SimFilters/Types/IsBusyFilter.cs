/*
 * Defines a sim filter term that tests whether a Sim is busy. Its only setting is the shared
 * inverted flag. On export, it appends an "is_busy" variant tuple to _filter_terms and lets the
 * shared helper write the inversion.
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
    public class IsBusyFilter : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "■ Filter Types";

        public override string Label { get; } = "Is Busy";
        
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
        }
        
        public class NewExportScript : SimFilterExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Each instance appends its own "is_busy" term to the shared _filter_terms list.
                return Tuning.Get<TunableList>("_filter_terms").AddVariant<TunableTuple>("is_busy");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Nothing but the inverted flag is written into this term.
                SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
            }
        }
    }
}
