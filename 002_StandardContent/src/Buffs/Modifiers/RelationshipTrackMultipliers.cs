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
	/// Exports relationship gain multipliers inside a single autonomy_modifier variant.
	/// </summary>
	[AcceptedByElement(typeof(Buff), 0)]
	public class RelationshipTrackMultipliers : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex(
			"These modifiers increase or decrease the rate Sims gain or lose points in a specified relationship track, such as Friendship or Romance.",
			"TraitModifiers",
			"More About Buff Modifiers");

		public override string GroupLabel { get; } = "Modifiers";

		public override string Label { get; } = "Relationship Track Multipliers";
		
		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript((script) =>
			{
				var emodifierModifierModifier = script.Tuning.Get<TunableTuple>("game_effect_modifier");
				var modifierList = emodifierModifierModifier.Get<TunableList>("_game_effect_modifiers");
				// All entries share this one variant; each adds a tuple to its
				// relationship_multipliers list.
				var variantModifierlist = modifierList.AddVariant<TunableTuple>("autonomy_modifier");

				var tunableList = variantModifierlist.Get<TunableList>("relationship_multipliers");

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
			/// Stored as uint values by the option plug, so reordering or renumbering changes what
			/// saved entries mean.
			/// </summary>
			protected enum Directions : uint
			{
				Both = 0,
				Increase = 1,
				Decrease = 2
			}

			public override string Notice { get; } = "Note: Setting the direction to \"Decrease\" will effect how much relationship points a Sim loses from a negative interaction, NOT how much it decays on its own over time.";

			/// <summary>
			/// parameter must be the relationship_multipliers list passed down by the parent
			/// export.
			/// </summary>
			public ExportScript GetExportScript(Component component, object parameter)
			{
				return new RelayExportScript((script) =>
				{
					var listTuple = ((TunableList)parameter).Add<TunableTuple>();
					var stat = PropGetter.GetObject(script.Compo, "Statistic");

					listTuple.Set<TunableBasic>("key", stat);

					var statTuple = listTuple.Get<TunableTuple>("value");

					// Both has no case here, so apply_direction is left unset for it.
					switch ((Directions)PropGetter.GetValueAsObject(script.Compo, "Direction"))
					{
						case Directions.Increase:

							statTuple.Set<TunableEnum>("apply_direction", "INCREASE");
							break;

						case Directions.Decrease:

							statTuple.Set<TunableEnum>("apply_direction", "DECREASE");
							break;
					}

					// The multiplier is written for every direction, including Both.
					statTuple.Set<TunableBasic>("multiplier",
						PropGetter.GetObject(script.Compo, "Multiplier"));
				});
			}

			protected override string GenerateLabel(Component component)
			{
				return
					RefPlug.GenerateLabel(
						PropGetter.GetObject(component, "Statistic")) +
						" : " +
						PropGetter.GetValueAsString(component, "Multiplier");
			}

			protected override void OnSetup(PropSchema schema)
			{
				schema.Add(new RefSchemaItemCreator("Statistic")
				{
					DefaultType = RefTypes.Primary,
					PresetDirs = { "RelationshipTrack" }
				});

				// 1 leaves the rate unchanged and 0.5 halves it; 0 is the lowest value allowed.
				schema.Add("Multiplier", new DoublePlug()
				{
					Label = "Multiplier",
					Increment = 0.2,
					DefaultValue = 1,
					Minimum = 0
				});

				// New entries default to Increase, not Both.
				schema.Add("Direction", OptionPlug.CreateFromEnum("Direction",
					typeof(Directions), (uint)Directions.Increase));
			}
		}
	}
}
