/*
 * Grants a trait as a reward, with several allowed per reward. Building asks the component to
 * generate an element for its "Value" reference to a Trait. Export, through RewardExportScript,
 * appends a "trait" variant to the rewards list. It then writes the referenced trait's property
 * value into the variant's trait field.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Traits;

namespace StandardContent.Reward.Types
{
	[AcceptedByElement(typeof(Reward))]
	public class TraitReward : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
	{
		public override bool AllowMultiple { get; } = true;
		public override string GroupLabel { get; } = "■ Types (Multiple Allowed)";
		public override string Label { get; } = "Trait Reward";


		public BuildScript GetBuildScript(Component component, object parameter = null)
		{
			return new RelayBuildScript(script =>
			{
				// The generated element fills the "Value" reference declared in SetupSchema, so
				// the names must match.
				component.GenerateElement("Value");
			});
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(new RefSchemaItemCreator("Value", typeof(Trait)));
		}

		protected class NewExportScript : RewardExportScript
		{
			protected override TunableTuple GetActionTunable(TunableList listTunable)
			{
				return listTunable.Add<TunableVariant>("specific_reward").SetVariant<TunableTuple>("specific_reward", "trait");
			}

			protected override void Run(TunableTuple actionTunable)
			{
				// The reference value is written unchanged into the trait field of the entry that
				// GetActionTunable just added.
				actionTunable.Set<TunableBasic>("trait", Compo.GetObjectProp("Value", true));
			}
		}
	}
}
