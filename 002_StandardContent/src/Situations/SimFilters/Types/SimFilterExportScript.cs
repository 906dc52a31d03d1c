/*
 * Base export script for sim filter terms: Run() first asks the subclass for its newly appended
 * term tuple, then passes that tuple to the subclass Run.
 */
using Constructor;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Situations.SimFilters.Types
{
    public abstract class SimFilterExportScript : ExportScript
    {
        public string AutoParticipant { get; set; }

        protected abstract TunableTuple GetTestTunable();

        protected abstract void Run(TunableTuple testTunable);

        protected override void Run()
        {
            // GetTestTunable runs once per export, so each export appends exactly one term before
            // it is filled.
            Run(GetTestTunable());
        }
    }
}
