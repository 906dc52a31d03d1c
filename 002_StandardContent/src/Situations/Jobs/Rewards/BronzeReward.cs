/*
 * Registers the bronze medal as a reward type that situation jobs accept.
 */
using Constructor.Attributes;

namespace StandardContent.Situations.Jobs.Rewards
{
    [AcceptedByElement(typeof(SituationJob))]
    public class BronzeReward : SituationJobReward
    {
        public override string Label => "Bronze Reward or Loot";

        public override string MedalId => "BRONZE";
    }
}
