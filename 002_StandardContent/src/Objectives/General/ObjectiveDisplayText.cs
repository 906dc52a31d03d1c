/*
 * Gives an objective its display text and writes it twice: as-is into tuning, and as a string key
 * into the sim data.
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
	public class ObjectiveDisplayText : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Display Text";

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
				Tuning.Set<TunableBasic>("display_text", PropertyMethods.GetObjectProp(Compo, "Value"));
				SimDataHandler simDataHandler = SimDataHandler;
				// Fixed sim data position that receives the display text key.
				int index = 64;
				// When GetKey yields no value, the nullable steps below fall back to 0 and 0 is
				// written. A key such as 0x1234 is widened to ulong and cast back to the same
				// uint.
				uint? key = STBLManager.I.GetKey(PropertyGetter.GetObjectProp(Compo, "Value"));
				ulong? num = key.HasValue ? new ulong?(key.GetValueOrDefault()) : null;
				ulong num2 = 0;
				ulong? nullable = num.HasValue ? new ulong?(num.GetValueOrDefault()) : num2;
				simDataHandler.Write(index, (uint)nullable.GetValueOrDefault());
			}
		}
	}
}
