/*
 * A Sim filter term for busy Sims, and several may be added to one filter. Its only setting is the
 * shared inverted flag from SimFilterUtil. Export goes through SimFilterExportScript, which
 * appends an "is_busy" variant to "_filter_terms". SimFilterUtil then writes the inversion onto
 * that term.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.SimFilters.Types
{
	[AcceptedByElement(typeof(SimFilter))]
	public class IsBusyFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple { get; } = true;
		public override string GroupLabel { get; } = "■ Filter Types";
		public override string Label { get; } = "Is Busy";


		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
		}

		public class NewExportScript : SimFilterExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				// Each export appends a fresh term, so every IsBusyFilter component yields its own
				// entry.
				return Tuning.Get<TunableList>("_filter_terms")
					.AddVariant<TunableTuple>("is_busy");
			}

			protected override void Run(TunableTuple testTunable)
			{
				SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
			}
		}
	}
}
