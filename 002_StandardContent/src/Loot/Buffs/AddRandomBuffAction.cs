/*
 * Defines a loot action that gives a participant one buff chosen at random from a weighted list,
 * with an optional reason text and the shared chance and test-condition options. Each list entry
 * is a Value component that refers to a buff and carries a weight. At export the parent script
 * adds a "dynamic_buff_loot" variant and writes the reason. If IgnoreIfHasBuff is set, it also
 * prepares one blacklist per test set. It then exports the Values with an AddRandomBuffInfo
 * holding the action tunable and those blacklists, and each Value appends key/weight tuples to
 * "buffs" and its buff names to every blacklist.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Buffs;
using StandardContent.Shared;
using StandardContent.TestConditions;
using StandardContent.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace StandardContent.Loot.Buffs
{
    [AcceptedByElement(typeof(Loot), 0)]
    public class AddRandomBuffAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        public override string Label { get; } = "Add Random Buff";

        public override bool AllowMultiple { get; } = true;

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The game will choose a buff randomly from a list.");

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

            schema.Add(new PropSchemaItem("Reason", new TextPlug()
            {
                Label = "Reason",
                HelpInfo = HelpInfo.CreateSimple("The text that will be displayed under the buff name, for example \"(From Custom Trait)\""),
            }));

            // Entries may be Buff elements or Value components, and the build script builds these
            // collection entries with a null parameter.
            schema.Add(new ListItemCreator("Values")
            {
                ElementPlugs = new[] { ElementPlugRegistry.Get<Buff>() },
                Plugs = new[] { CompoPlugReg.Get<Value>() },
                Label = "Values",
            });

            schema.Add("IgnoreIfHasBuff",
                BooleanPlug.CreateSimple("Ignore if the Sim Already Has one of the Buffs", true));

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        /// <summary>
        /// One weighted entry of the random list. Its export script needs the AddRandomBuffInfo
        /// passed by the parent's LateRun: any other parameter type makes the cast throw, and Run
        /// dereferences Info without a check.
        /// </summary>
        public class Value : ListValueComponentPlug, IBuildableCompo, IExportableTuningCompo
        {
            public BuildScript GetBuildScript(Component component, object? parameter = null)
            {
                return new StandardExportScripts.RelayBuildScript(script =>
                {
                    BuffReferenceHandler.HelpBuildScript(script);
                });
            }

            public ExportScript GetExportScript(Component component, object? parameter)
            {
                return new ValueExportScript()
                {
                    Info = (AddRandomBuffInfo)parameter!,
                };
            }

            protected override string? GenerateLabel(Component component)
            {
                if (BuffReferenceHandler.GenerateLabel(component) is { } label)
                {
                    return label;
                }

                return base.GenerateLabel(component);
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add(BuffReferenceHandler.GetSchemaItem());

                // Weight is at least 1 and defaults to 1. It is written as the "value" beside each
                // buff key.
                schema.Add("Weight", new IntegarPlug()
                {
                    Label = "Weight",
                    DefaultValue = 1,
                    Minimum = 1,
                });
            }

            /// <summary>
            /// A per-instance handler keyed on "Value". Unlike the parent action's handler it has
            /// no reason option; the reason is set once on the parent tunable in
            /// NewExportScript.Run.
            /// </summary>
            protected BuffRefHandler BuffReferenceHandler { get; } = new()
            {
                IncludeInfo = true,
                IncludeEmotion = true,
                IncludeDuration = true,
                IncludeAddEmotionCategory = true,
                PropertyId = "Value",
                PropertyLabel = "Value",
            };

            public class ValueExportScript : ExportScript
            {
                public AddRandomBuffInfo? Info { get; set; }

                /// <summary>
                /// A Value can yield several export strings, and each becomes its own key/value
                /// tuple with the same weight. For example, one entry with weight 3 that resolves
                /// to two buffs adds two tuples, both valued 3.
                /// </summary>
                protected override void Run()
                {
                    var buffsList = Info!.TupleTunable.Get<TunableList>("buffs");

                    foreach (var buffStr in PropertyMethods.GetObjectProp(Compo, "Value")
                        .GetExportStrings())
                    {
                        var buffTuple = buffsList.Add<TunableTuple>();
                        buffTuple.Set<TunableBasic>("key", buffStr);
                        buffTuple.Set<TunableBasic>("value", PropertyMethods.GetObjectProp(Compo, "Weight"));

                        // Every blacklist gets every buff of every entry. With two test sets and
                        // three single-buff entries, each blacklist ends with three names. When
                        // IgnoreIfHasBuff is off the list is empty and nothing is added.
                        foreach (var blacklistTun in Info.BlacklistTunables)
                        {
                            blacklistTun.Add<TunableBasic>(buffStr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Carries state shared by all Value export scripts of one action: the tunable to fill and
        /// the blacklists to extend.
        /// </summary>
        public class AddRandomBuffInfo
        {
            public List<TunableList>? BlacklistTunables { get; set; }

            public TunableTuple? TupleTunable { get; set; }
        }

        public class NewExportScript : LootActionExportScript
        {
            protected override TunableTuple GetActionTunable(TunableList listTunable)
            {
                return listTunable.AddVariant<TunableTuple>("dynamic_buff_loot");
            }

            protected override void LateRun(TunableTuple actionTunable)
            {
                // Collects the blacklist of each buff test created below. It stays empty when
                // IgnoreIfHasBuff is off.
                var blacklistTunables = new List<TunableList>();

                if (PropertyValueMethods.GetBoolValue(Compo, "IgnoreIfHasBuff"))
                {
                    var testListTunable = actionTunable.Get<TunableList>("tests");

                    // When test sets already exist, each gets its own buff test so none lacks the
                    // check; otherwise one new set containing only that test is made. The
                    // blacklists are left empty here and are filled later by the Value scripts.
                    if (testListTunable.ChildTunables.Any())
                    {
                        foreach (TunableList tun in testListTunable.ChildTunables.Cast<TunableList>())
                        {
                            blacklistTunables.Add(tun.AddVariant<TunableTuple>("buff")
                                .Get<TunableList>("blacklist"));
                        }
                    }
                    else
                    {
                        blacklistTunables.Add(testListTunable.Add<TunableList>()
                           .AddVariant<TunableTuple>("buff")
                           .Get<TunableList>("blacklist"));
                    }
                }

                PropertyMethods.ExportCollectionCompos(this, "Values", new AddRandomBuffInfo()
                {
                    TupleTunable = actionTunable,
                    BlacklistTunables = blacklistTunables
                });
            }

            protected override void Run(TunableTuple actionTunable)
            {
                actionTunable.SetVariant<TunableBasic>("buff_reason", PropertyMethods.GetObjectProp(Compo, "Reason"), "enabled");
            }
        }
    }
}
