/*
 * Defines list entries for interactions, interaction tags and loot, each holding a single Value
 * property. Factory methods build the list plugs for the interaction and interaction tag entries.
 */
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using System.Collections.Generic;

namespace StandardContent.Shared.ListValues
{
	public class InteractionValue : ListValueComponentPlug
	{
		public static PropPlugBase CreatePlug(bool requireTestSafe = false)
		{
			var options = new ListPlugBuildOptions()
			{
				ShouldAutoBuild = true,
				BatchAddPresetDirectories = new List<string>() { "Interaction" },
				Label = "Interactions"
			};
			// With requireTestSafe set, batch-adding from the Interaction presets skips any preset
			// tagged TestUnsafe. Otherwise no tag is excluded.
			if (requireTestSafe)
				options.BatchAddExcludedTags = new List<string>() { "TestUnsafe" };
			return ListPlug.Create(typeof(InteractionValue), options);
		}
		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(new RefSchemaItemCreator("Value")
			{
				DefaultType = RefTypes.Input,
				PresetDirs = { "Interaction" },
				ShouldAutoBuild = true,
				OptionKeyToPlugDictionary = ElementPlugGroups.InteractionDictionary
			});
		}
	}

	public class InteractionTagValue : ListValueComponentPlug
	{
		public static PropPlugBase CreatePlug()
			=> ListPlug.Create(typeof(InteractionTagValue), new ListPlugBuildOptions()
			{
				BatchAddPresetDirectories = new List<string>() { "InteractionTag" },
				Label = "Interaction Tags"
			});

		/// <summary>
		/// Each entry is labelled with its tag string; for example, a new entry shows
		/// Interaction_Chat.
		/// </summary>
		protected override string GenerateLabel(Component component)
			=> PropGetter.GetObject(component, "Value").Value.ToString();

		protected override void OnSetup(PropSchema schema)
			=> schema.Add("Value", new StringPlug("Tag", "InteractionTag") { DefaultValue = "Interaction_Chat" });
	}
	public class LootValue : ListValueComponentPlug
	{
		/// <summary>
		/// Loot entries reference a Loot element and build it automatically.
		/// </summary>
		protected override void OnSetup(PropSchema schema)
			=> schema.Add(new RefSchemaItemCreator("Value", typeof(Loot))
			{ ShouldAutoBuild = true });
	}
}
