/*
 * Gives a buff a list of Loot references and writes them to its _loot_on_instance tuning list. The
 * outer compo's "Values" list holds Value compos, each referencing one Loot element. Exporting the
 * outer compo exports that list, and each Value then appends its reference's export strings to the
 * shared tunable list. Apart from the tunable name and help text, this compo is built the same way
 * as the addition and removal loot compos.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Utilities;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Actions.Loot;

namespace StandardContent.Buffs.Actions
{
	[AcceptedByElement(typeof(Buff))]
	public class LootOnInstance : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The specified loots will run when a Sim is loaded into the game, such as when loading a save, traveling to another lot, switching to another household, or when an NPC Sim spawns on the lot.");
		public override string GroupLabel { get; } = "Actions";
		public override string Label { get; } = "Loot on Instance";

		/// <summary>
		/// The parameter is unused, and the outer compo writes nothing directly; its script only
		/// exports the compos in "Values".
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(script =>
			{
				PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning);
			});
		}

		protected override void OnSetup(PropSchema schema)
		{
			// The list is auto-built, with Value as the item compo and Loot as the referenced
			// element type.
			schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Loot), new ListPlugBuildOptions
			{
				ShouldAutoBuild = true
			}));
		}

		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			public ExportScript GetExportScript(Component component, object parameter = null)
			{
				return new RelayExportScript(script =>
				{
					// All items share the one _loot_on_instance list returned by Get, so each adds
					// its strings after those already there.
					script.Tuning.Get<TunableList>("_loot_on_instance").
						AddRange<TunableBasic>(RefPlug.GetExportStrings(component.GetObject("Value")));
				});
			}

			protected override void OnSetup(PropSchema schema)
			{
				// An auto-built reference that accepts only Loot elements.
				schema.Add(new RefSchemaItemCreator("Value", typeof(Loot))
				{
					ShouldAutoBuild = true
				});
			}
		}
	}
}
