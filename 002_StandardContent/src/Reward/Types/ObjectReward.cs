/*
 * Grants a specific object, identified by its definition instance ID, as a reward. Several object
 * rewards can sit on one reward. The user types the ID in hex. Export goes through
 * RewardExportScript, which appends an "object_definition" variant to the rewards list, then
 * writes the ID into it as a decimal number.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using System.Globalization;

namespace StandardContent.Reward.Types
{
	[AcceptedByElement(typeof(Reward))]
	public class ObjectReward : StandardCompoPlug, IExportableTuningCompo
	{
		public override bool AllowMultiple { get; } = true;
		public override string GroupLabel { get; } = "■ Types (Multiple Allowed)";
		public override string Label { get; } = "Object Reward";


		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add("Instance", new StringPlug()
			{
				Label = "Instance ID (Hex)",
				HelpInfo = HelpInfo.CreateSimple("The instance ID of the object the Sim should receive. This can be retrieved using a program like Sims 4 Studio.")
			});
		}

		protected class NewExportScript : RewardExportScript
		{
			protected override TunableTuple GetActionTunable(TunableList listTunable)
			{
				// Every export call adds a new list entry, so each ObjectReward component
				// contributes its own reward.
				return listTunable.Add<TunableVariant>("specific_reward").SetVariant<TunableTuple>("specific_reward", "object_definition");
			}

			protected override void Run(TunableTuple actionTunable)
			{
				// Hex text becomes decimal: "1A2B" parses to 6699 and is written as "6699".
				// NumberStyles.HexNumber rejects a "0x" prefix, and text that isn't hex throws
				// FormatException.
				var value = ulong.Parse(Compo.GetStringValue("Instance", true), NumberStyles.HexNumber);
				actionTunable.Set<TunableBasic>("definition", value.ToString());
			}
		}
	}
}
