/*
 * Stands for an empty outcome, which matters in random reward lists. It has no properties. Its
 * export script adds no entry to a specific list, adds a bare tuple to a random one, and Run
 * writes nothing.
 */
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Actions.Rewards.Types
{
    public class NoReward : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple { get; } = true;
        public override string GroupLabel { get; } = "■ Types (Multiple Allowed)";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this is added to a random rewards list, the Sim will have a chance of receiving no reward.");
        public override string Label { get; } = "No Reward";

        protected override void OnSetup(PropSchema schema) { }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // As with MoneyReward, parameter must be a boxed bool for the cast to succeed.
            return new NewExportScript() { IsRandomPart = (bool)parameter };
        }

        protected class NewExportScript : RewardExportScript
        {
            protected override TunableTuple GetActionTunable(TunableList listTunable)
            {
                // Nothing is added to a specific list; null is returned instead of a tuple.
                return null;
            }

            protected override TunableTuple GetRandomActionTunable(TunableList listTunable)
            {
                // The bare tuple carries no reward, which gives the chance of receiving nothing
                // that the help text describes.
                return listTunable.Add<TunableTuple>();
            }

            protected override void Run(TunableTuple actionTunable) { }
        }
    }
}
