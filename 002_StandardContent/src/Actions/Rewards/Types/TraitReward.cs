/*
 * Reward type that grants a trait chosen by reference. The reference property is tied to the Trait
 * type and builds automatically. Export adds either a specific_reward entry or, inside a random
 * reward, a reward variant, both set to trait. It then writes the chosen reference into the trait
 * field.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Actions.Rewards.Types {
    [AcceptedByElement(typeof(Reward))]
    public class TraitReward : StandardCompoPlug, ILegacyExportableTuningCompo {

        public override bool AllowMultiple { get; } = true;
        public override string GroupLabel { get; } = "■ Types (Multiple Allowed)";
        public override string Label { get; } = "Trait Reward";

        protected override void OnSetup(PropSchema schema) {
            schema.Add(new RefSchemaItemCreator("Value", typeof(Traits.Trait)) { ShouldAutoBuild = true });
        }

        #region Export

        public ExportScript GetExportScript(Component component, object parameter = null) {
            // parameter must be a boxed bool; a null or non-bool value makes the cast throw.
            return new NewExportScript() { IsRandomPart = (bool) parameter };
        }

        protected class NewExportScript : RewardExportScript {

            /// <summary>
            /// Direct layout: a new specific_reward variant in the rewards list, set to trait.
            /// </summary>
            protected override TunableTuple GetActionTunable(TunableList listTunable) {
                TuningPart tuningPart = listTunable.Add<TunableVariant>("specific_reward");
                return tuningPart.SetVariant<TunableTuple>("specific_reward", "trait");
            }

            /// <summary>
            /// Random layout: a plain tuple in the list whose reward variant is trait.
            /// </summary>
            protected override TunableTuple GetRandomActionTunable(TunableList listTunable) {
                TuningPart tuningPart = listTunable.Add<TunableTuple>();
                return tuningPart.SetVariant<TunableTuple>("reward", "trait");
            }

            protected override void Run(TunableTuple actionTunable) {
                actionTunable.Set<TunableBasic>("trait", Compo.GetObject("Value"));
            }

        }
        #endregion
    }
}
