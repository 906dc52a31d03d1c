/*
 * Trait component that writes a disable_aging block listing the age groups the user has checked.
 * OnSetup defines seven boolean properties, and OnExport reads them back by key, so a renamed key
 * must change in both places.
 */
using Constructor.PropertyNodes.Plugs.Schemas;
using System.Collections.Generic;
using System.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Traits.SpecialCases
{
	[AcceptedByElement(typeof(Trait))]
	public class CannotAge : StandardCompoPlug, IExportableTuningCompo
	{
		public override string GroupLabel { get; } = "Special Cases";
		public override string Label { get; } = "Immune to Aging";

		public void OnExport( ExportScriptParams args, object parameter )
		{
			// Ages are collected in fixed order from BABY to ELDER, one enum value per checked
			// box.
			List<string> ValidAges = new List<string>();
			if ( PropGetter.GetValueAsBool( args.Compo, "AllowBaby" ) )
				ValidAges.Add( "BABY" );
			if ( PropGetter.GetValueAsBool( args.Compo, "AllowToddler" ) )
				ValidAges.Add( "TODDLER" );
			if ( PropGetter.GetValueAsBool( args.Compo, "AllowChild" ) )
				ValidAges.Add( "CHILD" );
			if ( PropGetter.GetValueAsBool( args.Compo, "AllowTeen" ) )
				ValidAges.Add( "TEEN" );
			if ( PropGetter.GetValueAsBool( args.Compo, "AllowYoungAdult" ) )
				ValidAges.Add( "YOUNGADULT" );
			if ( PropGetter.GetValueAsBool( args.Compo, "AllowAdult" ) )
				ValidAges.Add( "ADULT" );
			if ( PropGetter.GetValueAsBool( args.Compo, "AllowElder" ) )
				ValidAges.Add( "ELDER" );
			// With no box checked nothing is written, so the component then leaves the trait's
			// aging tuning untouched.
			if ( !ValidAges.Any() )
				return;

			TunableTuple disableAging = args.Tun.SetVariant<TunableTuple>( "disable_aging", "enabled" );
			// Example: with AllowTeen and AllowAdult checked, allowed_ages holds TEEN then ADULT
			// under the enabled variant of disable_aging.
			disableAging.AddRange<TunableEnum>( "allowed_ages", ValidAges );
		}

		protected override void OnSetup( PropSchema schema )
		{
			schema.Add( "AllowBaby", new BooleanPlug( "Allow Aging from Baby" ) );
			schema.Add( "AllowToddler", new BooleanPlug( "Allow Aging from Toddler" ) );
			schema.Add( "AllowChild", new BooleanPlug( "Allow Aging from Child" ) );
			schema.Add( "AllowTeen", new BooleanPlug( "Allow Aging from Teen" ) );
			schema.Add( "AllowYoungAdult", new BooleanPlug( "Allow Aging from Young Adult" ) );
			schema.Add( "AllowAdult", new BooleanPlug( "Allow Aging from Adult" ) );
			schema.Add( "AllowElder", new BooleanPlug( "Allow Aging from Elder" ) );
		}
	}
}
