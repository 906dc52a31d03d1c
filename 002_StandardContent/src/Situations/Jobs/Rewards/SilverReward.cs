/*
 * Registers the silver medal as a reward type that situation jobs accept.
 */
using Constructor.Attributes;

namespace StandardContent.Situations.Jobs.Rewards
{
    [AcceptedByElement(typeof(SituationJob))]
    public class SilverReward : SituationJobReward
    {
        public override string Label => "Silver Reward or Loot";

        public override string MedalId => "SILVER";
    }
}
