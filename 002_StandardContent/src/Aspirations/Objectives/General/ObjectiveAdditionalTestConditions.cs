/*
 * Gives an objective a list of test condition set references and exports them into the objective's
 * additional_tests tuning list. OnSetup defines the Values list. The export script hands each
 * entry to the shared collection helper, with the target list wrapped in TestConExportParams.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.TestConditions;

namespace StandardContent.Aspirations.Objectives.General
{
  [AcceptedByElement(typeof(Objective), 0)]
  public class ObjectiveAdditionalTestConditions: StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Additional Test Condition Sets";

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("These test conditions will run after the Sim does the objective task. If the test fails, the " +
                                                                          "objective won't iterate or complete. For example, if the objective is \"Work Out while Energized\", the test condition can require the Sim to be Energized while performing the objective of working out.");

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
      // The additional_tests list is fetched once from the tuning and passed in, so every entry in
      // Values exports into that one list rather than into a list of its own.
      return new RelayExportScript(script =>
        PropertyMethods.ExportCollectionCompos(script, "Values", new TestConExportParams(script.Tuning.Get<TunableList>("additional_tests")))
      );
    }
    
    protected override void OnSetup(PropSchema schema)
    {
      // Values is built by the shared test condition helper, so its entries are
      // TestConditionSetReference items with the pass rule given in the help text.
      schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>("Values", "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass.", true));
    }
  }
}
