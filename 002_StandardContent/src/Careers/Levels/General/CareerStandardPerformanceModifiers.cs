/*
 * Appends two fixed performance modifiers to a career level's tested_metrics. One adds 3 when a
 * single whitelisted buff is present, and the other adds 5 when a fixed bucks perk is held. The
 * component defines no properties, so nothing here is user-editable, and each export adds both
 * entries after any already in the list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Careers.Levels.General
{
	[AcceptedByElement(typeof(CareerLevel), 0)]
	public class CareerStandardPerformanceModifiers : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public ExportScript GetExportScript(Component component, object parameter)
		{
			return new RelayExportScript(delegate(ExportScript script)
			{
				TunableList tunableList = script.Tuning.Get<TunableTuple>("performance_metrics").Get<TunableList>("tested_metrics");
				TunableTuple item = tunableList.Add<TunableTuple>(null);
				// The modifier amounts are written as strings, the same form used for the ids.
				item.Set<TunableBasic>("performance_mod", "3", null);
				item.Get<TunableList>("tests").Add<TunableList>(null).Add<TunableVariant>("buff").Get<TunableTuple>("buff").Set<TunableVariant>("whitelist", "enabled", null)
					.Get<TunableList>("enabled")
					.Add<TunableBasic>("122957");
				TunableTuple item2 = tunableList.Add<TunableTuple>(null);
				item2.Set<TunableBasic>("performance_mod", "5", null);
				item2.Get<TunableList>("tests").Add<TunableList>(null).Add<TunableVariant>("bucks_perks_test").Get<TunableTuple>("bucks_perks_test")
					.Set<TunableBasic>("bucks_perk", "124106", null);
			});
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This component adds modifiers for the \"Bright Eyed\" buff (from drinking coffee) and the \"Networked Club\" club perk.");

		public override string Label { get; } = "Standard Performance Modifiers";
	}
}
