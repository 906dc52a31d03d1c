/*
 * Adds an amount of money as one reward type, and several can be attached to one reward. The
 * export script, derived from RewardExportScript, gives two list entry shapes, one for a specific
 * reward list and one for a random list. Run then writes the literal money value into whichever
 * tuple is handed to it.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Actions.Rewards.General;

namespace StandardContent.Actions.Rewards.Types
{
    [AcceptedByElement(typeof(Reward))]
    public class MoneyReward : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple { get; } = true;
        public override string GroupLabel { get; } = "■ Types (Multiple Allowed)";
        public override string Label { get; } = "Money Reward";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // Callers must pass a boxed bool as parameter, because it is cast directly into
            // IsRandomPart and the default null cannot be unboxed.
            return new NewExportScript() { IsRandomPart = (bool)parameter };
        }

        protected override void OnSetup(PropSchema schema)
        {
            // With minimum 0 and step 5 the editor offers 0, 5, 10 and so on, and the stored
            // number is exported unchanged.
            schema.Add("Value", new IntegarPlug()
            {
                Label = "Value",
                Minimum = 0,
                Increment = 5,
                DefaultValue = 0
            });
        }

        protected class NewExportScript : RewardExportScript
        {
            protected override TunableTuple GetActionTunable(TunableList listTunable)
            {
                // A specific list gets a variant entry switched to its money tuple.
                return listTunable.Add<TunableVariant>("specific_reward").SetVariant<TunableTuple>("specific_reward", "money");
            }

            protected override TunableTuple GetRandomActionTunable(TunableList listTunable)
            {
                // A random list gets a tuple entry whose reward variant is switched to money.
                return listTunable.Add<TunableTuple>().SetVariant<TunableTuple>("reward", "money");
            }

            protected override void Run(TunableTuple actionTunable)
            {
                // Both list shapes lead to the same money tuple, and the amount is written into it
                // as a literal value.
                actionTunable.SetVariant<TunableTuple>("money", "literal").Set<TunableBasic>("value", PropGetter.GetObject(Compo, "Value"));
            }
        }
    }
}
