/*
 * Base class for export scripts of broadcaster effects. Run asks the subclass for a new entry in
 * the "effects" list and lets the subclass fill it. It then exports any test condition sets into
 * that entry's "tests" list.
 */
using Constructor.Elements;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Utilities;
using Constructor.Tuning;
using StandardContent.TestConditions;

namespace StandardContent.Broadcasters;

/// <summary>
/// An abstract class representing export scripts for effect components on broadcasters.
/// </summary>
public abstract class BroadcasterEffectExportScript : ExportScript
{
    protected override void Run()
    {
        TunableTuple actionTunable = GetActionTunable(Tuning.Get<TunableList>("effects"));
        Run(actionTunable);
        
        // The entry's "tests" list is fetched and filled only when the component has test
        // condition sets.
        if (CollectionHasComponents("TestConditionSets"))
            PropertyMethods.ExportCollectionCompos(this, "TestConditionSets",
                                    new TestConExportParams(actionTunable.Get<TunableList>("tests")));
    }

    protected abstract TunableTuple GetActionTunable(TunableList listTunable);

    protected abstract void Run(TunableTuple actionTunable);
}
