/*
 * Adds a buff modifier component that exports a list of per-statistic use multipliers into the
 * buff's tuning. On export, the outer component creates an autonomy modifier entry in the buff's
 * game effect modifiers and finds its stat_use_multiplier list. It then passes that list to each
 * entry in its "Values" collection. Each nested Value appends one key/value tuple holding the
 * referenced statistic, an optional apply direction and a multiplier. Value also builds its editor
 * label from the statistic reference and the multiplier.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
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
	[AcceptedByElement( typeof( Buff ), 0 )]
	public class StatisticUseMultipliers : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override string GroupLabel { get; } = "Modifiers";

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex(
			"These modifiers increase the rate a statistic (such as a skill, career performance, need) will increase or decrease. "
			+"They do not effect the rate that a need will decay naturally, use \"Need Decay Modifiers\" for that. They can, however, change the rate a Need will increase (for example, a Sim with the buff will build the Fun need faster or slower) or decrease through gameplay (for example, a Sim will lose Energy faster by performing interactions that reduce Energy, but not by doing nothing).",
			"TraitModifiers",
			"More About Buff Modifiers"
		);
		public override string Label { get; } = "Statistic Multipliers (Skills, Careers, Need Increase, etc.)";

		/// <summary>
		/// A new autonomy_modifier variant is added on each export, so the multipliers from one
		/// component all land in one shared stat_use_multiplier list.
		/// </summary>
		public ExportScript GetExportScript( Component component, object parameter = null ) => new RelayExportScript( ( script ) =>
		{
			var values = script.Tuning
				.Get<TunableTuple>( "game_effect_modifier" )
				.Get<TunableList>( "_game_effect_modifiers" )
				.AddVariant<TunableTuple>( "autonomy_modifier" )
				.Get<TunableList>( "stat_use_multiplier" );

			// The list is passed as the parameter so that each Value's export script appends its
			// tuple to it.
			PropertyMethods.ExportCollectionCompos( (IHasProps)component, "Values", script.Tuning, dataHandler: null, parameter: values );
		} );

		protected override void OnSetup( PropSchema schema )
		{
			schema.Add( "Values", ListPlug.Create( typeof( Value ), new ListPlugBuildOptions { Label = "Values", ShouldAutoBuild = true } ) );
		}

		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			/// <summary>
			/// Stored as numbers by the Direction option: Both is 0, Increase is 1 and Decrease is
			/// 2.
			/// </summary>
			protected enum Directions : uint { Both, Increase, Decrease }

			public ExportScript GetExportScript( Component component, object parameter ) => new RelayExportScript( ( script ) =>
			{
				// The parameter must be the TunableList handed down by the parent's export, or
				// this cast throws.
				var list = (TunableList)parameter;

				var variant = list.Add<TunableTuple>();

				var statistic = PropGetter.GetObject( (IHasProps)script.Compo, "Statistic" );
				variant.Set<TunableBasic>( "key", statistic );

				var value = variant.Get<TunableTuple>( "value" );

				var direction = PropGetter.GetValueAsObject( (IHasProps)script.Compo, "Direction" );
				// Both matches no case, so apply_direction is left unset for that entry.
				switch ( (Directions)direction )
				{
					case Directions.Increase:
						value.Set<TunableEnum>( "apply_direction", "INCREASE" );
						break;

					case Directions.Decrease:
						value.Set<TunableEnum>( "apply_direction", "DECREASE" );
						break;
				}

				var multiplier = PropGetter.GetObject( (IHasProps)script.Compo, "Multiplier" );
				value.Set<TunableBasic>( "multiplier", multiplier );
			} );

			protected override string GenerateLabel( Component component )
			{
				// The label reads "Statistic" and "Multiplier" from the component passed in, not
				// from a script.
				var reference = PropGetter.GetObject( component, "Statistic" );
				string referenceLabel = RefPlug.GenerateLabel( reference );

				var multiplier = PropGetter.GetValueAsString( component, "Multiplier" );

				// For example, a statistic labelled "Fishing" with multiplier 1.5 produces
				// "Fishing:" followed by that multiplier's text.
				return referenceLabel+":"+multiplier;
			}

			protected override void OnSetup( PropSchema schema )
			{
				schema.Add( new RefSchemaItemCreator( "Statistic", typeof( Commodity ) )
				{
					DefaultType = RefTypes.Input,

					PresetDirs =
					{
						"Skill",
						"Statistic",
						"Need"
					}
				} );

				// Multiplier cannot go below 0, starts at 1, and steps by 0.2 in the editor.
				schema.Add( "Multiplier", new DoublePlug { Label = "Multiplier", Increment = .2, DefaultValue = 1, Minimum = 0 } );

				// New entries default to Increase rather than Both, so they export "INCREASE"
				// unless the user changes the direction.
				schema.Add( "Direction", OptionPlug.CreateFromEnum( "Direction", typeof( Directions ), (uint)Directions.Increase ) );
			}
		}
	}
}
