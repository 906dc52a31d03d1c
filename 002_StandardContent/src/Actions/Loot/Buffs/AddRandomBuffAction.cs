/*
 * Defines a loot action that makes the game pick one buff at random from a weighted list. The
 * editor schema holds the participant, a reason text, a list of buff values each with a weight, an
 * ignore-if-has-buff switch, chance and test conditions. On export the action becomes a
 * dynamic_buff_loot variant. Run writes the reason. LateRun optionally builds buff blacklist tests
 * and then exports each Value, passing an AddRandomBuffInfo that the Value scripts fill with
 * weighted buff keys and blacklist entries.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Buffs;
using StandardContent.Shared;
using StandardContent.Shared.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandardContent.Actions.Loot.Buffs
{
    [AcceptedByElement(typeof(Loot))]
    public class AddRandomBuffAction : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
            => new NewExportScript();

        /// <summary>
        /// Carries the action tuple and the collected blacklist lists from LateRun to each Value's
        /// export script, which casts its parameter to this type.
        /// </summary>
        public class AddRandomBuffInfo
        {
            public TunableTuple TupleTunable { get; set; }
            public List<TunableList> BlacklistTunables { get; set; }
        }

        /// <summary>
        /// Builds the test condition property first, then every component held in the Values list.
        /// </summary>
        public override BuildScript GetBuildScript(Component component, object parameter = null)
            => new RelayBuildScript((script) =>
            {
                LootUtil.HandleTestConditionPropertyBuild(script);
                PropertyMethods.BuildCollectionCompos(script, "Values");
            });

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(label: "Participant", helpText: "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
            schema.Add("Reason", new TextPlug("Reason")
            {
                HelpInfo = HelpInfo.CreateSimple("The text that will be displayed under the buff name, for example \"(From Custom Trait)\"")
            });
            // Each Value component references a Buff element. The same "Values" id is later read
            // by ExportCollectionCompos during LateRun.
            schema.Add("Values", ListPlug.Create(new Value[] { CompoPlugReg.Get<Value>() }, new ElementPlug[] { ElementPlugReg.Get<Buff>() }, new ListPlugBuildOptions() { Label = "Values" }));
            // Defaults to true, so by default export adds a buff test whose blacklist receives
            // every exported buff key.
            schema.Add("IgnoreIfHasBuff", new BooleanPlug("Ignore if the Sim Already Has one of the Buffs", true));
            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<StandardContent.TestConditions.TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public class NewExportScript : LootActionExportScript
        {
            /// <summary>
            /// Each export appends a new dynamic_buff_loot variant tuple to the given list, which
            /// Run and LateRun then fill.
            /// </summary>
            protected override TunableTuple GetActionTunable(TunableList listTunable) => listTunable.AddVariant<TunableTuple>("dynamic_buff_loot");
            protected override void LateRun(TunableTuple actionTunable)
            {
                List<TunableList> blacklistTunables = new List<TunableList>();
                if (PropGetter.GetValueAsBool(Compo, "IgnoreIfHasBuff"))
                {
                    TunableList testListParent = actionTunable.Get<TunableList>("tests");
                    // If "tests" already holds test lists, a buff test is added to each one.
                    // Otherwise a single new test list is created just to hold it.
                    if (testListParent.ChildTunables.Any())
                    {
                        foreach (TunableList testList in testListParent.ChildTunables.Cast<TunableList>())
                        {
                            var test = testList.AddVariant<TunableTuple>("buff");
                            // Only the blacklist lists are kept; they stay empty until the Value
                            // scripts append buff keys to them.
                            blacklistTunables.Add(test.Get<TunableList>("blacklist"));
                        }
                    }
                    else
                    {
                        var test = testListParent.Add<TunableList>().AddVariant<TunableTuple>("buff");
                        blacklistTunables.Add(test.Get<TunableList>("blacklist"));
                    }
                }
                // Must come after the blacklists are collected, because each Value writes its keys
                // into them. With the switch off the list is empty and no blacklist entries are
                // written.
                PropertyMethods.ExportCollectionCompos(this, "Values", parameter: new AddRandomBuffInfo()
                {
                    TupleTunable = actionTunable,
                    BlacklistTunables = blacklistTunables
                });
            }

            protected override void Run(TunableTuple actionTunable)
            {
                // The reason text goes under the enabled branch of the buff_reason variant.
                actionTunable.SetVariant<TunableBasic>("buff_reason", PropGetter.GetObject(Compo, "Reason"), "enabled");
            }
        }

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            /// <summary>
            /// Setup, build and label for the buff reference all go through this handler, with
            /// emotion, duration and emotion category options. PropId "Value" is the id the export
            /// script reads back.
            /// </summary>
            protected BuffRefHandler RefHandler { get; } = new BuffRefHandler()
            {
                IncludeOptions = BuffRefHandlerFlags.IncludeEmotion | BuffRefHandlerFlags.IncludeDuration | BuffRefHandlerFlags.IncludeEmotionCategory,
                PropId = "Value",
                PropLabel = "Value"
            };

            public override BuildScript GetBuildScript(Component component, object parameter)
                => new RelayBuildScript((script) => RefHandler.OnBuild(script));

            /// <summary>
            /// Falls back to the base label when the handler returns null.
            /// </summary>
            protected override string GenerateLabel(Component component)
                => RefHandler.GenerateLabel(component) ?? base.GenerateLabel(component);

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(RefHandler.OnSetupSchema());
                // Weight defaults to 1 and cannot go below 1.
                schema.Add("Weight", new IntegarPlug() { Label = "Weight", DefaultValue = 1, Minimum = 1 });
            }

            public ExportScript GetExportScript(Component component, object parameter)
                => new ValueExportScript() { Info = (AddRandomBuffInfo)parameter };

            public class ValueExportScript : ExportScript
            {
                public AddRandomBuffInfo Info { get; set; }
                protected override void Run()
                {
                    var buffList = Info.TupleTunable.Get<TunableList>("buffs");
                    // One reference can yield several export strings, and each becomes its own
                    // entry sharing this Value's weight. For example, a reference giving two keys
                    // with Weight 3 adds two buffs entries of value 3 and appends both keys to
                    // every blacklist.
                    foreach (var str in RefPlug.GetExportStrings(PropGetter.GetObject(Compo, "Value")))
                    {
                        var buff = buffList.Add<TunableTuple>();
                        buff.Set<TunableBasic>("key", str);
                        buff.Set<TunableBasic>("value", PropGetter.GetObject(Compo, "Weight"));
                        foreach (var blacklist in Info.BlacklistTunables)
                        {
                            blacklist.Add<TunableBasic>(str);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lets one loot hold several of these actions; each export appends its own variant.
        /// </summary>
        public override bool AllowMultiple { get; } = true;
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The game will choose a buff randomly from a list.");
        public override string GroupLabel { get; } = "Buff Actions";
        public override string Label { get; } = "Add Random Buff";
    }
}
