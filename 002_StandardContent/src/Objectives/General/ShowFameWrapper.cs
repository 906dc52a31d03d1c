/*
 * Makes a social interaction show a wrapper next to its name, gated by optional test condition
 * sets. The build step creates components for each TestConditionSets entry. The export step
 * enables display_name_wrappers, writes those sets into its test list, adds gameplay option tests
 * and appends one wrapper entry with a fixed value. The tests and the wrapper both sit in the
 * enabled tuple that is fetched first.
 */
using System.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.SocialInteractions;
using StandardContent.TestConditions;

namespace StandardContent.Objectives.General
{
	[AcceptedByElement(typeof(SocialInteraction))]
	public class ShowFameWrapper : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo
	{
		public override string Label { get; } = "Show Fame Wrapper";

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The game will show the \"Fame\" icon and text next to the interaction name.");

		public override string Notice { get; } = "This only causes the wrapper to appear. You need to use loot action for the interaction to ACTUALLY add the fame.";

		public BuildScript GetBuildScript(Component component, object parameter)
		{
			return new RelayBuildScript(delegate(BuildScript script)
			{
				PropertyMethods.BuildCollectionCompos(script, "TestConditionSets");
			});
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>("TestConditionSets", "The fame wrapper will only show if the test conditions pass."));
		}

		protected class BaseExportScript : ExportScript
		{
			protected override void Run()
			{
				// Keeping the enabled tuple puts the test list and the wrappers list in the same
				// enabled branch.
				TunableTuple enabledTuple = Tuning.Set<TunableVariant>("display_name_wrappers", "enabled").Get<TunableTuple>("enabled");
				TunableList list = enabledTuple.Get<TunableList>("test");
				PropertyMethods.ExportCollectionCompos(this, "TestConditionSets", new TestConExportParams(list));
				// Runs after the sets are exported, because it depends on how many entries the
				// list then holds.
				AddGameplayOptionsTest(list);
				enabledTuple.Get<TunableList>("wrappers").Add<TunableTuple>().Set<TunableBasic>("wrapper", "0xD20B3C9B");
			}

			/// <summary>
			/// With N entries already in the list it appends N sim_info_gameplay_options variants,
			/// so two sets give four entries. With an empty list it adds one nested list holding a
			/// single such variant.
			/// </summary>
			private void AddGameplayOptionsTest(TunableList listTunable)
			{
				if (listTunable.ChildTunables.Any())
				{
					// The loop walks a copy of ChildTunables, so adding to the list does not disturb it.
					foreach (Tunable childTunable in listTunable.ChildTunables.ToList())
					{
						listTunable.Add<TunableVariant>("sim_info_gameplay_options");
					}
				}
				else
				{
					listTunable.Add<TunableList>().Add<TunableVariant>("sim_info_gameplay_options");
				}
			}
		}
	}
}
