using Constructor.Projects;
using Constructor.Tuning;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.Loot.Statistics;

namespace StandardContent.Loot.Statistics
{
	/// <summary>
	/// Export shared by the statistic actions. Each wraps its action in a "statistics" variant
	/// entry whose inner variant is chosen by Variant, then writes the statistic reference as
	/// "stat".
	/// </summary>
	public class SetStatisticExportScript : LootActionExportScript
	{
		/// <summary>
		/// Set by each action when it creates the script, e.g. "statistic_set_max".
		/// </summary>
		public string Variant { get; set; }

		protected override TunableTuple GetActionTunable(TunableList listTunable)
		{
			// Adds a new variant entry to the loot list and selects "statistics". The inner tuple
			// returned receives all further action fields.
			TunableVariant variantTunable = listTunable.Add<TunableVariant>();
			variantTunable.Variant = "statistics";
			return variantTunable.SetVariant<TunableTuple>("statistics", Variant, null);
		}

		protected override void Run(TunableTuple actionTunable)
		{
			actionTunable.Set<TunableBasic>("stat", Compo.GetObjectProp("Statistic"));
		}
	}
}
