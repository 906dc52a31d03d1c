using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Tuning;
using Constructor.Utilities;

using StandardContent.Components.TrackComponents;
using StandardContent.Methods.AutonomyMethods;
using StandardContent.Scripts.StatisticsScripts;

namespace StandardContent.Buffs.Modifiers
{
	/// <summary>
	/// Skill gain multipliers by tag, exported into one autonomy_modifier variant.
	/// </summary>
	[AcceptedByElement(typeof(Buff), 0)]
	public class SkillTagMultipliers : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex(
			"These modifiers can be used to increase the gain rate of all skills with a specified tag (including Skill_All, which is every skill in the game).",
			"TraitModifiers",
			"More About Buff Modifiers");

		public override string GroupLabel { get; } = "Modifiers";

		public override string Label { get; } = "Skill Tag Multipliers";
		
		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript((script) =>
			{
				var emodifierModifierModifier = script.Tuning.Get<TunableTuple>("game_effect_modifier");
				var modifierList = emodifierModifierModifier.Get<TunableList>("_game_effect_modifiers");
				// The entries share this single variant and fill its skill_tag_modifiers list.
				var variantModifierlist = modifierList.AddVariant<TunableTuple>("autonomy_modifier");

				var tunableList = variantModifierlist.Get<TunableList>("skill_tag_modifiers");

				Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos(
					(IHasProps)component,
					"Values",
					script.Tuning,
					null,
					tunableList);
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

		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			/// <summary>
			/// parameter must be the skill_tag_modifiers list from the parent export.
			/// </summary>
			public ExportScript GetExportScript(Component component, object parameter)
			{
				return new RelayExportScript((script) =>
				{
					var listTuple = ((TunableList)parameter).Add<TunableTuple>();

					// The tag is written as an enum, so it has to match a SkillTag name.
					listTuple.Set<TunableEnum>("key",
						PropGetter.GetObject(script.Compo, "Tag"));

					listTuple.Set<TunableBasic>("value",
						PropGetter.GetObject(script.Compo, "Multiplier"));
				});
			}

			protected override string GenerateLabel(Component component)
			{
				return
					PropGetter.GetValueAsString(component, "Tag") +
					" : " +
					PropGetter.GetValueAsString(component, "Multiplier");
			}

			protected override void OnSetup(PropSchema schema)
			{
				// Skill_All covers every skill, so a fresh entry affects all skill gain.
				schema.Add("Tag",
					new StringPlug("Tag", "SkillTag")
					{
						DefaultValue = "Skill_All"
					});

				// 1 is neutral and 2 doubles gain; 0 is the lowest value allowed.
				schema.Add("Multiplier", new DoublePlug()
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
