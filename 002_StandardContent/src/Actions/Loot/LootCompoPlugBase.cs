/*
 * Base for loot action components that use the newer export interface. OnSetup lays out the schema
 * in a fixed order: participant first, then the subclass's own properties, then chance, test
 * condition sets and the ignore-global flag. OnExport works on the loot_actions list in args.Tun:
 * the subclass picks the action tuple and fills it, then the shared helpers write participant,
 * chance and tests. Those helpers read the properties set up here, so the keys on both sides must
 * stay in step.
 */
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Shared;
using StandardContent.TestConditions;
using static StandardContent.Actions.Loot.LootUtil;

namespace StandardContent.Actions.Loot {
    public abstract class LootCompoPlugBase : StandardCompoPlug, IExportableTuningCompo {
        public void OnExport(ExportScriptParams args, object parameter) {
            TunableList listTunable = args.Tun.Get<TunableList>("loot_actions");
            TunableTuple actionTunable = GetActionTunable(args, listTunable);

            OnLootExport(actionTunable);

            ParticipantUtil.HandleParticipantPropExport(args, actionTunable, "subject", "Participant");
            LootUtil.HandleChancePropertyExport(args, actionTunable);
            LootUtil.HandleTestConditionsExport(args, actionTunable);
        }

        protected override void OnSetup(PropSchema schema) {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(label: "Participant"));
            this.OnLootSetup(schema);
            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        protected abstract TunableTuple GetActionTunable(ExportScriptParams args, TunableList listTunable);
        protected abstract void OnLootExport(TunableTuple actionTunable);


        protected abstract void OnLootSetup(PropSchema schema);
    }
}
