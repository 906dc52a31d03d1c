using Constructor.Components;
using Constructor.Scripts;
using System;

namespace Constructor.Interfaces
{
	/// <summary>
	/// Tuning export hooks: the current one works on the export parameters directly, and the
	/// obsolete one returns an export script.
	/// </summary>
	public interface IExportableTuningCompo
	{
		void OnExport(ExportScriptParams args, object parameter);
	}

	[Obsolete]
	public interface ILegacyExportableTuningCompo
	{
		ExportScript GetExportScript(Component compo, object parameter);
	}
}
