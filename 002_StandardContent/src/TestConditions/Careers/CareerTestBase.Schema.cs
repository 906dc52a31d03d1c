/*
 * Holds the schema half shared by the career tests. Every subclass gets a participant selector and
 * an Inverted checkbox, then adds its own items through SetupCareerSchema.
 */
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Careers;

public abstract partial class CareerTestBase : StandardCompoPlug
{
	public override bool AllowMultiple => true;

	public override string GroupLabel => "Careers";

	protected override void OnSetup(PropSchema schema)
	{
		schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
		schema.Add("Inverted", new BooleanPlug()
		{
			Label = "Inverted",
			HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("If checked, the test will pass if the Sim does NOT meet the requirements.")
		});
		// Called last, so the shared items come before the subclass's own in the schema.
		SetupCareerSchema(schema);
	}
}
