/*
 * Keeps a list of rows on a situation goal set, each row referencing another SituationGoalSet, and
 * on export writes those references into the set's "chained_goal_sets" tuning list. OnSetup
 * registers the "Values" list that OnExport reads back by the same id, so the two ids must match.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;

namespace StandardContent.Situations.GoalSet.General {

	[AcceptedByElement(typeof(SituationGoalSet))]
	public class ChainedGoalSets : StandardCompoPlug, IExportableTuningCompo {

		#region Overrides

		protected override void OnSetup(PropSchema schema) {

			// Values
			schema.Add("Values", ListPlug.Create(
				plugType: typeof(Value),
				batchAddableElementPlugTypes: typeof(SituationGoalSet),
				options: new() {
					ShouldAutoBuild = true
				}
			));
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple($"Once the Sim has completed a goal from this set, another one from a chained set will appear in its place.");

		public override string Label { get; } = "Chained Goal Sets";

		#endregion

		public class Value : ListValueComponentPlug {
			/// <summary>
			/// Each row holds one reference under the id "Value", and the single plug option limits
			/// its target to SituationGoalSet elements.
			/// </summary>
			protected override void OnSetup(PropSchema schema) {

				// Situation goal set
				schema.Add(new RefSchemaItemCreator(
					propertyId: "Value",
					singlePlugOption: typeof(SituationGoalSet)
				) {
					ShouldAutoBuild = true
				});
			}
		}

		public void OnExport(ExportScriptParams args, object parameter) {
			// The row references are written as strings into "chained_goal_sets"; mustExist: true
			// relies on OnSetup having registered "Values".
			args.Tun.ListReferenceExportStrings(
				listName: "chained_goal_sets",
				collection: PropGetter.GetCollection(
					parent: args.Compo,
					id: "Values",
					mustExist: true
				)
			);
		}
	}
}
