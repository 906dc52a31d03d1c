/*
 * Defines a test-condition component that checks whether a participant is running, or with
 * TestForNotRunning is not running, any of a list of interactions. Two export paths build the same
 * test. OnExport writes into the tuple returned by TestConditionSet.GetTestTunable and lists the
 * Interactions references under affordances. NewExportScript adds a user_running_interaction
 * variant and hands the Interactions collection to PropertyMethods.ExportCollectionCompos. Both
 * paths set test_for_not_running only when the box is checked, and both write the participant
 * under participant rather than who.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions;
using StandardContent.Shared;
using StandardContent.Shared.ListValues;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Components.Templates;

namespace StandardContent.TestConditions.Interactions
{
    [ AcceptedByElement ( typeof ( TestConditionSet ) ) ]
    public class InteractionTest : StandardCompoPlug , IExportableTuningCompo
    {
        public override string Label { get; } = "Interaction Running Test";
        public override string GroupLabel { get; } = "Interactions";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if the Sim is currently running one of the specified interactions.");

        public override bool AllowMultiple
        {
            get { return true; }
        }

        public ExportScript GetExportScript ( Component component , object parameter )
        {
            // This overload has no default for parameter, but parameter must still be a non-null
            // TestConExportParams or reading AutoParticipant throws.
            return new NewExportScript() { AutoParticipant = ( ( TestConExportParams ) parameter ).AutoParticipant};
        }

        /// <summary>
        /// OnExport repeats the script's work directly on args and reads AutoParticipant through
        /// the same cast of parameter. Changes to one path have to be mirrored in the other for the
        /// two exports to stay alike.
        /// </summary>
        public void OnExport ( ExportScriptParams args , object parameter )
        {
            var test = TestConditionSet.GetTestTunable(args.Tun, "user_running_interaction");

            // On this path the interactions become a list of reference strings, whereas the script
            // path leaves per-item export to ExportCollectionCompos.
            test.ListReferenceExportStrings
            (
                "affordances",
                PropGetter.GetCollection (args.Compo, "Interactions")
            );

            if ( PropGetter.GetValueAsBool( args.Compo, "TestForNotRunning"))
            {
                test.Set<TunableBasic>( "test_for_not_running" , "True" );
            }

            ParticipantUtil.HandleParticipantPropExport
            (
                 args,
                 test,
                 "participant",
                 "Participant",
                (( TestConExportParams) parameter).AutoParticipant
            );
        }

        protected override void OnSetup ( PropSchema schema )
        {
            // The participant item defaults to Actor here, unlike the parameterless overload used
            // by the collection, emotion and location tests.
            schema.Add( ParticipantUtil.CreateParticipantSchemaItem ( "Actor" ) );

            schema.Add (
                "Interactions", 
                InteractionValue.CreatePlug( true ) 
            );

            schema.Add ( 
                "TestForNotRunning" ,
                new BooleanPlug ( "Test For Not Running" , false  )
                {
                    HelpInfo = HelpInfo.CreateSimple ("If checked, the test will pass if the Sim is NOT running one of the interactions.")
                }
            );
        }

        /// <summary>
        /// Describes a single list entry: one interaction reference stored under Value, with
        /// presets from the Interaction directory and ShouldAutoBuild set on the reference itself.
        /// </summary>
        public class Value : ListValueComponentPlug
        {
            protected override void OnSetup ( PropSchema schema )
            {
                schema.Add ( new RefSchemaItemCreator ( "Value" )
                {
                    DefaultType = RefTypes.Input,
                    PresetDirs = { "Interaction" },
                    ShouldAutoBuild=true
                }
                );
            }
        }

        protected class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable ()
            {
                return Tuning.AddVariant<TunableTuple> ( "user_running_interaction" );
            }

            protected override void Run ( TunableTuple testTunable )
            {
               PropertyMethods.ExportCollectionCompos(this, "Interactions", testTunable);
                // Same rule as OnExport: leaving the box unchecked writes nothing.
                if ( PropGetter.GetValueAsBool ( Compo , "TestForNotRunning" ) )
                {
                    testTunable.Set<TunableBasic>( "test_for_not_running" , "True" );
                }

                ParticipantUtil.HandleParticipantPropExport
                    (
                     this ,
                     testTunable ,
                     "participant" ,
                     "Participant" ,
                     AutoParticipant
                    );
            }
        }
    }
}
