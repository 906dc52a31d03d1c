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
	/// Scales how much buffs of each emotion count, with per-emotion entries plus an optional
	/// multiplier applied to a fixed set of keys.
	/// </summary>
	[AcceptedByElement(typeof(Buff), 0)]
	public class EmotionWeightMultipliers : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override string GroupLabel { get; } = "Modifiers";

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex(
			"These modifiers increase or decrease the weight of all buffs that have a specified emotion. " +
			"This supports decimal values, so if the modifier for \"Angry\" is 0.5, the Sim will need to have two Angry buffs to count as one.",
			"TraitModifiers",
			"More About Buff Modifiers");

		public override string Label { get; } = "Emotion Weight Multipliers";

		public override string Notice { get; } = "Note: This will not change the weight shown in the UI, only the weight actually applied to the Sim.";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			// A dedicated script is used because the global multiplier and the list entries must
			// write into the same mood_effect_mapping list.
			return new BaseExportScript();
		}

		public class BaseExportScript : ExportScript
		{
			protected override void Run()
			{
				// A single mood_effect_modifier variant is created first, and its mapping list is
				// handed to every entry as the export parameter.
				var modifierList = Tuning
					.Get<TunableTuple>("game_effect_modifier")
					.Get<TunableList>("_game_effect_modifiers")
					.AddVariant<TunableTuple>("mood_effect_modifier")
					.Get<TunableList>("mood_effect_mapping");

				// The list entries go in before the global keys, so both can appear in the same
				// mapping.
				Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos(
					Compo,
					"Values",
					Tuning,
					null,
					modifierList);

				// A multiplier of exactly 1 changes nothing, so the fixed keys are left out
				// entirely.
				if (PropGetter.GetValueAsDouble(Compo, "GlobalMultiplier") == 1)
				{
					return;
				}

				// Each key below gets the same global multiplier.
				AddEmotion(modifierList, 14632);
				AddEmotion(modifierList, 14633);
				AddEmotion(modifierList, 14634);
				AddEmotion(modifierList, 14635);
				AddEmotion(modifierList, 14636);
				AddEmotion(modifierList, 14637);
				AddEmotion(modifierList, 14638);
				AddEmotion(modifierList, 14639);
				AddEmotion(modifierList, 14640);
				AddEmotion(modifierList, 14641);
				AddEmotion(modifierList, 14642);
				AddEmotion(modifierList, 14643);
				AddEmotion(modifierList, 14644);
				AddEmotion(modifierList, 14645);
				AddEmotion(modifierList, 14646);
			}

			/// <summary>
			/// Adds one key and value tuple using the component's GlobalMultiplier.
			/// </summary>
			private void AddEmotion(TunableList tunable, ulong key)
			{
				var tuple = tunable.Add<TunableTuple>();

				tuple.Set<TunableBasic>("key", key.ToString());

				tuple.Set<TunableBasic>("value",
					PropGetter.GetObject(Compo, "GlobalMultiplier"));
			}
		}

		protected override void OnSetup(PropSchema schema)
		{
			// Minimum 0 keeps weights non-negative; the default of 1 triggers no fixed-key output.
			schema.Add("GlobalMultiplier", new DoublePlug()
			{
				Label = "Multiplier to apply to all emotions",
				Increment = 0.2,
				DefaultValue = 1,
				Minimum = 0
			});

			schema.Add(
				"Values",
				ListPlug.Create(typeof(Value),
				new ListPlugBuildOptions()
				{
					Label = "Multipliers to apply to specific emotions",
					ShouldAutoBuild = true
				}
				)
			);
		}

		/// <summary>
		/// One emotion and multiplier pair written into the list passed in as parameter.
		/// </summary>
		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			public ExportScript GetExportScript(Component component, object parameter)
			{
				return new RelayExportScript((script) =>
				{
					// parameter must be the mapping TunableList supplied by BaseExportScript; any
					// other value fails this cast.
					var listTuple = ((TunableList)parameter).Add<TunableTuple>();

					listTuple.Set<TunableBasic>("key",
						PropGetter.GetObject(script.Compo, "Emotion"));

					listTuple.Set<TunableBasic>("value",
						PropGetter.GetObject(script.Compo, "Multiplier"));
				});
			}

			protected override string GenerateLabel(Component component)
			{
				return
					RefPlug.GenerateLabel(
						PropGetter.GetObject(component, "Emotion")) +
						" : " +
						PropGetter.GetValueAsString(component, "Multiplier");
			}

			protected override void OnSetup(PropSchema schema)
			{
				schema.Add(new RefSchemaItemCreator("Emotion")
				{
					DefaultType = RefTypes.Primary,
					PresetDir = "Mood",
					DefaultInput = "14640 <<< Mood_Happy"
				});

				// 0.5 halves the weight, so two such buffs count as one; 0 is the lowest value
				// allowed.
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
