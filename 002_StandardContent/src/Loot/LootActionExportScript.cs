/*
 * Base export script for each loot action component. Run fetches the element's loot_actions list.
 * It asks the subclass to add its own action entry, then lets the subclass fill that entry. Next
 * it writes the participant, chance and test condition settings that every action shares, and
 * finally calls the LateRun hook.
 */
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Shared;

namespace StandardContent.Loot;

public abstract class LootActionExportScript : ExportScript
{
    protected abstract TunableTuple GetActionTunable(TunableList listTunable);
    protected abstract void Run(TunableTuple actionTunable);

    /// <summary>
    /// The order matters: the action tuple must exist before the shared helpers write into it, and
    /// LateRun sees the fully populated tuple.
    /// </summary>
    protected override void Run()
    {
        TunableList listTunable = LootUtil.GetListTunable(this);
        TunableTuple actionTunable = GetActionTunable(listTunable);
        
        Run(actionTunable);
        
        ParticipantUtil.HandleParticipantPropertyExport(this, actionTunable, "subject");
        LootUtil.HandleChancePropertyExport(this, actionTunable);
        LootUtil.HandleTestConditionsExport(this, actionTunable);
        
        LateRun(actionTunable);
    }

    /// <summary>
    /// Does nothing by default; subclasses override it to add fields after the shared properties
    /// are written.
    /// </summary>
    protected virtual void LateRun(TunableTuple actionTunable)
    { 
    }
}
