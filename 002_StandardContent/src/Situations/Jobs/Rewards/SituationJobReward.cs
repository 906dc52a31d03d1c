/*
 * Abstract base for reward components. On export, each one appends one medal-tier entry to a
 * situation job's rewards list. A subclass supplies only MedalId. The shared RewardRefHandler
 * declares and builds the Reward property, and a Loot reference is declared beside it. Both
 * references are exported into the entry's benefit tuple.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Actions.Loot;
using StandardContent.Shared.Utilities;
using Constructor.Utilities;

namespace StandardContent.Situations.Jobs.Rewards
{
	public abstract class SituationJobReward : StandardCompoPlug, IExportableTuningCompo
	{
		public override string GroupLabel { get; } = "Rewards";

		/// <summary>
		/// This value is written as the medal enum of the entry this component appends.
		/// </summary>
		public abstract string MedalId { get; }

		public RewardRefHandler RewardRefHandler { get; } = new RewardRefHandler
		{
			PropId = "Reward",
			PropLabel = "Reward",
			DefaultRefType = RefTypes.New,
			IncludeRewardObject = true,
			IncludeNotification = false,
			IsHouseholdReward = false,
			IncludeInfo = false
		};

		public void OnExport(ExportScriptParams args, object parameter)
		{
			// Add creates a fresh tuple on every export, so each attached reward component
			// contributes its own entry rather than overwriting another's.
			TunableTuple rewards = args.Tun.Get<TunableList>("rewards").Add<TunableTuple>(null);
			rewards.Set<TunableEnum>("medal", this.MedalId);
			TunableTuple samerewards = rewards.Get<TunableTuple>("benefit");
			samerewards.Set<TunableBasic>("loot", PropGetter.GetObject(args.Compo, "Loot"));
			samerewards.Set<TunableBasic>("reward", PropGetter.GetObject(args.Compo, "Reward"));
		}

		/// <summary>
		/// Building is delegated to RewardRefHandler, which owns the Reward property its schema
		/// declares.
		/// </summary>
		protected override void OnBuild(Component compo, object parameter)
		{
			this.RewardRefHandler.OnBuild(compo);
		}
	
		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(RewardRefHandler.OnSetupSchema());

			schema.Add(new RefSchemaItemCreator("Loot", typeof(Loot))
			{
				DefaultType = RefTypes.New,
				ShouldAutoBuild = true
			});
		}

	}

}
