/*
 * Lets a buff keep pushing statistics up or down; each list item names a Commodity statistic and a
 * modifier amount. Unlike the decay multiplier compos, the outer export passes no list down. Each
 * item's export reaches into the tuning itself, adds its own continuous_statistic_modifier variant
 * under game_effect_modifier, and fills statistic and modifier_value there. Every item therefore
 * becomes a separate modifier entry, and the items do not depend on the parameter.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Commodities;

namespace StandardContent.Buffs.Modifiers
{
	[AcceptedByElement(typeof(Buff))]
	public class ContinuousModifiers : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex("These modifiers cause a statistic to continuously go up or down while the buff is active. For example, Sims can continuously regain the Fun need just by having the buff.", "TraitModifiers", "More About Buff Modifiers");
		public override string GroupLabel { get; } = "Modifiers";
		public override string Label { get; } = "Continuous Statistic Modifiers";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(script =>
			{
				// The outer compo writes no tunable of its own and only runs the export of each
				// item in "Values".
				PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning);
			});
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions
			{
				Label = "Values",
				ShouldAutoBuild = true
			}));
		}

		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			/// <summary>
			/// The parameter is not read, so this export works without being handed a list.
			/// </summary>
			public ExportScript GetExportScript(Component component, object parameter)
			{
				return new RelayExportScript(script =>
				{
					// Each call adds a new variant; for example, three items produce three
					// continuous_statistic_modifier entries, one per statistic.
					TunableTuple tuple = script.Tuning.Get<TunableTuple>("game_effect_modifier").
						Get<TunableList>("_game_effect_modifiers").AddVariant<TunableTuple>("continuous_statistic_modifier");
					tuple.Set<TunableBasic>("statistic", script.Compo.GetObject("Statistic"));
					tuple.Set<TunableBasic>("modifier_value", script.Compo.GetObject("Modifier"));
				});
			}

			protected override string GenerateLabel(Component component)
			{
				// The label pairs the statistic's own generated label with the modifier value,
				// joined by " : ".
				return component.GetObject("Statistic").GenerateLabel() + " : " + component.GetValueAsString("Modifier");
			}

			protected override void OnSetup(PropSchema schema)
			{
				// The statistic is an auto-built reference to a Commodity, with presets drawn from
				// the Statistics directory group.
				schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity))
				{
					PresetDirGroup = PresetDirectoryGroups.Statistics,
					ShouldAutoBuild = true
				});
				// No Minimum is set, so negative values are allowed, unlike the multipliers; it
				// defaults to 1 and steps by 0.2.
				schema.Add("Modifier", new DoublePlug
				{
					Label = "Modifier",
					DefaultValue = 1,
					Increment = 0.2
				});
			}
		}
	}
}
