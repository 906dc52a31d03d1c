/*
 * Export base for the single-statistic loot actions. GetActionTunable appends a "statistics"
 * variant to the list and returns the tuple for Variant. Run writes the "Statistic" property into
 * it as "stat", and subclasses call base.Run and then add their own entries.
 */
using Constructor.Elements;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Interfaces;
using StandardContent.Commodities;
using StandardContent.Shared;

namespace StandardContent.Actions.Loot.Statistics
{
	///<inheritdoc/>
	public class SetStatisticExportScript : LootActionExportScript
	{
		///<inheritdoc/>
		public string Variant { get; set; } = null!;


		///<inheritdoc/>
		protected override TunableTuple GetActionTunable(TunableList listTunable)
		{
			var actionVariant = listTunable.Add<TunableVariant>();
			actionVariant.Variant = "statistics";
			return actionVariant.SetVariant<TunableTuple>("statistics", Variant);
		}

		///<inheritdoc/>
		protected override void Run(TunableTuple actionTunable)
		{
			actionTunable.Set<TunableBasic>("stat", PropGetter.GetObject(Compo, "Statistic"));
		}
	}
}
