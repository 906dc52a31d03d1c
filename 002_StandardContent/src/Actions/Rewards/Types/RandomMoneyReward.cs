/*
 * Reward type that grants a random amount of money between two bounds. Both bounds default to 0,
 * move in steps of 5 and have a floor of 0. Export places a money tuple either as a
 * specific_reward entry or, inside a random reward, as a reward variant. It then sets that tuple
 * to the random_in_range variant holding both bounds.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Actions.Rewards.Types {
    [AcceptedByElement(typeof(Reward))]
    public class RandomMoneyReward : StandardCompoPlug, ILegacyExportableTuningCompo {
        public override bool AllowMultiple { get; } = true;
        public override string GroupLabel { get; } = "■ Types (Multiple Allowed)";
        public override string Label { get; } = "Random Amount of Money in Range";

        public ExportScript GetExportScript(Component component, object parameter = null) {
            // parameter must be a boxed bool, as the cast throws on null or another type.
            return new NewExportScript() { IsRandomPart = (bool) parameter };
        }

        protected override void OnSetup(PropSchema schema) {
            schema.Add("LowerBound", new IntegarPlug() { Label = "Lower Bound", Minimum = 0, Increment = 5, DefaultValue = 0 });
            schema.Add("UpperBound", new IntegarPlug() { Label = "Upper Bound", Minimum = 0, Increment = 5, DefaultValue = 0 });
        }

        protected class NewExportScript : RewardExportScript {
            protected override TunableTuple GetActionTunable(TunableList listTunable) {
                TuningPart tuningPart = listTunable.Add<TunableVariant>("specific_reward");
                return tuningPart.SetVariant<TunableTuple>("specific_reward", "money");
            }

            protected override TunableTuple GetRandomActionTunable(TunableList listTunable) {
                TuningPart tuningPart = listTunable.Add<TunableTuple>();

                return tuningPart.SetVariant<TunableTuple>("reward", "money");
            }

            protected override void Run(TunableTuple actionTunable) {
                // For example, LowerBound 10 and UpperBound 50 produce money set to
                // random_in_range with lower_bound 10 and upper_bound 50. The bounds are passed
                // through without being compared.
                TunableTuple moneyTunable = actionTunable.SetVariant<TunableTuple>("money", "random_in_range");
                moneyTunable.Set<TunableBasic>("lower_bound", Compo.GetObject("LowerBound"));
                moneyTunable.Set<TunableBasic>("upper_bound", Compo.GetObject("UpperBound"));
            }
        }
    }
}
