/*
 * Adds extra test condition sets to an objective, which are checked after its task is done. The
 * build step creates a component for each entry in the Values collection. The export step writes
 * each of those components into the objective's additional_tests list through test condition
 * export parameters.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.TestConditions;

namespace StandardContent.Objectives.General
{
	[AcceptedByElement(typeof(Objective))]
	public class ObjectiveAdditionalTestConditions : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo
	{
		public override string Label { get; } = "Additional Test Condition Sets";

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("These test conditions will run after the Sim does the objective task. If the test fails, the objective won't iterate or complete. For example, if the objective is \"Work Out while Energized\", the test condition can require the Sim to be Energized while performing the objective of working out.");

		public BuildScript GetBuildScript(Component component, object parameter)
		{
			return new RelayBuildScript(delegate(BuildScript script)
			{
				// Creates the components for every item in Values; the export step later walks
				// those same components.
				PropertyMethods.BuildCollectionCompos(script, "Values");
			});
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(delegate(ExportScript script)
			{
				// All the sets share this one list, which reaches them through the export
				// parameters.
				TunableList listTunable = script.Tuning.Get<TunableList>("additional_tests");
				PropertyMethods.ExportCollectionCompos(script, "Values", new TestConExportParams(listTunable));
			});
		}

		protected override void SetupSchema(PropSchema schema)
		{
			// Each entry is a TestConditionSetReference, and the text passed here is the guidance
			// shown with the list.
			schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>("Values", "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass."));
		}
	}
}
