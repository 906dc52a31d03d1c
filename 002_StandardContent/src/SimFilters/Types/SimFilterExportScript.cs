/*
 * Base export script for filter terms: the subclass creates its test entry, then fills it in Run.
 */
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.SimFilters.Types
{
	public abstract class SimFilterExportScript : ExportScript
	{
		public string AutoParticipant { get; set; }


		protected override void Run()
		{
			Run(GetTestTunable());
		}

		protected abstract TunableTuple GetTestTunable();

		protected abstract void Run(TunableTuple testTunable);
	}
}
