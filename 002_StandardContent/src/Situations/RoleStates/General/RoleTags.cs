/*
 * Lists role tags on a role state and exports them to the "tags" tuning list. Each tag is a string
 * from the "SituationJobTag" preset directory and defaults to "Role_Guest". Unlike the goal set's
 * tag list, the values are written as TunableEnum entries, so each string has to name a tag the
 * game already defines.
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
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.RoleStates.General {
	[AcceptedByElement(typeof(RoleState))]
	public class RoleTags : StandardCompoPlug, IExportableTuningCompo {

		#region Overrides

		protected override void OnSetup(PropSchema schema) {

			// Values
			schema.Add("Values", ListPlug.Create(
				plugType: typeof(Value),
				options: new() {
					BatchAddPresetDirectories = new() {
						"SituationJobTag"
					},
					Label = "Values",
					ShouldAutoBuild = true
				}
			));
		}

		public override string Label { get; } = "Role Tags";

		#endregion

		public void OnExport(ExportScriptParams args, object parameter) {
			// Each row's string goes under "tags" as a TunableEnum entry; mustExist: true relies
			// on OnSetup having added "Values".
			args.Tun.ListStringValues<TunableEnum>(
				listName: "tags",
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
				// The label is the tag text itself, so rows show up in the list under their tag
				// names.
				return $"{PropGetter.GetObject(component, "Value", true).Value}";
			}

			protected override void OnSetup(PropSchema schema) {

				// Tag
				schema.Add("Value", new StringPlug(
					presetDirectory: "SituationJobTag",
					label: "Tag"
				)
				{
					DefaultValue = "Role_Guest",
					Notice = "Note: The game does not allow custom tags. The tag must already exist in the game to work."
				});
			}

			#endregion
		}
	}
}
