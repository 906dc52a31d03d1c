/*
 * Defines a test-condition component that compares a collection against an amount using a chosen
 * comparison. The schema adds a participant item, a collection ID string, and a comparison item
 * and an amount item built by ThresholdUtil. The export script fills a collection_test variant
 * with the ID as collection_type, the amount and comparison under threshold, and the participant
 * under who. It uses the same collection_test variant as the collection-complete test, but writes
 * threshold where that test writes complete_collection.
 */
using System;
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
using StandardContent.Shared;

namespace StandardContent.TestConditions.Collections
{
    public class CollectionItemsTest : StandardCompoPlug , ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Collection Items Test";
        public override string GroupLabel { get; } = "Collections";
        public override bool AllowMultiple { get; } = true;

        public ExportScript GetExportScript ( Component component , object parameter = null )
        {
            return new NewExportScript() { AutoParticipant = ( ( TestConExportParams ) parameter ).AutoParticipant};
        }

        protected override void OnSetup ( PropSchema schema )
        {
            schema.Add( ParticipantUtil.CreateParticipantSchemaItem () );

            // The ID is free text that defaults to Unidentified. Nothing here validates it before
            // Run writes it into the collection_type enum.
            schema.Add(
                "CollectionId",
                new StringPlug( "Collection ID" )
                {
                    DefaultValue= "Unidentified"
                }
            );

            schema.Add( ThresholdUtil.CreateComparisonItem ("Comparison") );

            schema.Add( ThresholdUtil.CreateValueItem ("Amount") );
        }

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable ()
            {
                return Tuning.AddVariant<TunableTuple>( "collection_test" );
            }

            protected override void Run ( TunableTuple testTunable )
            {
                testTunable.Set<TunableEnum>(
                    "collection_type" ,
                    PropGetter.GetObject(
                        Compo ,
                        "CollectionId"
                    )
                );

                // The arguments go amount first and comparison second, the reverse of the order
                // the schema adds them. Keep this order when editing, so that each value lands in
                // its own slot of threshold.
                ThresholdUtil.HandleTupleExport(
                    testTunable ,
                    "threshold" ,
                    PropGetter.GetObject(
                        Compo ,
                        "Amount"
                    ) ,
                    PropGetter.GetObject(
                        Compo ,
                        "Comparison"
                    )
                );

                ParticipantUtil.HandleParticipantPropExport(
                    this ,
                    testTunable ,
                    "who" ,
                    "Participant" ,
                    AutoParticipant
                );
            }
        }
    }
}
