/*
 * Defines the "Add Buff" loot action, which exposes a participant, a buff reference, an
 * ignore-if-present flag, a chance and test conditions, and exports them as a "buff" variant in a
 * loot action list. One static BuffRefHandler is shared by setup, build and export, so the buff
 * property is read under the id "Buff" in each of them. When the ignore flag is checked, the
 * export also writes a buff blacklist test that names that same buff into the action's test lists.
 */
using System.Linq;
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;

namespace StandardContent.Actions.Loot.Buffs
{
    [AcceptedByElement(typeof(StandardContent.Actions.Loot.Loot))]
    public class AddBuffAction : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        /// <summary>
        /// Static, so every AddBuffAction instance shares this handler. Its PropId "Buff" must
        /// match the property that IgnoreIfHasBuff reads through Compo.GetObject("Buff"). The flags
        /// turn on the duration, reason, emotion and emotion category options of the reference.
        /// </summary>
        public static BuffRefHandler RefHandler { get; } = new BuffRefHandler
        {
            IncludeOptions = BuffRefHandlerFlags.IncludeDuration | BuffRefHandlerFlags.IncludeReason | BuffRefHandlerFlags.IncludeEmotion | BuffRefHandlerFlags.IncludeEmotionCategory,
            DefaultRefType = RefTypes.New,
            PropId = "Buff",
            PropLabel = "Buff"
        };

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void OnBuild(Component compo, object parameter)
        {
            // The handler gets no parameter. The test condition sets are then handled from the
            // component's "TestConditionSets" collection.
            RefHandler.OnBuild(compo,null);
			LootUtil.HandleTestConditionPropertyBuild(compo.GetCollection("TestConditionSets"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(Shared.ParticipantUtil.CreateParticipantSchemaItem());
            schema.Add(RefHandler.OnSetupSchema());
            // The default is true, so a newly added action exports the blacklist test unless the
            // user unchecks it.
            schema.Add("IgnoreIfHasBuff", new BooleanPlug("Ignore if the Sim Already Has the Buff", true));
			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditions.TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public override bool AllowMultiple => true;
        public override string GroupLabel => "Buff Actions";
        public override string Label => "Add Buff";

        protected class NewExportScript : LootActionExportScript
        {
            protected override TunableTuple GetActionTunable(TunableList listTunable)
            {
                return listTunable.AddVariant<TunableTuple>("buff");
            }

            protected override void LateRun(TunableTuple actionTunable)
            {
                // The buff reference is exported here and again in Run. The blacklist test is only
                // written in this method.
                RefHandler.OnExport(this, actionTunable);
                
                if(Compo.GetValueAsBool("IgnoreIfHasBuff"))
                {
                    var testsTunable = actionTunable.Get<TunableList>("tests");
                    // If "tests" already holds test lists, the blacklist test is appended to each
                    // of them. If it is empty, a new test list is created that holds only that
                    // test. The cast assumes every child of "tests" is a TunableList.
                    if (testsTunable.ChildTunables.Any())
                        foreach (var childTunable in testsTunable.ChildTunables)
                        {
                            IgnoreIfHasBuff((TunableList) childTunable);
                        }
                    else
                        IgnoreIfHasBuff(testsTunable.Add<TunableList>());
                }
            }

            protected override void Run(TunableTuple actionTunable)
            {
                RefHandler.OnExport(this, actionTunable);
            }

            /// <summary>
            /// Adds a "buff" test variant whose "blacklist" list gets one item built from the Buff
            /// property.
            /// </summary>
            private void IgnoreIfHasBuff(TunableList testListTunable)
            {
                testListTunable.AddVariant<TunableTuple>("buff")
                    .Get<TunableList>("blacklist")
                    .AddItemFromProperty<TunableBasic>(Compo.GetObject("Buff"));
            }
        }
    }
}
