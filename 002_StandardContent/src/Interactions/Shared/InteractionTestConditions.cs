/*
 * Component that exports a collection of test condition set references into the interaction's
 * tests list. TestConditionListUtil builds the Values schema item, with help text describing the
 * rule that any one set passing is enough. OnExport hands that collection, and a
 * TestConExportParams over the tests list, back to the same util.
 */
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.TestConditions;
using Constructor.Tuning;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.Interfaces;
using Constructor.Components;

namespace StandardContent.Interactions.Shared
{
    public class InteractionTestConditions : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Test Condition Sets";
        public override string GroupLabel { get; } = "Test Conditions";
        public void OnExport(ExportScriptParams args, object parameter)
        {
            TunableList list = args.Tun.Get<TunableList>("tests");
            TestConditionListUtil.OnExport(args.Compo.GetCollection("Values", true), 
                new TestConExportParams(list));
        }
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>("Values", 
                "At least one test condition set must pass to take effect. Only one set is required" 
                + " to pass, but all conditions within that set must pass.", true));
        }
    }
}
