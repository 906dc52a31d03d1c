/*
 * Export base for the category-based statistic actions. GetActionTunable adds a "statistics"
 * variant to the action list and returns the tuple named by Variant. Run writes the "Category"
 * property into that tuple as "statistic_category".
 */
using Constructor.Elements;
using Constructor.PropertyNodes;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent;
using StandardContent.Commodities;
using StandardContent.Shared;
using static StandardContent.Actions.Loot.Statistics.SetStatisticExportScript;
using Constructor.Interfaces;

namespace StandardContent.Actions.Loot.Statistics
{
	///<inheritdoc/>
	public class SetStatisticCategoryExportScript : LootActionExportScript
	{
		///<inheritdoc/>
		public string Variant { get; set; } = null!;
		///<inheritdoc/>
		protected override TunableTuple GetActionTunable(TunableList listTunable)
		{
			// A new entry is added on each call, so each exported action gets its own list item.
			var actionVariant = listTunable.Add<TunableVariant>();
			actionVariant.Variant = "statistics";
			return actionVariant.SetVariant<TunableTuple>("statistics", Variant);
		}


		///<inheritdoc/>
		protected override void Run(TunableTuple actionTunable)
		{
			actionTunable.Set<TunableEnum>("statistic_category", PropGetter.GetObject(Compo, "Category"));
		}
	}
}
