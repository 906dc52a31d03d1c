/*
 * Defines a test condition on who owns the active lot, exported into a lot_owner variant. Run
 * writes a key only for an unchecked include or owns flag, or for a checked Inverted flag. So with
 * IncludeBusinessLots, IncludeRentedLots and OwnsLot left checked and Inverted unchecked, only the
 * participant is exported, under subject.
 */
using Constructor;
using Constructor.Components;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Attributes;
using Constructor.Interfaces;
using Constructor.HelpPages;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Location
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class LotOwnerTest : StandardCompoPlug , ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Lot Owner Test";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple( "Tests who the owner of the active lot is." );
        public override string GroupLabel { get; } = "Location";
        public override bool AllowMultiple { get; } = true;

        protected override void OnSetup(PropSchema schema)
        {
            // The participant item defaults to ActiveHousehold, unlike LocationTest, which uses
            // the parameterless item.
            schema.Add( ParticipantUtil.CreateParticipantSchemaItem( "ActiveHousehold" ) );

            schema.Add(
                "IncludeBusinessLots" ,
                new BooleanPlug( "Include Business Lots" , true )
            );

            schema.Add(
                "IncludeRentedLots" ,
                new BooleanPlug( "Include Rented Lots" , true )
            );

            schema.Add(
                "Inverted" ,
                new BooleanPlug()
                {
                    Label = "Inverted" ,
                    HelpInfo = HelpInfo.CreateSimple( "If checked, the test will pass when it would usually fail, and fail when it would usually pass." )
                }
            );

            // OwnsLot and Inverted map to separate keys, owns_lot and invert, and Run writes each
            // one independently. Checking Inverted while unchecking OwnsLot therefore writes both
            // invert True and owns_lot False.
            schema.Add(
                "OwnsLot",
                new BooleanPlug("Owns Lot?", true)
                {
                    HelpInfo = HelpInfo.CreateSimple( "If unchecked, the test will pass if the participant is NOT the owner of the lot.")
                }
            );
        }

        /// <summary>
        /// parameter must be a non-null TestConExportParams, or the cast or the AutoParticipant
        /// read throws.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter)
        {
            return new NewExportScript() { AutoParticipant = ((TestConExportParams) parameter).AutoParticipant };
        }

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.AddVariant<TunableTuple>("lot_owner");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Each include flag is only ever written as False. Leaving it checked, which
                // matches its plug default of true, writes nothing.
                if ( ! PropGetter.GetValueAsBool( Compo , "IncludeBusinessLots" ) )
                {
                    testTunable.Set<TunableBasic>( "consider_business_lot_as_owned" , "False" );
                }

                if ( ! PropGetter.GetValueAsBool( Compo , "IncludeRentedLots" ) )
                {
                    testTunable.Set<TunableBasic>( "consider_rented_lot_as_owned" , "False" );
                }

                // Inverted is the one flag here exported when checked, as invert True.
                if ( PropGetter.GetValueAsBool( Compo , "Inverted" ) )
                {
                    testTunable.Set<TunableBasic>( "invert" , "True" );
                }

                if ( ! PropGetter.GetValueAsBool( Compo , "OwnsLot" ) )
                {
                    testTunable.Set<TunableBasic>( "owns_lot" , "False" );
                }


                ParticipantUtil.HandleParticipantPropExport(
                    this ,
                    testTunable ,
                    "subject" ,
                    "Participant" ,
                    AutoParticipant
                );
            }
        }
    }
}
