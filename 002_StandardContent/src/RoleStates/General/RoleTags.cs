/*
 * A role state component that lists situation job tags. The "Values" list accepts only Value
 * entries, with presets drawn from "SituationJobTag". Exporting the parent runs each entry's
 * export, and each entry appends its tag as an enum item to the role state's "tags" list. Entries
 * build by generating an element for "Value". Each entry is labeled in the list by its tag text.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.RoleStates.General
{
	[AcceptedByElement(typeof(RoleState))]
	public class RoleTags : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Role Tags";


		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			// Plugs holds only Value, so the list can contain tag entries and nothing else.
			schema.Add(new ListItemCreator("Values")
			{
				PresetDirectories = { "SituationJobTag" },
				Plugs = new[] { CompoPlugReg.Get<Value>() },
				Label = "Values"
			});
		}

		public class NewExportScript : ExportScript
		{
			protected override void Run()
			{
				// The parent writes nothing itself; each entry's export adds its own tag.
				this.ExportCollectionCompos("Values");
			}
		}

		public class Value : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
		{
			public BuildScript GetBuildScript(Component component, object parameter)
			{
				return new RelayBuildScript(script =>
				{
					component.GenerateElement("Value");
				});
			}

			public ExportScript GetExportScript(Component component, object parameter)
			{
				return new RelayExportScript(script =>
				{
					// The string is written as typed; the code does not check that the tag exists.
					script.Tuning.Get<TunableList>("tags").Add<TunableEnum>(component.GetStringValue("Value", true));
				});
			}

			protected override string GenerateLabel(Component component)
			{
				// The list label is the tag text, so a new entry shows as "Role_Guest".
				return PropertyGetter.GetObjectProp(component, "Value", true).Value.ToString();
			}

			protected override void SetupSchema(PropSchema schema)
			{
				// New entries start as Role_Guest, and presets come from the same SituationJobTag
				// directory as the list.
				schema.Add("Value", new StringPlug()
				{
					Label = "Tag",
					PresetDirectory = "SituationJobTag",
					DefaultValue = "Role_Guest",
					Notice =
						"Note: The game does not allow custom tags. " +
						"The tag must already exist in the game to work."
				});
			}
		}
	}
}
