/*
 * Base export script for reward types: it fetches the "rewards" list, has the subclass append its
 * entry, then has the subclass fill that entry.
 */
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Reward.Types
{
	public abstract class RewardExportScript : ExportScript
	{
		protected override void Run()
		{
			var listTunable = Tuning.Get<TunableList>("rewards");
			var actionTunable = GetActionTunable(listTunable);

			Run(actionTunable);
		}

		protected abstract void Run(TunableTuple actionTunable);

		protected abstract TunableTuple GetActionTunable(TunableList listTunable);
	}
}
