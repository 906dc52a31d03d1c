/*
 * Defines a sim filter term that matches Sims by trait. Its schema holds a reference to a Trait
 * element and the shared inverted flag. Its build script runs ElementMethods.GenerateElement on
 * the Trait property and asks the resulting element for HiddenTrait and TraitNPCOnly components.
 * On export, it appends a "trait" tuple to _filter_terms and writes the trait reference and the
 * inversion into it.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Traits;
using StandardContent.Traits.SpecialCases;
using StandardContent.Traits.TraitTypes;

namespace StandardContent.Situations.SimFilters.Types
{
    [AcceptedByElement(typeof(SimFilter))]
    public class TraitFilter : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        /// <summary>
        /// At build time, the Trait property is passed to GenerateElement. The callback then
        /// requests the HiddenTrait and TraitNPCOnly components on the element it receives.
        /// </summary>
        public override BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript(script =>
            {
                ElementMethods.GenerateElement(script.Compo, "Trait", (prop, elem) =>
                {
                    // Both components are requested through GetUnownedCompo with true as the first
                    // argument, HiddenTrait first and then TraitNPCOnly.
                    elem.GetUnownedCompo(true, CompoPlugReg.Get<HiddenTrait>());
                    elem.GetUnownedCompo(true, CompoPlugReg.Get<TraitNPCOnly>());
                });
            });
        }

        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "■ Filter Types";

        public override string Label { get; } = "Trait Filter";

        protected override void OnSetup(PropSchema schema)
        {
            // The reference is limited to the Trait element type, rather than to a preset folder
            // as in the skill and career filters.
            schema.Add(new RefSchemaItemCreator("Trait", typeof(Traits.Trait)){DefaultType = RefTypes.Input});
            schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
        }
        
        public class NewExportScript : SimFilterExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Each instance appends its own "trait" term to the _filter_terms list.
                return Tuning.Get<TunableList>("_filter_terms").AddVariant<TunableTuple>("trait");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // The trait reference is written first, then the inverted setting.
                testTunable.Set<TunableBasic>("trait", Compo.GetObject("Trait"));
                SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
            }
        }
    }
}
