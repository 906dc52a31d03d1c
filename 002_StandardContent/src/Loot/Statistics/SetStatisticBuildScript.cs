/*
 * Shared build step for the min, max and exact-value statistic actions: generates the referenced
 * statistic, then handles test conditions.
 */
using Constructor.Components;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.Loot.Statistics;

namespace StandardContent.Loot.Statistics
{
	public class SetStatisticBuildScript : BuildScript
	{
		protected override void Run()
		{
			Compo.GenerateElement("Statistic");
			LootUtil.HandleTestConditionPropertyBuild(this);
		}
	}
}
