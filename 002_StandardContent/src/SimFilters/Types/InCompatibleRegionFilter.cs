/*
 * Adds an "in_compatible_region" term to a Sim filter. The only setting is the shared inverted
 * flag, and the help text describes how the game evaluates the term. On export a new term tuple is
 * appended to "_filter_terms", and SimFilterUtil writes the inverted setting into it.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.SimFilters.Types
{
	[AcceptedByElement(typeof(SimFilter))]
	public class InCompatibleRegionFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple => true;

		public override string GroupLabel => "■ Filter Types";
		public override string Label => "Compatible World Filter";

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
			"If the active Sim is in a residential world, the filter will require the filtered Sim to also be in a residential world. " +
			"If the active Sim is in a destination world, the filter will require them to be in the same destination world.");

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
					.AddVariant<TunableTuple>("in_compatible_region");
			}

			/// <summary>
			/// The term has no fields of its own, so only the inverted setting is written into the
			/// tuple.
			/// </summary>
			protected override void Run(TunableTuple testTunable)
			{
				SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
			}
		}
	}
}
