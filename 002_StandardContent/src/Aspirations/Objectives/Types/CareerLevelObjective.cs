/*
 * Defines an objective that passes when the Sim's career level matches a chosen Career_Level
 * reference. The schema holds that single reference. The export script nests career_level inside
 * the career_test variant of objective_test, sets use_test_result completion, and writes the
 * reference string into the test tuple.
 */
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Attributes;

namespace StandardContent.Aspirations.Objectives.Types
{
	[AcceptedByElementAttribute(typeof(Objective), 0)]
	public class CareerLevelObjective : StandardCompoPlug, Constructor.Interfaces.ILegacyExportableTuningCompo
	{
		protected class BaseExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				// Selects two variant levels: objective_test becomes career_test, then its
				// test_type becomes career_level, and the inner tuple is the one returned.
				return base.Tuning.SetVariant<TunableTuple>("objective_test", "career_test", null, null).SetVariant<TunableTuple>("test_type", "career_level", null, null);
			}

			protected override void Run(TunableTuple testTunable)
			{
				base.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result", null);
				// Whatever GetRefString returns is written, with no check for an empty value.
				testTunable.Set<TunableBasic>("career_level", base.Compo.GetRefString("CareerLevel"), null);
			}
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim is at EXACTLY the specified career level, as defined by the Career_Level resource.");

		public override string GroupLabel => "■ Objective Types (Only One Allowed)";

		public override string Label => "Career Level Objective";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			// Input is the default reference kind, and the presets are drawn from the CareerLevel
			// directory.
			schema.Add(new RefSchemaItemCreator("CareerLevel")
			{
				Label = "Career Level",
				PresetDirs = { "CareerLevel" },
				DefaultType = RefTypes.Input
			});
		}
	}
}
