/*
 * Registers the gold medal as a reward type that situation jobs accept.
 */
using Constructor.Attributes;

namespace StandardContent.Situations.Jobs.Rewards
{
    [AcceptedByElement(typeof(SituationJob))]
    public class GoldReward : SituationJobReward
    {
        public override string Label => "Gold Reward or Loot";

        public override string MedalId => "GOLD";
    }
}
