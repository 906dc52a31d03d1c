/*
 * Exports a greeted-status test as a greeted tuple variant, filled from the single IsGreeted
 * checkbox that OnSetup defines, checked by default. GetExportScript creates the script with the
 * AutoParticipant from the export parameters, though Run writes no participant.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Misc
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class IsGreetedTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        #region Unique
        public override string Label { get; } = "Is Greeted Test";
        public override string GroupLabel { get; } = "Misc";
        public override bool AllowMultiple { get; } = true;
        #endregion
        
        public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable() => Tuning.AddVariant<TunableTuple>("greeted");

            /// <summary>
            /// Unlike the tests that write a flag only when unchecked, test_for_greeted_status is
            /// written on every export, using the string form of the checkbox returned by
            /// GetBoolValueAsString.
            /// </summary>
            protected override void Run(TunableTuple testTunable) =>
                testTunable.Set<TunableBasic>("test_for_greeted_status", Compo.GetBoolValueAsString("IsGreeted"));
        }

        protected override void OnSetup(PropSchema schema) => schema.Add("IsGreeted", new BooleanPlug("Is Greeted?", true) { HelpInfo = HelpInfo.CreateSimple("If unchecked, the test will pass if the Sim is NOT greeted.") }, null);
    }
}
