/*
 * Provides a template export script that splits running into two steps: a subclass first picks or
 * creates the test tuple, then fills it in.
 */
using Constructor.Scripts;
using Constructor.Scripts.ExportFunctions;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.SituationGoals.Types
{
    public abstract class SingleSimExportScript : ExportScript
    {
        protected SingleSimExportScript()
        {
        }

        protected abstract TunableTuple GetTestTunable();

        protected abstract void Run(TunableTuple testTunable);

        protected override void Run()
        {
            // The tuple is fetched before Run(testTunable), so every subclass writes into the
            // variant it chose.
            var testTunable = this.GetTestTunable();

            this.Run(testTunable);
        }
    }
}
