/*
 * Adds an "in_family" term to a Sim filter; the editor labels it "Is Active Household". The only
 * setting is the shared inverted flag. SimFilterUtil defines that flag in the schema and writes it
 * into the new term on export.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.SimFilters.Types
{
	[AcceptedByElement(typeof(SimFilter))]
	public class InActiveHouseholdFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple => true;
		public override string GroupLabel => "■ Filter Types";
		public override string Label => "Is Active Household";

		public ExportScript GetExportScript(Component component, object parameter = null) =>
			new NewExportScript();

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
		}

		public class NewExportScript : SimFilterExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning
					.Get<TunableList>("_filter_terms")
					.AddVariant<TunableTuple>("in_family");
			}

			/// <summary>
			/// The term has no fields of its own, so only the inverted setting is exported.
			/// </summary>
			protected override void Run(TunableTuple testTunable)
			{
				SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
			}
		}
	}
}
