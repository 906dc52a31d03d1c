/*
 * Base for the objective-type export scripts. Whichever runs first sets objective_test via
 * GetTestTunable and gets Run with that tuple. Any later one finds it set and adds an error
 * instead.
 */
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Objectives.Types
{
    public abstract class ObjectiveTypeExportScript : ExportScript
    {
        protected abstract TunableTuple GetTestTunable();
        protected abstract void Run(TunableTuple testTunable);

        protected override void Run()
        {
            if (Tuning.IsTunableSet("objective_test"))
            {
                ExportManager.Current.ErrorMessages.Add($"Objective {Compo.Label}: There are multiple object type components. Please disable them all except the one you want to use.");
            }
            else
            {
                Run(GetTestTunable());
            }
        }
    }
}
