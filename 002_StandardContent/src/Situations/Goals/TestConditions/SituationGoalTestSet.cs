/*
 * Provides two situation goal components that each point at a separate test condition set element.
 * On export, each one resolves its `Value` reference to the referenced element and casts that
 * element's plug to `TestConditionSet`. It then fetches its target list from the goal's tuning and
 * asks the set to export its conditions into that list. The two classes differ only in the list
 * they fill, `_post_tests` or `_pre_tests`, and in their help text.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.TestConditions;

namespace StandardContent.Situations.Goals.TestConditions
{
    [AcceptedByElement(typeof(SituationGoal))]
    public class SituationGoalPostTests : StandardCompoPlug, IExportableTuningCompo
    {

        public void OnExport(ExportScriptParams args, object parameter)
        {
            var parentelement = args.Compo.GetParentElement();
            // `Value` holds a reference, and this turns it into the element it points to. The
            // schema in `OnSetup` limits that reference to `TestConditionSet` elements, which is
            // what lets the cast on the next line succeed.
            Element conpre = RefPlug.GetReferencedElement(PropGetter.GetObject(args.Compo, "Value"));
            var conParent = (TestConditionSet)conpre.Plug;
            // The existing `_post_tests` list is fetched rather than created, and the same list
            // object is passed both directly and wrapped in `TestConExportParams`.
            var targetTestsCollection = args.Tun.Get<TunableList>("_post_tests");
            TestConExportParams targs = new TestConExportParams(targetTestsCollection);
            conParent.ExportTestCons(conpre, targetTestsCollection, targs);
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The reference is restricted to `TestConditionSet`, and `ShouldAutoBuild` is set on
            // the reference item.
            schema.Add(new RefSchemaItemCreator("Value", typeof(TestConditionSet))
            {
                Label = "Value",
                ShouldAutoBuild = true
            });
        }
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("After the Sim does the goal, it will only qualify as completed if these test conditions pass.");
        public override string Label { get; } = "Post Test Condition Set";
    }

    [AcceptedByElement(typeof(SituationGoal))]
    public class SituationGoalPreTests : StandardCompoPlug, IExportableTuningCompo
    {

        public void OnExport(ExportScriptParams args, object parameter)
        {
            var parentelement = args.Compo.GetParentElement();
            // Follows the same steps as the post-test export, but the conditions end up in the
            // `_pre_tests` list.
            Element conpre = RefPlug.GetReferencedElement(PropGetter.GetObject(args.Compo, "Value"));
            var conParent = (TestConditionSet)conpre.Plug;
            var targetTestsCollection = args.Tun.Get<TunableList>("_pre_tests");
            TestConExportParams targs = new TestConExportParams(targetTestsCollection);
            conParent.ExportTestCons(conpre, targetTestsCollection, targs);
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value", typeof(TestConditionSet))
            {
                Label = "Value",
                ShouldAutoBuild = true
            });
        }
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("These test conditions must pass for the goal to be selected as a whim or event goal.");
        public override string Label { get; } = "Pre Test Condition Set";
    }
}
