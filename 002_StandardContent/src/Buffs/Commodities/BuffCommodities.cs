/*
 * Adds commodities to a buff to steer autonomy. The buff holds an auto-building "Values" list of
 * Commodity references. Building a Value generates its commodity element and attaches a
 * CommodityNoAddIfNotInTracker component to it. Export creates a new autonomy_modifier entry under
 * game_effect_modifier and hands its commodities_to_add list to the collection export, where each
 * Value appends its reference strings.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Commodities;
using StandardContent.Commodities.SpecialCases;
using Element = Constructor.Elements.Element;

namespace StandardContent.Buffs.Commodities
{
	[AcceptedByElement(typeof(Buff))]
	public class BuffCommodities : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public ExportScript GetExportScript(
			Component component,
			object parameter = null)
		{
			return new RelayExportScript(
				script =>
				{
					// Each run appends a fresh autonomy_modifier variant, so all commodities of
					// this buff go into that one modifier. Value.GetExportScript expects its
					// parameter to be the list passed last here.
					PropertyMethods.ExportCollectionCompos(
						component,
						"Values",
						script.Tuning,
						null,
						script.Tuning.Get<TunableTuple>("game_effect_modifier")
						      .Get<TunableList>("_game_effect_modifiers")
						      .AddVariant<TunableTuple>("autonomy_modifier")
						      .Get<TunableList>("commodities_to_add"));
				});
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(
				"Values",
				ListPlug.Create(
					typeof(Value),
					typeof(Commodity),
					new ListPlugBuildOptions {ShouldAutoBuild = true}));
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex(
			@"Commodities can be added to buffs to control Sims' autonomy. They can also have other functions for advanced users.",
			"TraitAutonomy",
			"More About Autonomy");

		public override string GroupLabel { get; } = "Autonomy and Commodities";

		public override string Label { get; } = "Commodities";

		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			public override BuildScript GetBuildScript(
				Component component,
				object parameter)
			{
				return new RelayBuildScript(
					script =>
					{
						ElementMethods.GenerateElement(
							component,
							nameof(Value),
							this.SetupCommodity);
					});
			}

			public ExportScript GetExportScript(
				Component component,
				object parameter)
			{
				return new RelayExportScript(
					script =>
					{
						( (TunableList) parameter ).AddRange<TunableBasic>(
							RefPlug.GetExportStrings(PropGetter.GetObject(component, nameof(Value))));
					});
			}

			protected override void OnSetup(PropSchema schema)
			{
				schema.Add(
					new RefSchemaItemCreator(
						nameof(Value),
						typeof(Commodity)));
			}

			/// <summary>
			/// Runs on the commodity element generated for this entry and adds
			/// CommodityNoAddIfNotInTracker to it.
			/// </summary>
			private void SetupCommodity(
				ObjectProp property,
				Element element)
			{
				CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<CommodityNoAddIfNotInTracker>());
			}
		}
	}
}
