/*
 * Bronze tier of the situation job reward, accepted by situation jobs and identified by medal id
 * BRONZE.
 */
using Constructor.Attributes;

namespace StandardContent.SituationJobs.Rewards
{
    [AcceptedByElement(typeof(SituationJob), 0)]
    public class BronzeReward : SituationJobReward
    {
        public override string Label { get; } = "Bronze Reward or Loot";
        public override string MedalId { get; } = "BRONZE";
    }
}
