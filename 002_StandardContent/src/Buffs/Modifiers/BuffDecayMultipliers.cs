/*
 * Lets a buff scale the decay of buffs by category; each list item pairs a statistic-tag category
 * string with a multiplier. Exporting the outer compo adds one autonomy_modifier variant, takes
 * its decay_modifier_by_category list and passes that list on to the item exports. Each item then
 * appends one key/value tuple to that list and writes nothing elsewhere, so items only work when
 * exported through the outer compo.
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
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Buffs.Modifiers
{
	[AcceptedByElement(typeof(Buff))]
	public class BuffDecayMultipliers : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex("These modifiers can be used to increase or decrease the decay rate (in other words, make them last longer or shorter) of buffs with a specified category (which generally means all buffs of a specified emotion).", "TraitModifiers", "More About Buff Modifiers");
		public override string GroupLabel { get; } = "Modifiers";
		public override string Label { get; } = "Buff Decay Multipliers";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(script =>
			{
				// The list is fetched once from a single new variant, so every category item of
				// this compo ends up in the same modifier entry.
				TunableList list = script.Tuning.Get<TunableTuple>("game_effect_modifier").
					Get<TunableList>("_game_effect_modifiers").AddVariant<TunableTuple>("autonomy_modifier").
					Get<TunableList>("decay_modifier_by_category");
				// The list goes in as the final argument; each Value's export receives it as its
				// parameter and casts it back.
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
					// A parameter of any other type makes the cast throw, and a null parameter
					// fails at Add.
					TunableTuple tuple = ((TunableList)parameter).Add<TunableTuple>();
					tuple.Set<TunableEnum>("key", script.Compo.GetObject("Category"));
					tuple.Set<TunableBasic>("value", script.Compo.GetObject("Multiplier"));
				});
			}

			protected override string GenerateLabel(Component component)
			{
				// The label takes the form "Category : Multiplier", built from both values as
				// strings.
				return component.GetValueAsString("Category") + " : " + component.GetValueAsString("Multiplier");
			}

			protected override void OnSetup(PropSchema schema)
			{
				// Category defaults to Happy_Buffs and is exported as the tuple's enum key.
				schema.Add("Category", new StringPlug("Category", "StatisticTag")
				{
					DefaultValue = "Happy_Buffs"
				});
				// Multiplier defaults to 1, steps by 0.2, cannot go below 0, and is exported as
				// the tuple's value.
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
