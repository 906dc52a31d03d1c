/*
 * Attaches a reward that is given when an objective set is completed. A RewardRefHandler owns the
 * reference property: it supplies the schema item and runs during build. The export script writes
 * the chosen reference to the reward tuning entry.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Actions.Rewards;
using StandardContent.Shared.Utilities;

namespace StandardContent.Aspirations.ObjectiveSets.General
{
    [AcceptedByElement(typeof(ObjectiveSet))]
    public class ObjectiveSetReward : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Reward on Completion";

        /// <summary>
        /// IncludeRewardTrait is turned on for this handler, and the same instance serves both
        /// setup and build, so that setting applies to both.
        /// </summary>
        public RewardRefHandler RefHandler { get; } = new RewardRefHandler() { IncludeRewardTrait = true };

        public override BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript((BuildScript script) => { RefHandler.OnBuild(script); });
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript((ExportScript script) =>
            {
                // The reward reference is read from the property with id Value.
                script.Tuning.Set<TunableBasic>(
                    tunableName: "reward",
                    value: PropGetter.GetObject(script.Compo, "Value")
                    );
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(RefHandler.OnSetupSchema());
        }
    }
}
