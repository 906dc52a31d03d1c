/*
 * Links a situation goal to a test condition set whose tests are written into the goal's
 * _pre_tests list. According to its help text, that list decides whether the goal can be chosen as
 * a whim or event goal at all. A single Value reference to a TestConditionSet is generated at
 * build time, and at export it is resolved back to its element, whose plug exports its conditions
 * into that list.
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

    [AcceptedByElement(typeof(SituationGoal))]
    public class SituationGoalPreTests : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo {
        // Methods
        public BuildScript GetBuildScript(Component component, object parameter) =>
            new RelayBuildScript(script => ElementMethods.GenerateElement(script.Compo, "Value", null));

        public ExportScript GetExportScript(Component component, object parameter = null) => 
            new RelayExportScript(delegate(ExportScript script) {
                component.GetNearestAncestor<Constructor.Elements.Element>(false);
                Constructor.Elements.Element referencedElement = GeneratedElementGetter.GetReferencedElement(PropertyMethods.GetObjectProp(component, "Value", true));
                // The cast relies on the schema restricting Value to TestConditionSet.
                TestConditionSet plug = (TestConditionSet)referencedElement.Plug;
                TunableList option = script.Tuning.Get<TunableList>("_pre_tests");
                TestConExportParams param = new TestConExportParams(option);
                // The set's own plug exports each of its conditions into _pre_tests, with the same
                // list also wrapped in the parameters object.
                plug.ExportTestCons(referencedElement, option, param);
            });

        protected override void SetupSchema(PropSchema schema) {
            schema.Add(new RefSchemaItemCreator("Value", typeof(TestConditionSet)) { Label = "Value" });
        }

        // Properties
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("These test conditions must pass for the goal to be selected as a whim or event goal.");

        public override string Label { get; } = "Pre Test Condition Set";
    }
}
