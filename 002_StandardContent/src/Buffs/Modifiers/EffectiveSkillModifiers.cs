using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Tuning;
using Constructor.Utilities;

using StandardContent.Components.TrackComponents;
using StandardContent.Components.TuningTemplates;
using StandardContent.Methods.AutonomyMethods;
using StandardContent.Scripts.StatisticsScripts;

namespace StandardContent.Buffs.Modifiers
{
	/// <summary>
	/// Buff component that exports a list of effective skill modifiers, one per referenced skill.
	/// </summary>
	[AcceptedByElement(typeof(Buff), 0)]
	public class EffectiveSkillModifiers : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex(
			"These modifiers allow you to change the \"effective skill\" level of the specified skills. " +
			"The effective skill level effects a Sim's performance in certain areas of the game, such as cooking or crafting objects, by treating the skill as if it were higher or lower than its actual value. " +
			"For example, if a Sim with a Cooking skill level of 5 and an effective skill modifier of 2, they'll create food at a quality as if they were level 7.",
			"TraitModifiers",
			"More About Buff Modifiers");

		public override string GroupLabel { get; } = "Modifiers";

		public override string Label { get; } = "Effective Skill Modifiers";

		/// <summary>
		/// Each list entry exports its own modifier through its Value.GetExportScript, so this only
		/// hands the "Values" collection to the shared exporter.
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript((script) =>
			{
				Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos(
					(IHasProps)component,
					"Values",
					script.Tuning);
			});
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(
				"Values",
				ListPlug.Create(typeof(Value),
				new ListPlugBuildOptions()
				{
					Label = "Values",
					ShouldAutoBuild = true
				}
				)
			);
		}

		/// <summary>
		/// One skill and offset pair, exported as its own effective_skill_modifier variant.
		/// </summary>
		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			public ExportScript GetExportScript(Component component, object parameter)
			{
				return new RelayExportScript((script) =>
				{
					// Every entry adds a separate variant to _game_effect_modifiers, so two
					// entries for the same skill produce two modifiers rather than one merged
					// value.
					var emodifierModifierModifier = script.Tuning.Get<TunableTuple>("game_effect_modifier");
					var modifierList = emodifierModifierModifier.Get<TunableList>("_game_effect_modifiers");
					var modifierTuple = modifierList.AddVariant<TunableTuple>("effective_skill_modifier");

					// The key is written as the skill_type variant, which is what tells this apart
					// from the tag-based form that uses skill_tag.
					modifierTuple.SetVariant<TunableBasic>("modifier_key",
						PropGetter.GetObject(script.Compo, "Statistic"),
						"skill_type");

					modifierTuple.Set<TunableBasic>("modifier_value",
						PropGetter.GetObject(script.Compo, "Value"));
				});
			}

			/// <summary>
			/// Shown as "Skill:Value", for example a skill reference with value 2 reads
			/// "&lt;label&gt;:2".
			/// </summary>
			protected override string GenerateLabel(Component component)
			{
				return
					RefPlug.GenerateLabel(
						PropGetter.GetObject(component, "Statistic")) +
						":" +
						PropGetter.GetValueAsString(component, "Value");
			}

			protected override void OnSetup(PropSchema schema)
			{
				schema.Add(new RefSchemaItemCreator("Statistic")
				{
					DefaultType = RefTypes.Primary,
					PresetDirs = { "Skill" }
				});

				// Whole-level offset kept within -10 to 10; 0 is the default and leaves the level
				// unchanged.
				schema.Add("Value", new IntegarPlug()
				{
					Label = "Value",
					Increment = 1,
					DefaultValue = 0,
					Minimum = -10,
					Maximum = 10
				});
			}
		}
	}
}
