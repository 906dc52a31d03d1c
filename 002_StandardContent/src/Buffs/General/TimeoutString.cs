/*
 * Sets the text shown for a buff's timeout. Export writes the Value text into timeout_string in
 * the tuning and writes its string-table key at a fixed SimData offset. The notice tells users how
 * to show the remaining Sim-minutes.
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

namespace StandardContent.Buffs.General
{
	[AcceptedByElement(typeof(Buff))]
	public class TimeoutString : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public ExportScript GetExportScript(
			Component component,
			object parameter = null)
		{
			return new RelayExportScript(
				script =>
				{
					script.Tuning.Set<TunableBasic>(
						"timeout_string",
						PropGetter.GetObject(component, "Value"));

					// A text with no string-table key writes the default value in place of a key.
					script.SimDataHandler.Write(196,
						STBLManager.I.GetKey(PropGetter.GetObject(component, "Value")).GetValueOrDefault());
				});
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Value", new TextPlug("Value"));
		}

		public override string GroupLabel { get; } = "Special Cases";

		public override string Label { get; } = "Timeout String";

		public override string Notice { get; } =
			"Note: Use {0.Timespan} to display the number of Sim-minutes remaining.";
	}
}
