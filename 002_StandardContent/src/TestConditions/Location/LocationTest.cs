/*
 * Defines a location test condition that can restrict a participant to the active lot or public
 * space, to outdoors or indoors, and to a venue type. Two uint-backed enums feed the option plugs.
 * At export, Run takes the location_tests tuple from the location variant and passes it to three
 * helpers in turn. Each helper reads its own property and writes only its own key:
 * is_on_active_lot, is_outside or is_venue_type. A helper whose option is Any, or whose venue
 * reference is empty, writes nothing, and the participant is exported last under subject.
 */
using System;
using Constructor;
using Constructor.Components;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Attributes;
using Constructor.Interfaces;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Location
{
    [ AcceptedByElement ( typeof ( TestConditionSet ) ) ]
    public class LocationTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        /// <summary>
        /// The switches below compare the stored option with these members cast to uint, so the
        /// members must stay in step with what the option plug stores. As declared, Any is 0,
        /// OnLotOnly is 1 and OnPublicSpaceOnly is 2.
        /// </summary>
        protected enum PublicSpaceOption : uint
        {
            Any,
            OnLotOnly,
            OnPublicSpaceOnly
        }

        protected enum IsOutsideOptions : uint
        {
            Any,
            OutsideOnly,
            InsideOnly
        }

        public override string Label { get; } = "Location/Venue Test";
        public override string GroupLabel { get; } = "Location";
        public override bool AllowMultiple { get; } = true;

        public ExportScript GetExportScript ( Component component , object parameter = null )
        {
            return new NewExportScript() { AutoParticipant = ( ( TestConExportParams ) parameter ).AutoParticipant };
        }

        protected override void OnSetup ( PropSchema schema )
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem());

            schema.Add(
                new RefSchemaItemCreator( "Venue" )
                {
                    Label = "Venue Type" ,
                    PresetDirs = { "Venue" } ,
                    DefaultType = RefTypes.Input
                }
            );

            schema.Add(
                "PublicSpaceOption" ,
                OptionPlug.CreateFromEnum
                    (
                        "Public Space Option" ,
                        typeof ( PublicSpaceOption )
                    )
            );

            // TuneOnLotOnly reads this value by the exact key OnLotTolerence. Minimum -1 keeps the
            // sentinel as the lowest accepted value.
            schema.Add(
                "OnLotTolerence" ,
                new IntegarPlug()
                {
                    DefaultValue = -1 ,
                    Label = "On Lot Tolerance (-1 = Game Default)" ,
                    Minimum = -1
                }
            );

            schema.Add(
                "IsOutside" ,
                OptionPlug.CreateFromEnum(
                   "Is Outside" ,
                   typeof ( IsOutsideOptions )
                )
            );
        }

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable ()
            {
                return Tuning.AddVariant<TunableTuple>( "location" );
            }

            protected override void Run ( TunableTuple testTunable )
            {
                // The three helpers write into this nested tuple rather than into testTunable
                // itself. Each touches a different key, so their relative order does not decide
                // what gets written.
                var locationTestsTunable = testTunable.Get<TunableTuple>( "location_tests" );

                TuneLocationTests( locationTestsTunable );
                TuneIsOutside( locationTestsTunable );
                TuneVenue( locationTestsTunable );

                // The participant key is subject here, unlike who in the collection and emotion
                // tests.
                ParticipantUtil.HandleParticipantPropExport(
                    this ,
                    testTunable ,
                    "subject" ,
                    "Participant" ,
                    AutoParticipant
                );
            }

            private void TuneIsOutside ( TunableTuple locationTestsTunable )
            {
                // The stored option is cast from object to uint. Any, and any value that matches
                // no member, falls through the switch with is_outside left untouched.
                var option = ( uint ) PropGetter.GetObject(
                    Compo ,
                    "IsOutside"
                ).Value;

                switch ( option )
                {
                    case ( uint ) IsOutsideOptions.Any:
                        break;
                    case ( uint ) IsOutsideOptions.OutsideOnly:
                        // OutsideOnly and InsideOnly both select the enabled variant of is_outside
                        // and differ only in writing True or False.
                        locationTestsTunable.SetVariant<TunableBasic>(
                            "is_outside" ,
                            "enabled" ,
                            "True"
                        );
                        break;
                    case ( uint ) IsOutsideOptions.InsideOnly:
                        locationTestsTunable.SetVariant<TunableBasic>(
                            "is_outside" ,
                            "enabled" ,
                            "False"
                        );
                        break;
                }
            }

            private void TuneLocationTests ( TunableTuple locationTestsTunable )
            {
                // nameof yields the string PublicSpaceOption. It matches the schema key only
                // because the key and the enum share that name, so renaming the enum changes the
                // key read here.
                var option = PropGetter.GetObject(
                    Compo ,
                    nameof ( PublicSpaceOption )
                );

                switch ( ( uint ) option.Value )
                {
                    case ( uint ) PublicSpaceOption.Any:
                        break;
                    case ( uint ) PublicSpaceOption.OnLotOnly:
                        TuneOnLotOnly( locationTestsTunable );
                        break;
                    case ( uint ) PublicSpaceOption.OnPublicSpaceOnly:
                        TuneOffLotOnly( locationTestsTunable );
                        break;
                }
            }

            /// <summary>
            /// Public-space-only sets is_or_is_not_on_active_lot to False and writes no tolerance,
            /// so OnLotTolerence has no effect in this mode.
            /// </summary>
            private void TuneOffLotOnly ( TunableTuple locationTestsTunable )
            {
                var isOnActive = locationTestsTunable.SetVariant<TunableTuple>( "is_on_active_lot" , "Is_or_is_not_on_active_lot" );

                isOnActive.Set<TunableBasic>( "is_or_is_not_on_active_lot" , "False" );
            }

            private void TuneOnLotOnly ( TunableTuple locationTestsTunable )
            {
                var isOnActive = locationTestsTunable.SetVariant<TunableTuple>( "is_on_active_lot" , "Is_or_is_not_on_active_lot" );

                isOnActive.Set<TunableBasic>( "is_or_is_not_on_active_lot" , "True" );

                // The tolerance is read only in on-lot mode. For example, -1 selects the
                // use_default_tolerance variant, while 3 selects explicit with the text 3 produced
                // by ToString.
                var width = PropGetter.GetValueAsInt64( Compo , "OnLotTolerence" );

                if ( width == -1 )
                {
                    isOnActive.SetVariant<TunableTuple>( "tolerance" , "use_default_tolerance" );
                }
                else
                {
                    isOnActive.SetVariant<TunableBasic>(
                        "tolerance" ,
                        "explicit" ,
                        width.ToString()
                    );
                }
            }

            /// <summary>
            /// Runs for every export; is_venue_type is enabled only when a venue reference is
            /// stored, otherwise nothing is written.
            /// </summary>
            private void TuneVenue ( TunableTuple locationTestsTunable )
            {
                var venueRef = PropGetter.GetRefString(
                    Compo ,
                    "Venue"
                );

                if ( string.IsNullOrEmpty( venueRef ) )
                {
                    return;
                }

                var venue = locationTestsTunable.SetVariant<TunableTuple>( "is_venue_type" , "enabled" );

                venue.Set<TunableBasic>(
                    "venue_type" ,
                    venueRef
                );
            }
        }
    }
}
