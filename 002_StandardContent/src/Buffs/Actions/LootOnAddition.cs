/*
 * Gives a buff a list of Loot references and writes them to the buff's _loot_on_addition tuning
 * list on export. The outer compo owns a "Values" list whose items are Value compos, each holding
 * one reference to a Loot element. Exporting the outer compo exports that collection, and each
 * item's own export appends its reference strings to the shared tunable list.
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
	public class LootOnAddition : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The specified loots will run when the buff is added through gameplay.");
		public override string GroupLabel { get; } = "Actions";
		public override string Label { get; } = "Loot on Addition";

		/// <summary>
		/// The parameter is ignored, and the outer compo writes no tunable itself; running the
		/// script only exports the compos in "Values" into the buff's tuning.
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
			// The list is auto-built, and Loot is passed alongside the item type Value, matching
			// the element type each item references.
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
					// Get returns the same _loot_on_addition list for every item, so items append
					// to it rather than replace it, and AddRange adds every export string the
					// reference yields.
					script.Tuning.Get<TunableList>("_loot_on_addition").
						AddRange<TunableBasic>(RefPlug.GetExportStrings(component.GetObject("Value")));
				});
			}

			protected override void OnSetup(PropSchema schema)
			{
				// Each item holds a single auto-built "Value" reference, restricted to Loot
				// elements.
				schema.Add(new RefSchemaItemCreator("Value", typeof(Loot))
				{
					ShouldAutoBuild = true
				});
			}
		}
	}
}
