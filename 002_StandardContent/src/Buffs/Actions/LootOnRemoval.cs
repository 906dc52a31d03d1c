/*
 * Gives a buff a list of Loot references exported to the _loot_on_removal tuning list. The outer
 * "Values" list holds Value compos, each with one Loot reference. Exporting the outer compo
 * exports the list, and every Value appends its reference strings to the shared tunable list
 * rather than creating its own.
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
	public class LootOnRemoval : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The specified loots will run when the buff is removed.");
		public override string GroupLabel { get; } = "Actions";
		public override string Label { get; } = "Loot on Removal";

		/// <summary>
		/// The parameter goes unused; exporting this compo only triggers export of the items in
		/// "Values".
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
			// The list is auto-built, with Value as the item type and Loot as the type its items
			// reference.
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
					// Every item appends to the same _loot_on_removal list, adding all export
					// strings its reference produces.
					script.Tuning.Get<TunableList>("_loot_on_removal").
						AddRange<TunableBasic>(RefPlug.GetExportStrings(component.GetObject("Value")));
				});
			}

			protected override void OnSetup(PropSchema schema)
			{
				// Each item has one auto-built reference, limited to Loot elements.
				schema.Add(new RefSchemaItemCreator("Value", typeof(Loot))
				{
					ShouldAutoBuild = true
				});
			}
		}
	}
}
