/*
 * Lets a situation goal set list weighted goals: each row references a SituationGoal and carries
 * an integer weight of at least 1. One static SituationGoalRefHandler supplies each row's
 * reference schema, label and build step, so setup, display and build all treat the reference the
 * same way. On export each row becomes tuples in the "goals" tuning list, with the weight written
 * only when it differs from 1.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;
using StandardContent.Situations.Goals;

namespace StandardContent.Situations.GoalSet.General {

	[AcceptedByElement(typeof(SituationGoalSet))]
	public class GoalSetGoals : StandardCompoPlug, IExportableTuningCompo {

		#region Overrides

		protected override void OnSetup(PropSchema schema) {

			// Values
			schema.Add("Values", ListPlug.Create(
				plugType: typeof(Value),
				batchAddableElementPlugTypes: typeof(SituationGoal),
				options: new() {
					ShouldAutoBuild = true
				}
			));
		}

		public override string Label { get; } = "Goals";

		#endregion

		public class Value : ListValueComponentPlug {

			#region Overrides

			protected override string GenerateLabel(Component component) {
				// The row label comes from the shared handler, so it describes the referenced goal
				// and not the weight.
				return RefHandler.GenerateLabel(component);
			}

			protected override void OnSetup(PropSchema schema) {

				// Situation Goal
				schema.Add(RefHandler.OnSetupSchema());

				// Weight
				schema.Add("Weight", new IntegarPlug {
					Label = "Weight",
					Minimum = 1,
					DefaultValue = 1
				});
			}

			#endregion
		}


		public void OnExport(ExportScriptParams args, object parameter) {
			var valueCompos = CompoFinderUtil.GetComposInCollection(
				parent: args.Compo,
				collectionPropId: "Values"
			);

			foreach (var valueCompo in valueCompos) {
				var resourceKeys = RefPlug.GetExportStrings(
					prop: PropGetter.GetObject(
						parent: valueCompo,
						id: "Value",
						mustExist: true
					)
				);
				foreach (var key in resourceKeys) {
					// A new tuple is appended to "goals" for every goal the row refers to, in list
					// order; a row whose reference gives no export string adds nothing.
					var tupleTun = args.Tun.Get<TunableList>("goals")
						.Add<TunableTuple>(null);

					// Goal
					tupleTun.Set<TunableBasic>("goal", key);

					// Weight
					var weight = PropGetter.GetValueAsInt32(
						node: valueCompo,
						id: "Weight"
					);
					// The default weight is left out of the tuple: a weight of 3 writes "weight" =
					// "3", while a weight of 1 writes nothing.
					if (weight != 1) {
						tupleTun.Set<TunableBasic>("weight", weight.ToString());
					}
				}
			}

		}

		public static SituationGoalRefHandler RefHandler { get; } = new();

		#region Overrides

		/// <summary>
		/// Walks the same "Values" rows as OnExport in list order, handing each one to the shared
		/// handler's build step.
		/// </summary>
		protected override void OnBuild(Component compo, object parameter) {
			var valueCompos = CompoFinderUtil.GetComposInCollection(
				parent: compo,
				collectionPropId: "Values"
			);

			foreach (var valueCompo in valueCompos) {
				RefHandler.OnBuild(valueCompo);
			}
		}

		#endregion
	}
}
