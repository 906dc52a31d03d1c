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
	/// Same as the per-skill modifier, but the key is a skill tag, so one entry reaches every skill
	/// carrying that tag.
	/// </summary>
	[AcceptedByElement(typeof(Buff), 0)]
	public class EffectiveSkillTagModifiers : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex(
			"These modifiers allow you to change the \"effective skill\" level of all skills with a specified tag. " +
			"The effective skill level effects a Sim's performance in certain areas of the game, such as cooking or crafting objects, by treating the skill as if it were higher or lower than its actual value. " +
			"For example, if a Sim with a Cooking skill level of 5 and an effective skill modifier of 2, they'll create food at a quality as if they were level 7.",
			"TraitModifiers",
			"More About Buff Modifiers");

		public override string GroupLabel { get; } = "Modifiers";

		public override string Label { get; } = "Effective Skill Tag Modifiers";

		/// <summary>
		/// Entries write their own variants; this only passes the "Values" collection on.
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
		/// One tag and offset pair, exported as its own effective_skill_modifier variant.
		/// </summary>
		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			public ExportScript GetExportScript(Component component, object parameter)
			{
				return new RelayExportScript((script) =>
				{
					// A new variant is added per entry, so duplicate tags are exported twice, not
					// combined.
					var emodifierModifierModifier = script.Tuning.Get<TunableTuple>("game_effect_modifier");
					var modifierList = emodifierModifierModifier.Get<TunableList>("_game_effect_modifiers");
					var modifierTuple = modifierList.AddVariant<TunableTuple>("effective_skill_modifier");

					// The key goes in as the skill_tag variant with an enum value, so the tag
					// string has to match a SkillTag name.
					modifierTuple.SetVariant<TunableEnum>("modifier_key",
						PropGetter.GetObject(script.Compo, "Tag"),
						"skill_tag");

					modifierTuple.Set<TunableBasic>("modifier_value",
						PropGetter.GetObject(script.Compo, "Value"));
				});
			}

			/// <summary>
			/// Label reads "Tag : Value", for example "Skill_All : 2".
			/// </summary>
			protected override string GenerateLabel(Component component)
			{
				return PropGetter.GetValueAsString(component, "Tag") +
					" : " +
					PropGetter.GetValueAsString(component, "Value");
			}

			protected override void OnSetup(PropSchema schema)
			{
				// Skill_All is the default, so a fresh entry applies to every tagged skill until
				// it is changed.
				schema.Add("Tag",
					new StringPlug("Tag", "SkillTag")
					{
						DefaultValue = "Skill_All"
					});

				// Offset in whole levels within -10 to 10; 0 leaves the level unchanged.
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
