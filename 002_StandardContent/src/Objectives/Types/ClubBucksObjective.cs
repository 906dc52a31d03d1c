/*
 * Defines an objective type that passes once the Sim's club points meet a threshold, built from a
 * comparison (default greater-or-equal) and a value (default 1000). The export script selects the
 * club_bucks_earned test and sets completion to use_test_result. It then hands both properties to
 * ThresholdUtil, which fills the test's threshold tuple.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;
using System;

namespace StandardContent.Objectives.Types
{
	[AcceptedByElement(typeof(Objective))]
	public class ClubBucksObjective : StandardCompoPlug, IExportableTuningCompo
	{
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim reaches a certain number of club points.");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Earn Club Points Objective";

        public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison", ComparisonOption.GreaterOrEqual, "Value (Comparison)"));
			schema.Add(ThresholdUtil.CreateValueItem("Value", 1000, "Value", 100));
		}

		public ClubBucksObjective() { }

		protected class NewExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning.SetVariant<TunableTuple>("objective_test", "club_bucks_earned");
			}

			protected override void Run(TunableTuple testTunable)
			{
				// Set as a plain variant with no tuple, so unlike the iteration-based types no
				// count is written.
				Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
				ThresholdUtil.HandleTupleExport(testTunable, "threshold", PropertyMethods.GetObjectProp(Compo, "Value"), PropertyMethods.GetObjectProp(Compo, "ValueComparison"));
			}
		}
	}
}
