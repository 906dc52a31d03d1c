/*
 * Lets a buff scale how fast chosen needs decay. Exporting the outer compo adds one
 * autonomy_modifier variant, takes its decay_modifiers list and passes it to every item. Each item
 * appends a tuple whose key is the referenced statistic and whose value is its multiplier. It
 * mirrors the buff-category decay compo, except that keys come from Commodity references rather
 * than category strings, and are written as basic tunables instead of enums.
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
	public class DecayMultipliers : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex("These modifiers increase or decrease the rate at which needs will decay over time.", "TraitModifiers", "More About Buff Modifiers");
		public override string GroupLabel { get; } = "Modifiers";
		public override string Label { get; } = "Need Decay Multipliers";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(script =>
			{
				// The list is built once, so all needs listed in this compo share a single
				// autonomy_modifier entry.
				TunableList list = script.Tuning.Get<TunableTuple>("game_effect_modifier").
					Get<TunableList>("_game_effect_modifiers").AddVariant<TunableTuple>("autonomy_modifier").
					Get<TunableList>("decay_modifiers");
				// The decay_modifiers list travels as the final argument and reaches each Value as
				// its parameter.
				PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning, null, list);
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
			public ExportScript GetExportScript(Component component, object parameter)
			{
				return new RelayExportScript(script =>
				{
					// The parameter must be that TunableList: any other type makes the cast throw,
					// and a null one fails at Add.
					TunableTuple tuple = ((TunableList)parameter).Add<TunableTuple>();
					ObjectProp prop = script.Compo.GetObject("Statistic");
					// The key is written from the reference property itself, as a basic tunable.
					tuple.Set<TunableBasic>("key", prop);
					tuple.Set<TunableBasic>("value", script.Compo.GetObject("Multiplier"));
				});
			}

			protected override string GenerateLabel(Component component)
			{
				// The label joins the statistic's generated label and the multiplier with " : ".
				return component.GetObject("Statistic").GenerateLabel() + " : " + component.GetValueAsString("Multiplier");
			}

			protected override void OnSetup(PropSchema schema)
			{
				// Unlike the continuous modifier's statistic, this reference sets DefaultType to
				// RefTypes.Input, takes presets from the "Need" directory and is not auto-built.
				schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity))
				{
					DefaultType = RefTypes.Input,
					PresetDirs =
					{
						"Need"
					}
				});
				// Multiplier defaults to 1, steps by 0.2 and cannot go below 0.
				schema.Add("Multiplier", new DoublePlug
				{
					Label = "Multiplier",
					Increment = 0.2,
					DefaultValue = 1,
					Minimum = 0
				});
			}
		}
	}
}
