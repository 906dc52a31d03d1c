/*
 * Shared base for objective-type components: it makes sure only one of them writes the
 * objective_test variant before a subclass fills it in.
 */
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Aspirations.Objectives.Types
{
    public abstract class ObjectiveTypeExportScript : ExportScript
    {
        protected override void Run()
        {
            // If an earlier objective-type component already set objective_test, this one logs an
            // error and writes nothing, so the first to export keeps its test.
            if (Tuning.IsTunableSet("objective_test"))
            {
                ExportManager.Current.LogError(Compo, "There are multiple object type components. Please disable them all except the one you want to use.");
                return;
            }
            Run(GetTestTunable());
        }

        protected abstract TunableTuple GetTestTunable();
        protected abstract void Run(TunableTuple testTunable);
    }
}
