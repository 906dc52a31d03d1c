/*
 * Gold tier of the situation job reward, accepted by situation jobs and identified by medal id
 * GOLD.
 */
using Constructor.Attributes;

namespace StandardContent.SituationJobs.Rewards
{
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class GoldReward : SituationJobReward
    {
        public override string Label { get; } = "Gold Reward or Loot";
        public override string MedalId { get; } = "GOLD";
    }
}
