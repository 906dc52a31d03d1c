/*
 * Exports a test condition as an organization_membership_test variant in the test list. Its
 * subject is taken from the Participant property.
 */
using Constructor.Attributes;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Shared;

namespace StandardContent.TestConditions.University
{
	public class OrganizationTest : TestConditionPlugBase
	{
		public override string GroupLabel { get; } = "University";
		public override string Label { get; } = "University Organization Test";

		protected override void OnSetup( PropSchema schema )
		{
			schema.Add( ParticipantUtil.CreateParticipantSchemaItem( null, "Participant", "Participant",
				"The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)." ) );
		}

		public override TunableTuple GetTestTuple(ExportScriptParams args)
		{
			// args.Tun must be the test list; any other part type throws InvalidCastException.
			return ((TunableList)args.Tun).AddVariant<TunableTuple>( "organization_membership_test" );
		}

		protected override void OnExportTestCondition(ExportScriptParams args, TunableTuple tunableTuple, string autoParticipant)
		{
			// The participant goes under the tuple's subject key, and the auto participant from
			// the list's export params is passed along with it.
			ParticipantUtil.HandleParticipantPropExport( args, tunableTuple, "subject", "Participant", autoParticipant );
		}
	}
}
