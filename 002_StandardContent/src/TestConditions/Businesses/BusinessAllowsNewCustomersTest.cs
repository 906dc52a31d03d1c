/*
 * Tests whether a business accepts new customers. Its single boolean setting defaults to checked.
 * On export it adds a business_allows_new_customers variant and writes the boolean into it.
 */
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Businesses
{
public class BusinessAllowsNewCustomersTest : StandardCompoPlug, ILegacyExportableTuningCompo
{
	public override bool AllowMultiple => true;
	public override string GroupLabel => "Businesses";
	public override string Label => "Business Allows New Customers Test";

	public ExportScript GetExportScript(Component component, object parameter = null) =>
		new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

	protected override void OnSetup(PropSchema schema)
	{
		// The constructor takes the label and a default of true, so a new compo tests that new
		// customers are allowed.
		schema.Add("AllowsNewCustomers", new BooleanPlug("Allows New Customers?", true)
		{
			HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("If checked, the test will pass if the business allows new customers.")
		});
	}

	public class NewExportScript : TestConditionExportScript
	{
		protected override TunableTuple GetTestTunable() =>
			Tuning.AddVariant<TunableTuple>("business_allows_new_customers");

		protected override void Run(TunableTuple testTunable)
		{
			// Written on every export, whether checked or not, as the boolean's string form.
			testTunable.Set<TunableBasic>("business_allows_new_customers", Compo.GetBoolValueAsString("AllowsNewCustomers"));
		}
	}
}
}
