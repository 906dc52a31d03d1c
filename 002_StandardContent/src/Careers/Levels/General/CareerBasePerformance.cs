/*
 * Exports a career level's base performance. The single "Value" property, which defaults to 60, is
 * written to performance_metrics as base_performance. It is also appended twice to tested_metrics
 * as a performance_mod: one entry is gated by a fixed bucks-perk test and the other by a whitelist
 * of eight fixed buff ids.
 */
using Constructor.Attributes;
using Constructor.Components;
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
	public class CareerBasePerformance : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public ExportScript GetExportScript(Component component, object parameter)
		{
			return new RelayExportScript(delegate(ExportScript script)
			{
				// Both the base value and the two modifiers read the same property, so changing it
				// changes all three.
				script.Tuning.Get<TunableTuple>("performance_metrics").Set<TunableBasic>("base_performance", PropGetter.GetObject(script.Compo, "Value", true));
				TunableList tunableList = script.Tuning.Get<TunableTuple>("performance_metrics").Get<TunableList>("tested_metrics");
				// Entries are appended with Add, so every export of this component adds these two
				// entries after any already in tested_metrics.
				TunableTuple item = tunableList.Add<TunableTuple>(null);
				item.Set<TunableBasic>("performance_mod", PropGetter.GetObject(script.Compo, "Value", true));
				item.Get<TunableList>("tests").Add<TunableList>(null).Add<TunableVariant>("bucks_perks_test").Get<TunableTuple>("bucks_perks_test")
					.Set<TunableBasic>("bucks_perk", "193735", null);
				TunableTuple item2 = tunableList.Add<TunableTuple>(null);
				item2.Set<TunableBasic>("performance_mod", PropGetter.GetObject(script.Compo, "Value", true));
				// Chains a new test group into a buff test, switches its whitelist variant to
				// "enabled" and returns the list that receives the ids below.
				TunableList tunableList2 = item2.Get<TunableList>("tests").Add<TunableList>(null).Add<TunableVariant>("buff").Get<TunableTuple>("buff").Set<TunableVariant>("whitelist", "enabled", null)
					.Get<TunableList>("enabled");
				tunableList2.Add<TunableBasic>("196719");
				tunableList2.Add<TunableBasic>("196740");
				tunableList2.Add<TunableBasic>("196741");
				tunableList2.Add<TunableBasic>("196742");
				tunableList2.Add<TunableBasic>("196743");
				tunableList2.Add<TunableBasic>("196744");
				tunableList2.Add<TunableBasic>("196745");
				tunableList2.Add<TunableBasic>("196746");
			});
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Value", new IntegarPlug
			{
				Label = "Value",
				DefaultValue = 60
			}, null);
		}

		public override string Label { get; } = "Base Performance";
	}
}
