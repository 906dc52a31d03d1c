/*
 * Defines a test-condition component that checks whether a collection is complete for a
 * participant. The editor schema holds a participant item and a free-text collection ID. On
 * export, the nested script adds a collection_test variant and writes the ID as the
 * collection_type enum. It always sets complete_collection to True and then writes the participant
 * under who.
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
using StandardContent.Shared;

namespace StandardContent.TestConditions.Collections
{
    public class CollectionCompleteTest : StandardCompoPlug , ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Collection Complete Test";
        public override string GroupLabel { get; } = "Collections";
        public override bool AllowMultiple { get; } = true;

        /// <summary>
        /// parameter must be a TestConExportParams. A null parameter (the default) makes reading
        /// AutoParticipant throw NullReferenceException, and any other type throws
        /// InvalidCastException. The flag is handed to the script so that Run can pass it on to the
        /// participant export.
        /// </summary>
        public ExportScript GetExportScript ( Component component , object parameter = null )
        {
            return new NewExportScript() { AutoParticipant = ( ( TestConExportParams ) parameter ).AutoParticipant};
        }

        protected override void OnSetup ( PropSchema schema )
        {
            schema.Add ( ParticipantUtil.CreateParticipantSchemaItem () );

            schema.Add(
                "CollectionId",
                new StringPlug( "Collection ID" )
                {
                    DefaultValue = "Unidentified"
                }
            );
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

                testTunable.Set<TunableBasic>( "complete_collection" , "True" );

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
