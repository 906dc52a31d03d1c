/*
 * Component accepted by social, mixer, immediate and super interactions that references a
 * TestConditionSet element. On export, it writes that set's test conditions into the interaction's
 * test_globals list. The schema item auto-builds the referenced element. The relay export script
 * resolves the reference and hands the list to the set's ExportTestCons.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using StandardContent.Interactions.Immediate;
using StandardContent.Interactions.Mixer;
using StandardContent.Interactions.Social;
using StandardContent.Interactions.Super;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using StandardContent.TestConditions;
using Constructor.Interfaces;
using Constructor.Utilities;

namespace StandardContent.Interactions.Shared
{    
    [AcceptedByElement(typeof(SocialInteraction))]
    [AcceptedByElement(typeof(MixerInteraction))]
    [AcceptedByElement(typeof(ImmediateInteraction))]
    [AcceptedByElement(typeof(SuperInteraction))]
    public class InteractionGlobalTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Global Test Condition Set";

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value", typeof(TestConditionSet))
            {
                Label = "Value",
                ShouldAutoBuild = true
            });
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                Element reference = RefPlug.GetReferencedElement(component.GetObject("Value"));
                // With no referenced element, or one without a plug, nothing is exported and
                // test_globals is left untouched.
                if (reference?.Plug == null) { return; }

                var list = script.Tuning.Get<Constructor.Tuning.TunableList>("test_globals");
                var compo = component.GetParentElement();

                // The cast requires the referenced plug to be a TestConditionSet, which is the
                // type the Value reference schema is created with.
                TestConditionSet condition = (TestConditionSet)reference.Plug;
                
                TestConExportParams conParams = new TestConExportParams(list);
                condition.ExportTestCons(reference, list, conParams);
            });
        }
    }
}
