/*
 * Adds one interaction-score modifier to a buff's autonomy tuning. Setup defines a multiplier
 * "Value", a list of interactions and a list of interaction tags. Export appends a new
 * autonomy_modifier variant under game_effect_modifier, then adds one tuple to its
 * interaction_score_modifier list. That tuple is filled from the three properties, so the
 * affordances and tags share one multiplier.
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
using StandardContent.Shared.ListValues;

namespace StandardContent.Buffs.Modifiers
{
	[AcceptedByElement(typeof(Buff))]
	public class AutonomyScoreModifier : StandardCompoPlug, IExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("These modifiers increase or decrease the chance a Sim with the buff will autonomously choose to perform certain interactions. Note: Unlike autonomy changes caused by commodities, the score will always stay the same, regardless of whether the Sim has performed the interaction recently or not.");
		public override string GroupLabel { get; } = "Modifiers";
		public override string Label { get; } = "Autonomy Score Modifier";

		public void OnExport(ExportScriptParams args, object parameter)
		{
			// Add is called for both the variant and the tuple, so each export creates fresh
			// entries instead of reusing existing ones.
			TunableTuple modifier = args.Tun.Get<TunableTuple>("game_effect_modifier").
				Get<TunableList>("_game_effect_modifiers").Add<TunableVariant>("autonomy_modifier").
				Get<TunableTuple>("autonomy_modifier").
				Get<TunableList>("interaction_score_modifier").Add<TunableTuple>();

			// Affordances take the reference export strings of "Interactions"; category tags take
			// the string values of "InteractionTags", written as enum entries.
			modifier.ListReferenceExportStrings("affordances", args.Compo.GetCollection("Interactions"));
			modifier.ListStringValues<TunableEnum>("interaction_category_tags", args.Compo.GetCollection("InteractionTags"));
			// The multiplier is written as a basic tunable straight from the property.
			modifier.Set<TunableBasic>("modifier", args.Compo.GetObject("Value"));
		}

		protected override void OnSetup(PropSchema schema)
		{
			// Value defaults to 1, steps by 0.1 and has a floor of 0, the value the notice says
			// blocks autonomy for the interaction.
			schema.Add("Value", new DoublePlug
			{
				DefaultValue = 1,
				Increment = 0.1,
				Notice = "Setting this to 0 will block the interaction from autonomy altogether.",
				Minimum = 0
			});
			schema.Add("Interactions", InteractionValue.CreatePlug(false));
			schema.Add("InteractionTags", InteractionTagValue.CreatePlug());
		}
	}
}
