/*
 * Buff component holding a list of test condition set references that gate the buff's proximity
 * detection. Build asks each entry in the Values collection to build itself. Export opens the
 * "proximity_tests" option of the "proximity_detection_tests" variant and has each entry write
 * into that list. The schema text states the rule: one set passing is enough, but every condition
 * inside that set must pass.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Buffs;
using StandardContent.TestConditions;

namespace StandardContent.Buffs.SpecialCases
{
    [AcceptedByElement(typeof(Buff), 0)]
    public class ProximityDetectionTests : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Special Cases";
        public override string Label { get; } = "Proximity Detection Tests";

        public override BuildScript GetBuildScript(Component component, object parameter)
        {
            return new Constructor.Scripts.StandardExportScripts.RelayBuildScript(script =>
            {
                PropertyMethods.BuildCollectionCompos(component, "Values", null);
            });
        }
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new Constructor.Scripts.StandardExportScripts.RelayExportScript(script =>
            {
                // The list is created before the collection export, so every entry appends into
                // this one list rather than creating its own.
                TunableList tunableTestCons = script.Tuning.SetVariant<TunableList>("proximity_detection_tests", "proximity_tests", null);       
                // The same list is passed both as the target and inside the export params.
                // TargetSim is named as the automatic participant for the exported conditions.
                PropertyMethods.ExportCollectionCompos(component, "Values", tunableTestCons, null, new TestConExportParams(tunableTestCons) { AutoParticipant = "TargetSim" });
            });
        }
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>("Values", "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass.", false));
        }
    }
}
