/*
 * Shared build step for the single-statistic loot actions. It generates the element behind the
 * "Statistic" property, then passes this script to LootUtil.HandleTestConditionPropertyBuild to
 * build the test condition property.
 */
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.Commodities;
using Constructor.Interfaces;

namespace StandardContent.Actions.Loot.Statistics
{
	///<inheritdoc/>
	public class SetStatisticBuildScript : BuildScript
	{
		///<inheritdoc/>
		protected override void Run()
		{
			Compo.GenerateElement("Statistic");
			LootUtil.HandleTestConditionPropertyBuild(this);
		}
	}
}
