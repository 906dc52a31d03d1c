/*
 * Defines an objective that passes once the Sim's earned club points meet a threshold. The schema
 * holds a comparison choice and a numeric value, both built by ThresholdUtil. Run selects the
 * club_bucks_earned variant of objective_test and sets use_test_result completion. It then lets
 * ThresholdUtil.HandleTupleExport turn the value and comparison items into the test's threshold
 * tuple.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.Aspirations.Objectives.Types
{
	[AcceptedByElement(typeof(Objective), 0)]
	public class ClubBucksObjective : StandardCompoPlug, Constructor.Interfaces.ILegacyExportableTuningCompo
	{
		protected class BaseExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return base.Tuning.SetVariant<TunableTuple>("objective_test", "club_bucks_earned", null, null);
			}

			protected override void Run(TunableTuple testTunable)
			{
				base.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result", null);
				// The keys Value and ValueComparison must match the names registered in OnSetup.
				ThresholdUtil.HandleTupleExport(testTunable, "threshold", base.Compo.GetObject("Value", true), base.Compo.GetObject("ValueComparison", true));
			}
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim reaches a certain number of club points.");

		public override string GroupLabel => "■ Objective Types (Only One Allowed)";

		public override string Label => "Earn Club Points Objective";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			// The comparison defaults to option 1u. The value item below defaults to 1000.
			schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison", 1u, "Value (Comparison)"));
			schema.Add(ThresholdUtil.CreateValueItem("Value", 1000.0, "Value", 100, int.MinValue));
		}
	}
}
