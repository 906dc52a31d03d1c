/*
 * Defines an objective that passes when the Sim is in a chosen career track. The schema holds one
 * CareerTrack reference. The export script selects career_track as the test_type under the
 * career_test variant of objective_test, sets use_test_result completion, and writes the reference
 * string as career_track.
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
	public class CareerTrackObjective : StandardCompoPlug, Constructor.Interfaces.ILegacyExportableTuningCompo
	{
		protected class BaseExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return base.Tuning.SetVariant<TunableTuple>("objective_test", "career_test", null, null).SetVariant<TunableTuple>("test_type", "career_track", null, null);
			}

			protected override void Run(TunableTuple testTunable)
			{
				base.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result", null);
				// Whatever GetRefString returns is written, with no check for an empty value.
				testTunable.Set<TunableBasic>("career_track", base.Compo.GetRefString("CareerTrack"), null);
			}
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim is in the specified career branch.");

		public override string GroupLabel => "■ Objective Types (Only One Allowed)";

		public override string Label => "Career Track Objective";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			// Presets come from the CareerTrack directory. The reference defaults to the Input
			// kind and uses the creator's Automatic type mode.
			schema.Add(new RefSchemaItemCreator("CareerTrack")
			{
				Label = "Career Track",
				PresetDirs = { "CareerTrack" },
				DefaultType = RefTypes.Input,
				Mode = RefSchemaItemCreator.TypeMode.Automatic
			});
		}
	}
}
