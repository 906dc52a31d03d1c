/*
 * Links a situation goal to a separate test condition set element and copies that set's tests into
 * the goal's _post_tests list on export. The schema holds one reference, Value, restricted to
 * TestConditionSet. The build script generates the referenced element, and the export script later
 * resolves the same reference and lets the set's own plug write its conditions.
 */
namespace StandardContent.SituationGoals.TestConditions {
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Scripts.StandardMethods;
    using Constructor.HelpPages;
    using Constructor.Elements;
    using Constructor.NodeBases;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Scripts.StandardExportScripts;
    using Constructor.Tuning;
    using StandardContent.TestConditions;
    using System.Xml.Serialization;

    [AcceptedByElement(typeof(SituationGoal))]
    public class SituationGoalPostTests : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo {
        // Methods
        public BuildScript GetBuildScript(Component component, object parameter) => 
            new RelayBuildScript(script => ElementMethods.GenerateElement(script.Compo, "Value", null));

        public ExportScript GetExportScript(Component component, object parameter = null) => 
            new RelayExportScript(
                delegate(ExportScript script) {
                    component.GetNearestAncestor<Constructor.Elements.Element>(false);
                    Constructor.Elements.Element referencedElement = GeneratedElementGetter.GetReferencedElement(PropertyMethods.GetObjectProp(component, "Value", true));
                    // The cast relies on the schema restricting Value to TestConditionSet.
                    TestConditionSet plug = (TestConditionSet)referencedElement.Plug;
                    // The same list is passed both directly and wrapped in TestConExportParams, so
                    // the set's conditions end up in _post_tests.
                    TunableList option = script.Tuning.Get<TunableList>("_post_tests");
                    TestConExportParams param = new TestConExportParams(option);
                    plug.ExportTestCons(referencedElement, option, param);
                });

        protected override void SetupSchema(PropSchema schema) {
            schema.Add(new RefSchemaItemCreator("Value", typeof(TestConditionSet)) { Label = "Value" });
        }

        // Properties
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("After the Sim does the goal, it will only qualify as completed if these test conditions pass.");

        public override string Label { get; } = "Post Test Condition Set";
    }
}
