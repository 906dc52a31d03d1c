/*
 * Silver tier of the situation job reward, accepted by situation jobs and identified by medal id
 * SILVER.
 */
using Constructor.Attributes;

namespace StandardContent.SituationJobs.Rewards
{
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class SilverReward : SituationJobReward
    {
        public override string Label { get; } = "Silver Reward or Loot";
        public override string MedalId { get; } = "SILVER";
    }
}
