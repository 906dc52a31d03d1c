/*
 * Template for reward export scripts. IsRandomPart decides the target: either Tuning itself is the
 * list and the subclass's random layout is used, or the rewards list under Tuning is used with the
 * direct layout. Run then fills the chosen tuple.
 */
using Constructor.Components;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Actions.Rewards.Types {
    public abstract class RewardExportScript : ExportScript {

        public bool IsRandomPart { get; set; }

        protected override void Run() {
            TunableList listTunable = IsRandomPart ? (TunableList) Tuning : Tuning.Get<TunableList>("rewards");
            TunableTuple actionTunable = IsRandomPart ? GetRandomActionTunable(listTunable) : GetActionTunable(listTunable);
            Run(actionTunable);
        }
        protected abstract TunableTuple GetActionTunable(TunableList listTunable);
        protected abstract TunableTuple GetRandomActionTunable(TunableList listTunable);
        protected abstract void Run(TunableTuple actionTunable);
    }
}
