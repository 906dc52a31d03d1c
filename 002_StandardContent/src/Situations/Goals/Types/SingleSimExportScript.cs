/*
 * Base export script that gets a test tuple chosen by the subclass, then hands it to the
 * subclass's Run overload to fill.
 */
namespace StandardContent.Situations.Goals.Types;

using Constructor.Components;
using Constructor.Scripts;
using Constructor.Tuning;


public abstract class SingleSimExportScript : ExportScript {
  protected override void Run() {
    TunableTuple goalTest = this.GetTestTunable();
    this.Run(goalTest);
  }

  protected abstract TunableTuple GetTestTunable();

  protected abstract void Run(TunableTuple testTunable);
}
