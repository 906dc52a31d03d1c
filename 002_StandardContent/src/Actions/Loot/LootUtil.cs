/*
 * Shared schema items and export steps for loot actions. The chance, test condition and
 * ignore-global items created here use the keys that the export helpers later read from the
 * component. Test condition export also consults the parent element's GlobalLootTestConditions
 * component, unless IgnoreGlobalTests is on. With no sets of its own, the global element is
 * exported as the only set; with sets, the global Value is passed along as merged condition
 * properties. Methods marked Obsolete serve the older ExportScript flow.
 */
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Actions.Loot.Global;
using StandardContent.Shared;
using StandardContent.TestConditions;
using System;
using System.Collections.Generic;
using System.Linq;
using PropPlugs = Constructor.PropertyNodes.Plugs;

namespace StandardContent.Actions.Loot {
    public static class LootUtil {
        /// <summary>
        /// Chance is a whole-number percentage from 0 to 100 in steps of 10. It defaults to 100, so
        /// no chance entry is exported unless the user lowers it.
        /// </summary>
        public static PropSchemaItem CreateChanceSchemaItem() {
            return new PropSchemaItem("Chance",
                new PropPlugs.IntegarPlug() {
                    DefaultValue = 100,
                    Minimum = 0,
                    Maximum = 100,
                    Label = "Chance",
                    Increment = 10,
                });
        }

        public static PropSchemaItem CreateIgnoreGlobalTestSchemaItem() {
            return new PropSchemaItem("IgnoreGlobalTests",
                new PropPlugs.BooleanPlug("Ignore Global Test Conditions", false));
        }
        public static PropSchemaItem CreateTestConditionsSchemaItem<T>() where T : TestConditionSetReference {
            return TestConditionListUtil.CreateSchemaItem<T>("TestConditionSets",
                "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass.");
        }

        /// <summary>
        /// Adds one new entry of the named variant to loot_actions and uses it as the action tuple.
        /// </summary>
        public static TunableList ExportAction(ExportScriptParams args, string variantName, Action<TunableTuple> action) {
            return ExportAction(args, list => list.AddVariant<TunableTuple>(variantName), action);
        }

        /// <summary>
        /// Each shared setting is exported only if the component has that property, so components
        /// whose schema omits participant, chance or test sets can still use this. The list is
        /// returned for callers that keep adding to it.
        /// </summary>
        public static TunableList ExportAction(ExportScriptParams args, Func<TunableList, TunableTuple> getTupleTunable, Action<TunableTuple> action) {
            TunableList listTunable = args.Tun.Get<TunableList>("loot_actions");
            TunableTuple actionTunable = getTupleTunable(listTunable);

            action(actionTunable);
            if (args.Compo.GetObject("Participant", false) != null) {
                ParticipantUtil.HandleParticipantPropExport(args, actionTunable, "subject", "Participant");
            }
            if (args.Compo.GetObject("Chance", false) != null) {
                HandleChancePropertyExport(args, actionTunable);
            }
            if (args.Compo.GetCollection("TestConditionSets", false) != null) {
                LootUtil.HandleTestConditionsExport(args, actionTunable);
            }

            return listTunable;
        }

        [Obsolete]
        public static TunableList GetListTunable(ExportScript script) {
            return script.Tuning.Get<TunableList>("loot_actions");
        }

        public static void HandleChancePropertyExport(IScriptParams script, TunableTuple tupleTunable) {
            // For example, Chance 60 writes base_chance 60 into a chance tuple, while Chance 100
            // leaves the action with no chance tuple at all.
            if (script.Compo.GetValueAsInt32("Chance") != 100) {
                TunableTuple chanceTunable = tupleTunable.Get<TunableTuple>("chance");
                chanceTunable.Set<TunableBasic>("base_chance", script.Compo.GetObject("Chance"));
            }
        }

        [Obsolete]
        public static void HandleTestConditionPropertyBuild(BuildScript script) {
            script.BuildCollectionCompos("TestConditionSets");
        }

        public static void HandleTestConditionPropertyBuild(Constructor.PropertyNodes.CollectionProp prop) {
            CollectionCompoBuilder.BuildComponents(prop);
        }

        public static void HandleTestConditionsExport(ExportScriptParams args, TunableTuple tupleTunable) {
            bool ignoreGlobal = args.Compo.GetValueAsBool("IgnoreGlobalTests");

            // If there are no test condition sets, add a global one if it exists and if it should
            if (!args.Compo.GetComposInCollection("TestConditionSets").Any()) {
                // With no sets and global tests ignored, the action is exported with no tests.
                if (ignoreGlobal) {
                    return;
                }
                var compo = GetGlobalTestComponent(args.Compo);
                if (compo == null) {
                    return;
                }
                // The inner list is added before the reference is resolved, so an unresolved
                // reference still leaves one empty inner list under tests.
                TunableList listTunable = tupleTunable.Get<TunableList>("tests").Add<TunableList>();
                var element = compo.GetObject("Value").GetReferencedElement();
                if (element == null) {
                    return;
                }
                // The global element's components export into that one inner list, standing in for
                // a single test condition set.
                ExportManager.ExportComponents(element, listTunable);
                return;
            }

            // Each set component exports into the tests list. MergedConProps carries the global
            // Value unless global tests are ignored; it is also null when the element has no
            // global component.
            ExportManager.ExportComponents(args.Compo.GetCollection("TestConditionSets"), args.Tun, null,
                new TestConExportParams(tupleTunable.Get<TunableList>("tests")) {
                    MergedConProps = ignoreGlobal ? null : GetMergedConditionProperties(args)
                });
        }


        [Obsolete]
        public static void HandleTestConditionsExport(ExportScript script, TunableTuple tupleTunable) {
            bool ignoreGlobal = script.Compo.GetValueAsBool("IgnoreGlobalTests");

            // If there are no test condition sets, add a global one if it exists and if it should
            if (!script.CollectionHasComponents("TestConditionSets")) {
                if (ignoreGlobal) {
                    return;
                }
                ExportGlobalTestConditionsOnly(script, tupleTunable);
                return;
            }

            TunableList listTunable = tupleTunable.Get<TunableList>("tests");
            script.ExportCollectionCompos("TestConditionSets", new TestConExportParams(listTunable) {
                MergedConProps = ignoreGlobal ? null : GetMergedConditionProperties(script)
            });
        }

        [Obsolete]
        private static void ExportGlobalTestConditionsOnly(ExportScript script, TunableTuple tupleTunable) {
            var compo = GetGlobalTestComponent(script);
            if (compo == null) {
                return;
            }
            TunableList listTunable = tupleTunable.Get<TunableList>("tests").Add<TunableList>();
            var element = compo.GetObject("Value").GetReferencedElement();
            if (element == null) {
                return;
            }
            script.ExportComponents(element, listTunable);
        }

        /// <summary>
        /// Looks up the first GlobalLootTestConditions component on the component's parent element;
        /// callers treat null as there being none.
        /// </summary>
        private static Constructor.Interfaces.IHasProps GetGlobalTestComponent(Component compo) {
            return compo.GetParentElement().GetFirstCompo(CompoPlugReg.Get<GlobalLootTestConditions>());
        }

        [Obsolete]
        private static Constructor.Interfaces.IHasProps GetGlobalTestComponent(ExportScript script) {
            return script.Compo.GetParentElement().GetFirstCompo(CompoPlugReg.Get<GlobalLootTestConditions>());
        }

        /// <summary>
        /// Wraps the global component's Value in a one-item array, or returns null when the element
        /// has none.
        /// </summary>
        private static IEnumerable<Constructor.PropertyNodes.ObjectProp> GetMergedConditionProperties(IScriptParams args) {
            var compo = GetGlobalTestComponent(args.Compo);
            return compo != null ? new Constructor.PropertyNodes.ObjectProp[] { compo.GetObject("Value") } : null;
        }
    }
}
