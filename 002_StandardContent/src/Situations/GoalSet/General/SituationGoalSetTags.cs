/*
 * Keeps a list of role tag strings on a situation goal set and exports them into its "role_tags"
 * tuning list. Each row is a single string picked from the "SituationJobTag" preset directory and
 * defaults to "Role_Guest". Batch adding draws from that same directory.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;

namespace StandardContent.Situations.GoalSet.General {
	[AcceptedByElement(typeof(SituationGoalSet))]
	public class SituationGoalSetTags : StandardCompoPlug, IExportableTuningCompo {

		#region Overrides

		protected override void OnSetup(PropSchema schema) {

			// Values
			schema.Add("Values", ListPlug.Create(
				plugType: typeof(Value),
				options: new() {
					BatchAddPresetDirectories = new() {
						"SituationJobTag"
					},
					Label = "Values"
				}
			));
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goals in this set will only be given to Sims with the specified role tags.");

		public override string Label { get; } = "Role Tags";

		#endregion

		public void OnExport(ExportScriptParams args, object parameter) {
			// All rows are passed as one collection; mustExist: true depends on OnSetup having
			// added "Values".
			args.Tun.ListReferenceExportStrings(
				listName: "role_tags",
				collection: PropGetter.GetCollection(
					parent: args.Compo,
					id: "Values",
					mustExist: true
				)
			);
		}


		public class Value : ListValueComponentPlug {

			#region Overrides

			protected override string GenerateLabel(Component component) {
				// The label is the raw tag text. A null tag value gives an empty label, because
				// interpolation turns null into an empty string.
				return $"{PropGetter.GetObject(component, "Value", true).Value}";
			}

			protected override void OnSetup(PropSchema schema) {

				// Value
				schema.Add("Value", new StringPlug(
					presetDirectory: "SituationJobTag",
					label: "Tag"
				)
				{
					DefaultValue = "Role_Guest"
				});
			}

			#endregion
		}
	}
}
