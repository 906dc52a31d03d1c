/*
 * Defines a loot action that removes a list of buffs from a participant, with the shared chance,
 * test-condition and global-test options. The list holds Value components, each referring to a
 * buff. At export the parent script adds a "buff_removal" variant and exports the Values with a
 * RemoveBuffInfo holding that tunable. Each Value then appends its buff names to
 * "buffs_to_remove". Unlike the add actions, it has no reason text and no IgnoreIfHasBuff option.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Buffs;
using StandardContent.Shared;
using StandardContent.TestConditions;

namespace StandardContent.Loot.Buffs
{
    [AcceptedByElement(typeof(Loot), 0)]
    public class RemoveBuffsAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        public override string Label { get; } = "Remove Buffs";

        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "Buff Actions";

        public BuildScript GetBuildScript(Component component, object? parameter = null)
        {
            return new StandardExportScripts.RelayBuildScript(script =>
            {
                LootUtil.HandleTestConditionPropertyBuild(script);

                PropertyMethods.BuildCollectionCompos(script, "Values", null);
            });
        }

        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, label: "Participant", helpInfo: "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));

            // Entries may be Buff elements or Value components, and the build script builds them
            // with a null parameter.
            schema.Add(new ListItemCreator("Values")
            {
                ElementPlugs = new[] { ElementPlugRegistry.Get<Buff>() },
                Plugs = new[] { CompoPlugReg.Get<Value>() },
                Label = "Values"
            });

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        /// <summary>
        /// One entry of the removal list. Its build step passes the component and its "Value"
        /// property to ElementMethods.GenerateElement instead of using a buff reference handler.
        /// </summary>
        public class Value : ListValueComponentPlug, IBuildableCompo, IExportableTuningCompo
        {
            public BuildScript GetBuildScript(Component component, object? parameter = null)
            {
                return new StandardExportScripts.RelayBuildScript(script =>
                {
                    ElementMethods.GenerateElement(component, "Value");
                });
            }

            /// <summary>
            /// Needs the RemoveBuffInfo passed by NewExportScript.Run. Any other parameter type
            /// makes the cast throw, and Run dereferences Info without a null check.
            /// </summary>
            public ExportScript GetExportScript(Component component, object? parameter)
            {
                return new ValueExportScript()
                {
                    Info = (RemoveBuffInfo)parameter!
                };
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Buff))
                {
                    Label = "Value",
                    DefaultType = RefTypes.Buff,
                });
            }

            public class ValueExportScript : ExportScript
            {
                public RemoveBuffInfo? Info { get; set; }

                protected override void Run()
                {
                    // All export strings of the reference are appended, so an entry resolving to
                    // two buffs adds two names. Names from every Value accumulate in the same
                    // list.
                    var buffsTun = Info!.TupleTunable.Get<TunableList>("buffs_to_remove");

                    buffsTun.AddRange<TunableBasic>(PropertyMethods.GetObjectProp(Compo, "Value")
                        .GetExportStrings());
                }
            }
        }

        /// <summary>
        /// Shared by every Value export script of one action, so all of them write into the same
        /// buff_removal tunable.
        /// </summary>
        public class RemoveBuffInfo
        {
            public TunableTuple? TupleTunable { get; set; }
        }

        public class NewExportScript : LootActionExportScript
        {
            protected override TunableTuple GetActionTunable(TunableList listTunable)
            {
                return listTunable.AddVariant<TunableTuple>("buff_removal");
            }

            /// <summary>
            /// Only Run is overridden, and it exports the Values with the action tunable wrapped in
            /// RemoveBuffInfo.
            /// </summary>
            protected override void Run(TunableTuple actionTunable)
            {
                PropertyMethods.ExportCollectionCompos(this, "Values", new RemoveBuffInfo()
                {
                    TupleTunable = actionTunable,
                });
            }
        }
    }
}
