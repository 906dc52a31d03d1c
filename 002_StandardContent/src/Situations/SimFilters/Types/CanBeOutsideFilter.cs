/*
 * Adds a "can_be_outside" term to a sim filter's "_filter_terms" list, with the shared Inverted
 * checkbox as its only setting. The export script adds the term and then lets SimFilterUtil write
 * invert_score when the box is checked. Because the component may be added more than once, each
 * instance adds its own term on export.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Situations.SimFilters.Types;

namespace StandardContent.Situations.SimFilters.Types {

	[AcceptedByElement(typeof(SimFilter))]
	public class CanBeOutsideFilter : StandardCompoPlug, ILegacyExportableTuningCompo {

		#region Overrides

		public ExportScript GetExportScript(Component component, object parameter = null) {
			return new NewExportScript();
		}

		protected override void OnSetup(PropSchema schema) {
			// Inverted
			schema.Add(SimFilterUtil.CreateInvertedSchemaItem());
		}

		public override bool AllowMultiple { get; } = true;

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The filter will pass if the Sim is able to be outside. Currently, this will fail if the Sim is a vampire.");

		public override string GroupLabel { get; } = "■ Filter Types";

		public override string Label { get; } = "Can Be Outside";

		#endregion

		public class NewExportScript : SimFilterExportScript {

			#region Overrides

			protected override TunableTuple GetTestTunable() {
				// A new variant entry is added on each call, not looked up, so no two components
				// share a term.
				return Tuning.Get<TunableList>("_filter_terms")
					.AddVariant<TunableTuple>("can_be_outside");
			}

			protected override void Run(TunableTuple testTunable) {
				// Inversion is the only field this term sets; with the box unchecked, the term has
				// no fields of its own.
				SimFilterUtil.HandleInvertedPropertyExport(this, testTunable);
			}

			#endregion
		}
	}
}
