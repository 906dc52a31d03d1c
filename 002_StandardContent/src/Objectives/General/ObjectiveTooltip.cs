/*
 * Gives an objective a tooltip: tuning stores the text value itself, and the sim data at position
 * 72 stores its string key.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Objectives.General
{
	[AcceptedByElement(typeof(Objective))]
	public class ObjectiveTooltip : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Tooltip";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add("Value", new TextPlug
			{
				Label = "Value"
			});
		}

		protected class NewExportScript : ExportScript
		{
			protected override void Run()
			{
				// Tuning receives the property unchanged; only its numeric key goes to the sim
				// data.
				Tuning.Set<TunableBasic>("tooltip", PropertyMethods.GetObjectProp(Compo, "Value"));
				SimDataHandler simDataHandler = SimDataHandler;
				int index = 72;
				// With no key available, the nullable chain below falls back to 0 and writes 0.
				// Any key that is found passes through the ulong step unchanged, so 0x00AB stays
				// 0x00AB.
				uint? key = STBLManager.I.GetKey(PropertyGetter.GetObjectProp(Compo, "Value"));
				ulong? num = key.HasValue ? new ulong?(key.GetValueOrDefault()) : null;
				ulong num2 = 0;
				ulong? nullable = num.HasValue ? new ulong?(num.GetValueOrDefault()) : num2;
				simDataHandler.Write(index, (uint)nullable.GetValueOrDefault());
			}
		}
	}
}
