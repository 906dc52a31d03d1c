/*
 * Template for older loot export scripts: Run takes the loot_actions list, has the subclass add or
 * choose its action tuple and fill it, then writes the shared participant, chance and test
 * condition settings into that tuple.
 */
using Constructor.Components;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Shared;

namespace StandardContent.Actions.Loot {
    public abstract class LootActionExportScript : ExportScript {

        protected override void Run() {
            TunableList listTunable = LootUtil.GetListTunable(this);
            TunableTuple actionTunable = GetActionTunable(listTunable);

            Run(actionTunable);

            ParticipantUtil.HandleParticipantPropExport(this, actionTunable, "subject", "Participant");
            LootUtil.HandleChancePropertyExport(this, actionTunable);
            LootUtil.HandleTestConditionsExport(this, actionTunable);

            // Runs after the shared settings are written; it is empty unless a subclass overrides
            // it.
            this.LateRun(actionTunable);
        }
        protected abstract TunableTuple GetActionTunable(TunableList listTunable);
        protected abstract void Run(TunableTuple actionTunable);
        protected virtual void LateRun(TunableTuple actionTunable) { }
    }
}
