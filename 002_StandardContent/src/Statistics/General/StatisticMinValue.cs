/*
 * Adds a min-value override to a Statistic element. On export its integer MinValue is written as
 * min_value_tuning in the tuning and into the SimData at offset 68.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Statistics.General;

[AcceptedByElement(typeof(Statistic))]
public class StatisticMinValue : StandardCompoPlug, ILegacyExportableTuningCompo
{
	public override string Label => "Min Value Override";

	public ExportScript GetExportScript(Component component, object parameter = null) =>
		new RelayExportScript(script =>
	{
		script.Tuning.Set<TunableBasic>("min_value_tuning", script.Compo.GetObject("MinValue"));
		script.SimDataHandler.Write(68, script.Compo.GetValueAsInt32("MinValue"));
	});

	protected override void OnSetup(PropSchema schema)
	{
		// This plug sets no Minimum, unlike MaxValue, so negative values are not blocked here.
		schema.Add("MinValue", new IntegarPlug()
		{
			Label = "Min Value",
			DefaultValue = 0
		});
	}
}
