/*
 * Component plug holding a multi-line Content text. On export it hands that text and the export's
 * tuning part to CustomTuningExportScript, which applies the pasted tuning tags to that part.
 */
using Constructor.Attributes;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace Constructor.Components.SpecialComponents.CustomTuning
{
	/// <summary>
	/// At startup this adds the plug to every registered element plug with priority -1.
	/// </summary>
	[AcceptedByAllElements]
	public class CustomTuningComponentPlug : StandardCompoPlug, IExportableTuningCompo
	{
		public void OnExport(ExportScriptParams args, object parameter)
		{
			var script = new CustomTuningExportScript();
			script.OnExport(args.Tun, args.Compo.GetValueAsString("Content", true));
		}

		protected override void OnSetup(PropSchema schema)
		{
			// Content is free text and is parsed as a series of tuning tags only at export time.
			schema.Add("Content", new TextPlug("Content")
			{
				IsMultiLine = true
			});
		}
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Allows you to paste your own code into the exported XML. If a tunable is already defined, the existing tunable will be changed rather than a copy added. The position of this component makes a difference: any component placed below it will override it, and any component placed above will be overridden by it.\n\nThis is an experimental feature and may contain unfound bugs.");
		public override string GroupLabel { get; } = "Export Modifiers";
		public override string Label { get; } = "Custom Tuning";
	}
}
