/*
 * Reward type that holds a list of nested rewards: money, object, random money, trait and
 * no-reward components, each built automatically as it is added. Export adds a random_reward
 * variant list to the rewards list and exports the nested components into it, passing true as the
 * final argument.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Actions.Rewards.Types {
    [AcceptedByElement(typeof(Reward))]
    public class RandomReward : StandardCompoPlug, ILegacyExportableTuningCompo {

        public override bool AllowMultiple { get; } = true;
        public override string GroupLabel { get; } = "■ Types (Multiple Allowed)";
        public override string Label { get; } = "Random Reward";

        protected override void OnSetup(PropSchema schema) {
            schema.Add("Values", ListPlug.Create(new CompoPlugBase[] {
                CompoPlugReg.Get<MoneyReward>(), CompoPlugReg.Get<ObjectReward>(), CompoPlugReg.Get<RandomMoneyReward>(), CompoPlugReg.Get<TraitReward>(), CompoPlugReg.Get<NoReward>() },
                ListPlugBuildOptions.AutoBuild));
        }

        #region Export

        public ExportScript GetExportScript(Component component, object parameter = null) {
            // Unlike the other reward types, this script derives from ExportScript directly, and
            // parameter is not used.
            return new NewExportScript();
        }

        protected class NewExportScript : ExportScript {
            protected override void Run() {
                ExportManager.ExportComponents(Compo.GetCollection("Values"), Tuning.Get<TunableList>("rewards").AddVariant<TunableList>("random_reward"), null, true);
            }
        }
        #endregion
    }
}
