/*
 * Shared helpers that give a sim filter type an "Inverted" checkbox and turn it into tuning. The
 * schema item and the export both use the id "Inverted", so they must be used together.
 */
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.SimFilters {
	public static class SimFilterUtil {

		public static PropSchemaItem CreateInvertedSchemaItem() {
			return new(
				id: "Inverted",
				plug: new BooleanPlug("Inverted", false) {
					HelpInfo = HelpInfo.CreateSimple("If checked, Sims will pass the filter if the condition does NOT apply.")
				}
			);
		}

		public static void HandleInvertedPropertyExport(ExportScript script, Constructor.Tuning.TunableTuple tupleTunable) {
			// Only a checked box writes invert_score; an unchecked box leaves the field out
			// entirely.
			if (PropGetter.GetValueAsBool(script.Compo, "Inverted")) {
				tupleTunable.Set<TunableBasic>("invert_score", "True");
			}
		}
	}
}
