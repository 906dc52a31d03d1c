/*
 * Defines a loot action that removes a list of buffs. The schema holds the participant, a list of
 * Value components each referencing a buff, chance and test conditions. On export the action
 * becomes a buff_removal variant. Run then exports every Value with a RemoveBuffInfo holding that
 * tuple, and each Value script appends its buff's export strings to the tuple's buffs_to_remove
 * list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Buffs;
using StandardContent.Shared;

namespace StandardContent.Actions.Loot.Buffs
{
    [AcceptedByElement(typeof(Loot))]
    public class RemoveBuffsAction : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
            => new NewExportScript();

        /// <summary>
        /// Passes the buff_removal tuple to each Value export script, which casts its parameter to
        /// this type.
        /// </summary>
        public class RemoveBuffInfo
        {
            public TunableTuple TupleTunable { get; set; }
        }

        public override BuildScript GetBuildScript(Component component, object parameter = null)
            => new RelayBuildScript((script) =>
            {
                LootUtil.HandleTestConditionPropertyBuild(script);
                PropertyMethods.BuildCollectionCompos(script, "Values");
            });

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(label: "Participant", helpText: "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
            // Each Value only names a buff; there is no weight or ignore option here.
            schema.Add("Values", ListPlug.Create(new Value[] { CompoPlugReg.Get<Value>() }, new ElementPlug[] { ElementPlugReg.Get<Buff>() }, new ListPlugBuildOptions() { Label = "Values" }));
            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<StandardContent.TestConditions.TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
                => new ValueExportScript() { Info = (RemoveBuffInfo)parameter };

            protected override void OnSetup(PropSchema schema)
            {
                // The reference defaults to an input reference and is built automatically. Its
                // export strings are what the removal list receives.
                schema.Add(new RefSchemaItemCreator("Value", typeof(global::StandardContent.Buffs.Buff))
                {
                    Label = "Value",
                    DefaultType = RefTypes.Input,
                    ShouldAutoBuild = true
                });
            }

            public class ValueExportScript : ExportScript
            {
                public RemoveBuffInfo Info { get; set; }
                protected override void Run()
                {
                    // AddRange appends, so several Values build one combined list in export order.
                    // A reference giving no strings adds nothing.
                    Info.TupleTunable.Get<TunableList>("buffs_to_remove").AddRange<TunableBasic>(RefPlug.GetExportStrings(PropGetter.GetObject(Compo, "Value")));
                }
            }
        }

        public class NewExportScript : LootActionExportScript
        {
            /// <summary>
            /// Each export appends a new buff_removal variant tuple that Run then fills.
            /// </summary>
            protected override TunableTuple GetActionTunable(TunableList listTunable) => listTunable.AddVariant<TunableTuple>("buff_removal");
            protected override void Run(TunableTuple actionTunable)
            {
                PropertyMethods.ExportCollectionCompos(this, "Values", parameter: new RemoveBuffInfo()
                {
                    TupleTunable = actionTunable
                });
            }
        }

        public override bool AllowMultiple { get; } = true;
        public override string GroupLabel { get; } = "Buff Actions";
        public override string Label { get; } = "Remove Buffs";
    }
}
