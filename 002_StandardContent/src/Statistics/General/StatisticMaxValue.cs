/*
 * Adds a max-value override to a Statistic element. The schema defines an integer MaxValue that
 * defaults to 100 and has a minimum of 0. On export the same value is written twice: as
 * max_value_tuning in the tuning, and into the SimData.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Interfaces;

namespace StandardContent.Statistics.General;

[AcceptedByElement(typeof(Statistic))]
public class StatisticMaxValue : StandardCompoPlug, ILegacyExportableTuningCompo
{
	public override string Label => "Max Value Override";

	public ExportScript GetExportScript(Component component, object parameter = null) =>
		new RelayExportScript(script =>
	{
		script.Tuning.Set<TunableBasic>("max_value_tuning", script.Compo.GetObject("MaxValue"));
		// Writes a 32-bit integer at SimData offset 64; the min-value compo writes at 68, right
		// after these four bytes.
		script.SimDataHandler.Write(64, script.Compo.GetValueAsInt32("MaxValue"));
	});

	protected override void OnSetup(PropSchema schema)
	{
		schema.Add("MaxValue", new IntegarPlug()
		{
			Label = "Max Value",
			DefaultValue = 100,
			Minimum = 0
		});
	}
}
