/*
 * Defines an objective that counts collectibles of one collection in the Sim's inventory. The
 * schema holds a collection id string and a required amount. Run selects collected_item_test and
 * puts the amount into an iterations completion type. It then writes the collection id as the
 * collection_type enum under the collection_type test_type variant.
 */
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Attributes;

namespace StandardContent.Aspirations.Objectives.Types
{
	[AcceptedByElementAttribute(typeof(Objective), 0)]
	public class CollectionInventoryObjective : StandardCompoPlug, Constructor.Interfaces.ILegacyExportableTuningCompo
	{
		protected class BaseExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return base.Tuning.SetVariant<TunableTuple>("objective_test", "collected_item_test", null, null);
			}

			protected override void Run(TunableTuple testTunable)
			{
				// Amount feeds iterations_required_to_pass rather than a threshold on the test.
				// The plug's Minimum of 1 keeps it at one or more.
				base.Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations", null, null).Set<TunableBasic>("iterations_required_to_pass", base.Compo.GetObject("Amount", true));
				testTunable.SetVariant<TunableTuple>("test_type", "collection_type", null, null).Set<TunableEnum>("collection_type", base.Compo.GetObject("CollectionId", true));
			}
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim has at least the specified number of collectibles in their inventory.");

		public override string GroupLabel => "■ Objective Types (Only One Allowed)";

		public override string Label => "Collectibles in Inventory Objective";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			// The id string is exported unchanged as an enum value. Its presets come from the
			// Collection directory.
			schema.Add("CollectionId", new StringPlug("Collection ID")
			{
				DefaultValue = "Unidentified <<< Any",
				PresetDirectory = "Collection"
			});
			schema.Add("Amount", new IntegarPlug
			{
				Label = "Amount Required",
				Minimum = 1,
				DefaultValue = 1
			});
		}
	}
}
