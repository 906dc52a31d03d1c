/*
 * Attaches a list of loot references to a lot trait. On export the component passes its Values
 * list and the tuning to ExportCollectionCompos. Each Value item then appends its referenced
 * loot's export strings to the tuning's enter_lot_loot list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.LotTraits.Actions
	{
	[AcceptedByElement(typeof(LotTrait))]
	
	public class LootOnLotEnter : StandardCompoPlug, ILegacyExportableTuningCompo
		{
		public ExportScript GetExportScript(Component component, object parameter = null)
			{
			return new RelayExportScript(script =>
				{
					Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning);
					}
				);
			}

		protected override void OnSetup(PropSchema schema)
			{
			// Values holds Value items that reference Loot elements, with auto-build set on the
			// list.
			schema.Add("Values", ListPlug.Create(typeof(Value), typeof(StandardContent.Actions.Loot.Loot), new ListPlugBuildOptions(){ShouldAutoBuild = true}), null);
			}



		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
			{
			public override BuildScript GetBuildScript(Component component, object parameter)
				{
				// On build each item asks its component to generate the element for its Value
				// property, giving a new row something to reference.
				return new RelayBuildScript(script => { component.GenerateElement("Value"); });
				}

			public ExportScript GetExportScript(Component component, object parameter = null)
				{
				// This reads Value from the captured component rather than script.Compo. The
				// strings are appended, so several rows add up in enter_lot_loot.
				return new RelayExportScript(script => { script.Tuning.Get<TunableList>("enter_lot_loot").AddRange<TunableBasic>(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value"))); });
				}

			protected override void OnSetup(PropSchema schema)
				{
				schema.Add(new RefSchemaItemCreator("Value", typeof(StandardContent.Actions.Loot.Loot)){ShouldAutoBuild = true});
				}
			}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple( "The specified loots will run when the buff is added through gameplay.");
		public override string GroupLabel { get; } = "■ Actions";
		public override string Label { get; } = "Loot on Enter";
		}
	}
