/*
 * Reward type that grants one specific object. The user enters the object's instance ID as
 * hexadecimal text, and export writes it as a decimal definition value. That value goes either
 * into a specific_reward entry in the rewards list or, when part of a random reward, into a reward
 * variant in the given list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Globalization;

namespace StandardContent.Actions.Rewards.Types {
    [AcceptedByElement(typeof(Reward))]
    public class ObjectReward : StandardCompoPlug, ILegacyExportableTuningCompo {

        public override bool AllowMultiple { get; } = true;
        public override string GroupLabel { get; } = "■ Types (Multiple Allowed)";
        public override string Label { get; } = "Object Reward";

        public ExportScript GetExportScript(Component component, object parameter = null) {
            // parameter must be a boxed bool; the cast throws if it is null or of another type.
            return new NewExportScript() { IsRandomPart = (bool) parameter };
        }

        protected override void OnSetup(PropSchema schema) {
            schema.Add("Instance", new StringPlug("Instance ID (Hex)")
            { HelpInfo = HelpInfo.CreateSimple("The instance ID of the object the Sim should receive. This can be retrieved using a program like Sims 4 Studio.") });
        }

        protected class NewExportScript : RewardExportScript {

            protected override TunableTuple GetActionTunable(TunableList listTunable) {
                TuningPart tuningPart = listTunable.Add<TunableVariant>("specific_reward");
                return tuningPart.SetVariant<TunableTuple>("specific_reward", "object_definition");
            }

            protected override TunableTuple GetRandomActionTunable(TunableList listTunable) {
                TuningPart tuningPart = listTunable.Add<TunableTuple>();
                return tuningPart.SetVariant<TunableTuple>("reward", "object_definition");
            }

            protected override void Run(TunableTuple actionTunable) {
                // For example, Instance 1A parses to 26 and is written as 26. Text that is not
                // plain hex digits, including a 0x prefix, makes Parse throw.
                ulong id = ulong.Parse(Compo.GetValueAsString("Instance", true), NumberStyles.HexNumber);
                actionTunable.Set<TunableBasic>("definition", id.ToString());
            }
        }
    }
}
