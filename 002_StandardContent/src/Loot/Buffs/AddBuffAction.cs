/*
 * Defines a loot action that gives a participant a buff, with chance, test-condition and
 * global-test options taken from LootUtil. The build script lets the shared BuffReferenceHandler
 * and LootUtil prepare the buff and test-condition properties. The export script adds a "buff"
 * variant to the loot's action list and writes the buff through the same handler. When
 * IgnoreIfHasBuff is set, export also adds a buff test whose blacklist holds the chosen buff.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;
using StandardContent.TestConditions;
using StandardContent.Utilities;
using System.Linq;

namespace StandardContent.Loot.Buffs
{
    [AcceptedByElement(typeof(Loot), 0)]
    public class AddBuffAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        public override string Label { get; } = "Add Buff";

        public override bool AllowMultiple { get; } = true;

        public override string GroupLabel { get; } = "Buff Actions";

        public BuildScript GetBuildScript(Component component, object? parameter = null)
        {
            return new StandardExportScripts.RelayBuildScript(script =>
            {
                BuffReferenceHandler.HelpBuildScript(script);

                LootUtil.HandleTestConditionPropertyBuild(script);
            });
        }

        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(Constructor.PropertyNodes.Plugs.Schemas.PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, label: "Participant", helpInfo: "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));

            schema.Add(BuffReferenceHandler.GetSchemaItem());

            schema.Add("IgnoreIfHasBuff",
                Constructor.PropertyNodes.Plugs.BooleanPlug.CreateSimple("Ignore if the Sim Already Has the Buff", true));

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        /// <summary>
        /// This is static, so one handler instance serves the schema item, the build step and both
        /// export passes. Its PropertyId "Buff" is also the key IgnoreIfHasBuff reads back when it
        /// fills the blacklist.
        /// </summary>
        public static BuffRefHandler BuffReferenceHandler { get; } = new()
        {
            IncludeReason = true,
            IncludeInfo = true,
            IncludeEmotion = true,
            DefaultReferenceType = Constructor.PropertyNodes.Plugs.References.RefTypes.Element,
            PropertyId = "Buff",
            PropertyLabel = "Buff",
            IncludeDuration = true,
            IncludeAddEmotionCategory = true,
        };

        protected class NewExportScript : LootActionExportScript
        {
            protected override TunableTuple GetActionTunable(TunableList listTunable)
            {
                return listTunable.AddVariant<TunableTuple>("buff");
            }

            /// <summary>
            /// Reads the "tests" list of the action tunable. Each child is cast to TunableList, so
            /// a child of any other type makes the cast throw InvalidCastException.
            /// </summary>
            protected override void LateRun(TunableTuple actionTunable)
            {
                BuffReferenceHandler.HandleExport(this, actionTunable);

                if (PropertyValueMethods.GetBoolValue(Compo, "IgnoreIfHasBuff"))
                {
                    var testListTunable = actionTunable.Get<TunableList>("tests");

                    // When test sets already exist, the buff check is appended to every one of
                    // them so none lacks it; for example, two sets each get their own buff test
                    // with the same blacklist entry. When there are none, a new set holding only
                    // that test is created.
                    if (testListTunable.ChildTunables.Any())
                    {
                        foreach (var tun in testListTunable.ChildTunables)
                        {
                            IgnoreIfHasBuff((TunableList)tun);
                        }
                    }
                    else
                    {
                        IgnoreIfHasBuff(testListTunable.Add<TunableList>());
                    }
                }
            }

            protected override void Run(TunableTuple actionTunable)
            {
                BuffReferenceHandler.HandleExport(this, actionTunable);
            }

            /// <summary>
            /// Adds a "buff" variant test to the given set and puts the Buff property's value into
            /// that test's blacklist.
            /// </summary>
            private void IgnoreIfHasBuff(TunableList testListTunable)
            {
                testListTunable.AddVariant<TunableTuple>("buff")
                    .Get<TunableList>("blacklist")
                    .AddItemFromProperty<TunableBasic>(PropertyMethods.GetObjectProp(Compo, "Buff"));
            }
        }
    }
}
