/*
 * A career test that checks whether the participant is retired, optionally from one specific
 * career. It adds an optional Career reference to the shared career schema. Its export script
 * selects the is_retired variant of test_type and writes the career only when one is set.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Base;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Careers;

[AcceptedByElement(typeof(TestConditionSet))]
public class IsRetiredTest : CareerTestBase, ILegacyExportableTuningCompo
{
	/// <summary>
	/// These overrides return the same values that CareerTestBase already gives.
	/// </summary>
	public override bool AllowMultiple => true;

	public override string GroupLabel => "Careers";

	public override string Label => "Is Retired Test";

	public ExportScript GetExportScript(Component component, object parameter = null) =>
		new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

	protected override void SetupCareerSchema(PropSchema schema)
	{
		schema.Add(new RefSchemaItemCreator("SpecificCareer", typeof(Career))
		{
			Label = "Specific Career (Optional)",
			PresetDirs = { "Career" },
			DefaultType = Constructor.PropertyNodes.Plugs.References.RefTypes.Input
		});
	}

	protected class NewExportScript : CareerTestExportScriptBase
	{
		/// <summary>
		/// The career-specific tuple is the is_retired variant of test_type under the test tuple it
		/// is given.
		/// </summary>
		protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable) =>
			testTunable.SetVariant<TunableTuple>("test_type", "is_retired");

		protected override void RunCareer(TunableTuple careerTestTunable)
		{
			// An empty or missing reference leaves "career" unwritten, so the test is not tied to
			// one career.
			var value = Compo.GetRefString("SpecificCareer");
			if (!string.IsNullOrEmpty(value))
				careerTestTunable.Set<TunableBasic>("career", value);
		}
	}
}
