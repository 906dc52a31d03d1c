/*
 * Tests whether it is currently the participant's work hours. The schema holds a participant and
 * two booleans, "during work hours", which defaults to checked, and "ignore time off". Export adds
 * a during_work_hours variant and writes the subject. It then writes each flag only when it
 * differs from what the tuning is given when left unset.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Careers
{
[AcceptedByElement(typeof(TestConditionSet))]
public class IsDuringWorkHoursTest : StandardCompoPlug, ILegacyExportableTuningCompo
{
	public override bool AllowMultiple => true;
	public override string GroupLabel => "Careers";
	public override string Label => "Is During Work Hours Test";

	public ExportScript GetExportScript(Component component, object parameter = null) =>
		new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

	protected override void OnSetup(PropSchema schema)
	{
		schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
		schema.Add("IsDuringWorkHours", new BooleanPlug("During Work Hours?", true)
		{
			HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("If unchecked, the test will pass if NOT during work hours.")
		});
		schema.Add("IgnoreTimeOff", new BooleanPlug()
		{
			Label = "Ignore Time Off",
			HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("If checked and it is the Sim's work hours, the test will pass even if the Sim is on PTO or a sick day.")
		});
	}

	public class NewExportScript : TestConditionExportScript
	{
		protected override TunableTuple GetTestTunable() =>
			Tuning.AddVariant<TunableTuple>("during_work_hours");

		protected override void Run(TunableTuple testTunable)
		{
			ParticipantUtil.HandleParticipantPropExport(this, testTunable, "subject", "Participant", AutoParticipant);

			// Checked means fail_if_taking_day_off_during_work is set to False, so PTO or a sick
			// day no longer fails the test.
			if (Compo.GetValueAsBool("IgnoreTimeOff"))
                testTunable.Set<TunableBasic>("fail_if_taking_day_off_during_work", "False");
			// Only the unchecked case writes is_during_work False. With both defaults the tuple
			// holds only the subject.
			if (!Compo.GetValueAsBool("IsDuringWorkHours"))
				testTunable.Set<TunableBasic>("is_during_work", "False");
		}
	}
}
}
