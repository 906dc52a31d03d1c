/*
 * Defines an objective that passes when the Sim holds a career, optionally a specific one, within
 * an optional level range. The schema has a career reference and two integer bounds. The export
 * script picks career_reference under career_test and sets use_test_result completion. It writes
 * only the parts the user has changed from the defaults, so an untouched objective exports the
 * broadest test.
 */
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;
using Constructor.Attributes;

namespace StandardContent.Aspirations.Objectives.Types
{
	[AcceptedByElementAttribute(typeof(Objective), 0)]
	public class CareerObjective : StandardCompoPlug, Constructor.Interfaces.ILegacyExportableTuningCompo
	{
		protected class BaseExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return base.Tuning.SetVariant<TunableTuple>("objective_test", "career_test", null, null).SetVariant<TunableTuple>("test_type", "career_reference", null, null);
			}

			protected override void Run(TunableTuple testTunable)
			{
				base.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result", null);
				string refString = base.Compo.GetRefString("SpecificCareer");
				// An empty reference leaves the career variant unset, so no specific career is
				// required.
				if (!string.IsNullOrEmpty(refString))
				{
					testTunable.SetVariant<TunableBasic>("career", "specific_career", refString, null);
				}
				int valueAsInt = base.Compo.GetValueAsInt32("LowerBound");
				int valueAsInt2 = base.Compo.GetValueAsInt32("UpperBound");
				// Lower 0 and upper -1 are the defaults and mean no bound. For example, Lower 0
				// and Upper -1 write no user_level at all. Lower 3 and Upper -1 enable user_level
				// with only lower_bound "3".
				if (valueAsInt > 0 || valueAsInt2 != -1)
				{
					TunableTuple tunableTuple = testTunable.SetVariant<TunableTuple>("user_level", "enabled", null, null);
					if (valueAsInt > 0)
					{
						tunableTuple.Set<TunableBasic>("lower_bound", valueAsInt.ToString(), null);
					}
					if (valueAsInt2 != -1)
					{
						tunableTuple.Set<TunableBasic>("upper_bound", valueAsInt2.ToString(), null);
					}
				}
			}
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim has a certain career and is within the specified level range. This does not take into the account the career branch: if you want to test for that, you'll need to add an \"Additional Test Condition Set\" component.");

		public override string GroupLabel => "■ Objective Types (Only One Allowed)";

		public override string Label => "Career Objective";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(new RefSchemaItemCreator("SpecificCareer")
			{
				Label = "Specific Career (optional)",
				PresetDirs = { "Career" },
				DefaultType = RefTypes.Input
			});
			// Run treats 0 as unset, since it only exports values above 0.
			schema.Add("LowerBound", new IntegarPlug
			{
				Label = "Lower Bound",
				Minimum = 0,
				DefaultValue = 0
			}, null);
			// -1 is the value Run checks for. Any other value, including 0, is exported as
			// upper_bound.
			schema.Add("UpperBound", new IntegarPlug
			{
				Label = "Upper Bound (-1 = auto)",
				Minimum = -1,
				DefaultValue = -1
			}, null);
		}
	}
}
