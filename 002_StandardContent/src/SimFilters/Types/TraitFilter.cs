/*
 * Provides a "trait" term for Sim filters. The term holds a trait reference and the shared
 * inverted flag. Besides exporting the term, the component has a build step that generates an
 * element for its Trait property. That element is given HiddenTrait and TraitNPCOnly components.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Traits.SpecialCases;
using StandardContent.Traits.TraitTypes;

namespace StandardContent.SimFilters.Types
{
	[AcceptedByElement(typeof(SimFilter))]
	public class TraitFilter :
		StandardCompoPlug,
		IExportableTuningCompo,
		IBuildableCompo
	{
		public override bool AllowMultiple => true;
		public override string GroupLabel => "■ Filter Types";
		public override string Label => "Trait Filter";

		/// <summary>
		/// Generates an element for this component's "Trait" property. The callback then adds a
		/// HiddenTrait and a TraitNPCOnly component to the new element.
		/// </summary>
		public BuildScript GetBuildScript(Component component, object parameter)
		{
			return new RelayBuildScript(script =>
			{
				ElementMethods.GenerateElement(script.Compo, "Trait",
					(prop, elem) =>
					{
						ComponentMethods.GenerateCompo(elem, true,
							CompoPlugReg.Get<HiddenTrait>());
						ComponentMethods.GenerateCompo(elem, true,
							CompoPlugReg.Get<TraitNPCOnly>());
					});
			});
		}

		public ExportScript GetExportScript(Component component, object parameter = null) =>
			new NewExportScript();

		protected override void SetupSchema(PropSchema schema)
		{
			// The reference is limited to Traits.Trait elements, so the built element from
			// GetBuildScript can fill it.
			schema.Add(new RefSchemaItemCreator("Trait", typeof(Traits.Trait))
			{
				DefaultType = RefTypes.Build | RefTypes.InPackage
			});
			schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
		}

		public class NewExportScript : SimFilterExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning
					.Get<TunableList>("_filter_terms")
					.AddVariant<TunableTuple>("trait");
			}

			/// <summary>
			/// The trait reference is written first, then the inverted setting.
			/// </summary>
			protected override void Run(TunableTuple testTunable)
			{
				testTunable.Set<TunableBasic>("trait", PropertyMethods.GetObjectProp(Compo, "Trait", true));
				SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
			}
		}
	}
}
