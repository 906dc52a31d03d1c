/*
 * Tests whether the active lot's business star rating falls within a range. The schema has integer
 * lower and upper bounds clamped to 0–5. On export the script writes a "test" variant of
 * star_rating under a business_settings variant. It adds a bound only when it narrows the full
 * range.
 */
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Businesses
{
public class BusinessStarRatingTest : StandardCompoPlug, ILegacyExportableTuningCompo
{
	public override bool AllowMultiple => true;
	public override string GroupLabel => "Businesses";
	public override string Label => "Business Star Rating Test";
	public override HelpInfo CompoHelp => HelpInfo.CreateSimple("Tests if the business on the active lot is of the specified star rating.");

	public ExportScript GetExportScript(Component component, object parameter = null) =>
		new NewExportScript { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };

	protected override void OnSetup(PropSchema schema)
	{
		schema.Add("LowerBound", new IntegarPlug()
		{
			Label = "Lower Bound",
			Minimum = 0,
			Maximum = 5,
			DefaultValue = 0
		});
		schema.Add("UpperBound", new IntegarPlug()
		{
			Label = "Upper Bound",
			Minimum = 0,
			Maximum = 5,
			DefaultValue = 5
		});
	}

	protected class NewExportScript : TestConditionExportScript
	{
		protected override TunableTuple GetTestTunable() =>
			Tuning.AddVariant<TunableTuple>("business_settings");

		protected override void Run(TunableTuple testTunable)
		{
			// The star_rating "test" variant is created even when neither bound is written below.
			var starRating = testTunable.SetVariant<TunableTuple>("star_rating", "test");
			var lowerBound = Compo.GetValueAsInt32("LowerBound");
			// A bound is omitted when it equals the range edge. For example, Lower 3 and Upper 5
			// writes only lower_bound 3, and the defaults 0 and 5 leave the tuple empty. Nothing
			// checks that lower is at most upper.
			if (lowerBound > 0)
				starRating.Set<TunableBasic>("lower_bound", lowerBound.ToString());
			var upperBound = Compo.GetValueAsInt32("UpperBound");
			if (upperBound < 5)
				starRating.Set<TunableBasic>("upper_bound", upperBound.ToString());
		}
	}
}
}
