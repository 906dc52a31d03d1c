/*
 * Defines the Increase Skill loot action. Its schema holds a participant, a skill reference, an
 * effectiveness choice, chance and tests. NewExportScript writes these into a dynamic_skill_loot
 * entry. The effectiveness option is built from the nested Effectiveness enum, and
 * GetEffectiveness maps the stored value back to the name written into the tuning.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Commodities;
using StandardContent.Shared;
using StandardContent.TestConditions;
using System;

namespace StandardContent.Actions.Loot.Statistics
{
	[AcceptedByElement(typeof(Loot))]
	public class SkillAction :
		StandardCompoPlug,
		ILegacyExportableTuningCompo
	{
		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Statistic Actions";

		public override string Label { get; } = "Increase Skill";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());

			// This reference is given no type filter; its presets come from the Skill directory.
			schema.Add(new RefSchemaItemCreator("Skill")
			{
				Label = "Skill",
				DefaultType = RefTypes.Input,
				PresetDirs = { "Skill" }
			});

			schema.Add("Effectiveness", OptionPlug.CreateFromEnum("Effectiveness", typeof(Effectiveness)));

			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		/// <summary>
		/// Members are numbered in declaration order, not by size: Small 0, Large 1, Tiny 2, Huge
		/// 3, Toddler 4.
		/// </summary>
		public enum Effectiveness : uint
		{
			Small,
			Large,
			Tiny,
			Huge,
			Toddler
		}

		public class NewExportScript :
			LootActionExportScript
		{
			protected override TunableTuple GetActionTunable(TunableList listTunable)
			{
				return listTunable.AddVariant<TunableTuple>("dynamic_skill_loot");
			}

			protected override void Run(TunableTuple actionTunable)
			{
				// Both values go into the skill_loot_data_override tuple, not onto the action
				// tuple itself.
				var skillLootDataTuning = actionTunable.Get<TunableTuple>("skill_loot_data_override");

				skillLootDataTuning.Set<TunableEnum>("effectiveness", GetEffectiveness());
				skillLootDataTuning.Set("stat", Compo.GetObject("Skill", true));
			}

			private string GetEffectiveness()
			{
				// Each member maps to its own name; for example, a stored Tiny (2) yields "Tiny".
				// Any value outside the enum throws ArgumentOutOfRangeException.
				switch ((Effectiveness)Compo.GetValueAsObject("Effectiveness", true))
				{
					case SkillAction.Effectiveness.Small:
						return "Small";
					case SkillAction.Effectiveness.Large:
						return "Large";
					case SkillAction.Effectiveness.Tiny:
						return "Tiny";
					case SkillAction.Effectiveness.Huge:
						return "Huge";
					case SkillAction.Effectiveness.Toddler:
						return "Toddler";
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}
	}
}
