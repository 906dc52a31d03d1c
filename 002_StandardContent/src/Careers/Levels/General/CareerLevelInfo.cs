/*
 * Exports a career level's title and description. Each text is written to the tuning and its
 * string table key is written to the SimData handler at fields 300 and 304.
 */
using System.Collections.Generic;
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
	public class CareerLevelInfo : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public ExportScript GetExportScript(Component component, object parameter)
		{
			return new RelayExportScript(delegate(ExportScript script)
			{
				script.Tuning.Set<TunableBasic>("title", PropGetter.GetObject(script.Compo, "Title", true));
				script.Tuning.Set<TunableBasic>("title_description", PropGetter.GetObject(script.Compo, "Description", true));
				// GetValueOrDefault writes the key type's default value when the string table has
				// no key for the text, rather than failing.
				script.SimDataHandler.Write(300, STBLManager.I.GetKey(PropGetter.GetObject(script.Compo, "Title", true)).GetValueOrDefault());
				script.SimDataHandler.Write(304, STBLManager.I.GetKey(PropGetter.GetObject(script.Compo, "Description", true)).GetValueOrDefault());
			});
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Title", new TextPlug("Title"), null);
			// Multi-line is enabled only for the description; the title stays single-line.
			schema.Add("Description", new TextPlug("Description")
			{
				IsMultiLine = true
			}, null);
		}

		public override string Label { get; } = "Career Level Info";
	}
}
