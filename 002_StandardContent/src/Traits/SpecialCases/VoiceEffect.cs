/*
 * Trait component that gives the trait an enabled voice_effect tuple. Two option properties built
 * from enums pick the effect and its priority. On export, each chosen enum value is mapped to a
 * fixed tuning string and written into that tuple.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Traits.Enums;

namespace StandardContent.Traits.SpecialCases
{
	[AcceptedByElement( typeof( Trait ) )]
	public class VoiceEffect : StandardCompoPlug, IExportableTuningCompo
	{
		public override string GroupLabel { get; } = "Special Cases";
		public override string Label { get; } = "Voice Effect";

		private static string GetPriorityValueString( Component compo )
		{
			object value = PropGetter.GetValueAsObject( compo, "Priority" );

			// Mapping runs only when the stored value is a boxed uint; an int or any other type
			// falls through.
			if ( value is uint uintValue )
			{
				switch ( uintValue )
				{
					case (uint)VoiceEffectPriority.Ghost:
						return "GHOST";
					case (uint)VoiceEffectPriority.GrimReaper:
						return "GRIM REAPER";
					case (uint)VoiceEffectPriority.Occult:
						return "OCCULT";
				}
			}

			// Unmatched or missing values give null, which the caller still passes to Set.
			return null;
		}

		private static string GetTypeValueString( Component compo )
		{
			object value = PropGetter.GetObject( compo, "Effect" ).Value;

			if ( value is uint uintValue )
			{
				switch ( uintValue )
				{
					// Example: an Effect value equal to (uint)VoiceEffectType.GrimReaper yields
					// reaper.
					case (uint)VoiceEffectType.Alien:
						return "alien";
					case (uint)VoiceEffectType.Ghost:
						return "ghostvox";
					case (uint)VoiceEffectType.GrimReaper:
						return "reaper";
					case (uint)VoiceEffectType.FlowerBunny:
						return "flowerbunny";
				}
			}

			return null;
		}

		public void OnExport( ExportScriptParams args, object parameter )
		{
			// Effect is written before priority, and both keys are set even when a lookup returned
			// null.
			var voiceEffect = args.Tun.SetVariant<TunableTuple>( "voice_effect", "enabled" );
			voiceEffect.Set<TunableEnum>( "voice_effect", GetTypeValueString( args.Compo ) );
			voiceEffect.Set<TunableEnum>( "priority", GetPriorityValueString( args.Compo ) );
		}

		protected override void OnSetup( PropSchema schema )
		{
			schema.Add( "Effect", OptionPlug.CreateFromEnum("Effect", typeof(VoiceEffectType), 0) );
			schema.Add( "Priority", OptionPlug.CreateFromEnum("Priority", typeof(VoiceEffectPriority), 0) );
		}
	}
}
