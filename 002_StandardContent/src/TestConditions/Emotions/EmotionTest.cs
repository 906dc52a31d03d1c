/*
 * Defines a test-condition component, accepted by TestConditionSet, that checks a participant's
 * emotion. The schema offers a participant, an emotion reference whose presets come from the Mood
 * directory, and a Disallow flag. The export script adds a mood variant, writes disallow only when
 * the flag is set, writes the emotion object under mood, and exports the participant under who.
 */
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

namespace StandardContent.TestConditions.Emotions
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class EmotionTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Emotion Test";
        public override string GroupLabel { get; } = "Emotions";
        public override bool AllowMultiple { get; } = true;

        public ExportScript GetExportScript ( Component component , object parameter = null )
        {
            // The same precondition holds as in the other tests: parameter must be a non-null
            // TestConExportParams, otherwise the cast or the AutoParticipant read throws.
            return new NewExportScript() { AutoParticipant = ( ( TestConExportParams ) parameter ).AutoParticipant};
        }

        protected override void OnSetup ( PropSchema schema )
        {
            schema.Add( ParticipantUtil.CreateParticipantSchemaItem () );
            
            schema.Add(
                new RefSchemaItemCreator( "Emotion" )
                {
                    Label = "Emotion" ,
                    DefaultType = RefTypes.Input ,
                    PresetDirs = { "Mood" }
                }
            );

            schema.Add(
                "Disallow",
                new BooleanPlug()
                {
                    Label = "Disallow" ,
                    HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("If checked, the test will pass if the Sim does not have the emotion. If unchecked, the test will pass if the Sim does have it.")
                }
            );
        }

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable ()
            {
                return Tuning.AddVariant<TunableTuple>("mood");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // disallow is written only when the box is checked. When it is unchecked, nothing
                // is written, so the key is absent rather than set to False.
                if ( PropGetter.GetValueAsBool( Compo , "Disallow" ) )
                {
                    testTunable.Set<TunableBasic>( "disallow" , "True" );
                }

                // The value comes from the Emotion reference item added in OnSetup. It is written
                // under the lowercase key mood, which has the same name as the variant itself.
                testTunable.Set<TunableBasic>(
                    "mood" ,
                    PropGetter.GetObject(
                        Compo ,
                        "Emotion"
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
