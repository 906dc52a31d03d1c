/*
 * Adds a Loot action that raises a chosen skill. It exports a "dynamic_skill_loot" variant whose
 * "skill_loot_data_override" tuple holds the skill reference and an effectiveness name. The
 * effectiveness option comes from the nested enum and is turned into its name by GetEffectiveness.
 * Only export is implemented here; no build script generates the skill reference.
 */
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Tuning;
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using StandardContent.Loot.Statistics;
using StandardContent.Shared;
using Constructor.Scripts.StandardMethods;

namespace StandardContent.Loot.Statistics
{
	[AcceptedByElement(typeof(Loot))]
	public class SkillAction : StandardCompoPlug, IExportableTuningCompo
	{
		/// <summary>
		/// Declaration order gives Small=0 through Toddler=4. GetEffectiveness casts the stored
		/// option value back to this enum.
		/// </summary>
		public enum Effectiveness : uint
		{
			Small,
			Large,
			Tiny,
			Huge,
			Toddler
		}

		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Statistic Actions";

		public override string Label { get; } = "Increase Skill";

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			// Untyped reference, with presets taken from the "Skill" preset directory.
			schema.Add(new RefSchemaItemCreator("Skill")
			{
				Label = "Skill",
				DefaultType = RefTypes.InstanceBasic,
				PresetDirs =
				{
					"Skill"
				}
			});
			schema.Add("Effectiveness", OptionPlug.CreateFromEnum("Effectiveness", typeof(Effectiveness)));
			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditions.TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript();

		public class NewExportScript : LootActionExportScript
		{
			protected override TunableTuple GetActionTunable(TunableList listTunable)
			{
				return listTunable.AddVariant<TunableTuple>("dynamic_skill_loot");
			}

			protected override void Run(TunableTuple actionTunable)
			{
				// Both fields go into the override tuple, not directly into the action tuple.
				TunableTuple tunableTuple = actionTunable.Get<TunableTuple>("skill_loot_data_override");
				tunableTuple.Set<TunableEnum>("effectiveness", GetEffectiveness());
				tunableTuple.Set<TunableBasic>("stat", Compo.GetObjectProp("Skill"));
			}

			private string GetEffectiveness()
			{
				// A stored value outside 0 to 4 reaches the default branch and throws
				// ArgumentOutOfRangeException, stopping the export.
				Effectiveness objectValue = (Effectiveness)Compo.GetObjectValue("Effectiveness");
				switch (objectValue)
				{
					case Effectiveness.Small:
						return "Small";
					case Effectiveness.Large:
						return "Large";
					case Effectiveness.Tiny:
						return "Tiny";
					case Effectiveness.Huge:
						return "Huge";
					case Effectiveness.Toddler:
						return "Toddler";
					default:
						throw new System.ArgumentOutOfRangeException();
				}
			}
		}
	}
}
