/*
 * Gives the holiday variant its own label for test condition sets.
 */
namespace StandardContent.TestConditions
{
	public class HolidayTestConditionSet : TestConditionSet
	{
		public override string Label { get; } = "Holiday Tradition Test Condition Set";
	}
}
