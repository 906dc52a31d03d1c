/*
 * Adds a "can_be_outside" term to a Sim filter. The only setting is the shared inverted flag, and
 * SimFilterUtil both defines it in the schema and writes it on export.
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
	public class CanBeOutsideFilter : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple => true;

		public override string GroupLabel => "■ Filter Types";
		public override string Label => "Can Be Outside";

		/// <summary>
		/// This is the help text shown in the editor. The vampire remark describes how the game
		/// evaluates the term; nothing in this code checks for it.
		/// </summary>
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
			"The filter will pass if the Sim is able to be outside. " +
			"Currently, this will fail if the Sim is a vampire."
		);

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
					.AddVariant<TunableTuple>("can_be_outside");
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
