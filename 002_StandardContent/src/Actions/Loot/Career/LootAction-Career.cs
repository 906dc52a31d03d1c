/*
 * Defines the career loot actions: demote, promote, change paid time off, fire, join, quit and
 * take a day off. Each plug builds a schema from the participant, a career reference that defaults
 * to an input, its own option fields, a chance, test conditions and an ignore-global-test flag.
 * Each plug's export script derives from CareerLootExportScript. That base adds a "career_loot"
 * variant and writes the career reference, then asks the subclass for its variant under
 * "operations" and lets RunCareer fill it. Most RunCareer overrides write a field only when it
 * differs from the schema default, so default settings leave the tuning without that field.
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
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Base;
using StandardContent.TestConditions;

namespace StandardContent.Actions.Loot.Career
{
    [AcceptedByElement(typeof(Loot))]
    public class DemoteCareerLoot : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        public override BuildScript GetBuildScript(Component component, object parameter = null)
        {
            // The build script only forwards to the shared test condition handling. The same relay
            // is repeated in every plug in this file.
            return new RelayBuildScript(script =>
            {
                LootUtil.HandleTestConditionPropertyBuild(script);
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(Shared.ParticipantUtil.CreateParticipantSchemaItem());
            schema.Add(new RefSchemaItemCreator("Career", typeof(StandardContent.Careers.Base.Career))
            {
                Label = "Career",
                DefaultType = RefTypes.Input
            });
            // Minimum 1 keeps the demotion to at least one level. The default of 1 is the value
            // RunCareer leaves out of the export.
            schema.Add("Levels", new IntegarPlug { Minimum = 1, DefaultValue = 1, Label = "Levels to Demote"});
            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public override bool AllowMultiple => true;
        public override string GroupLabel => "Career Actions";
        public override string Label => "Demote";

        public class BaseExportScript : CareerLootExportScript
        {
            protected override TunableTuple GetCareerActionTunable(TunableTuple actionTunable)
            {
                return actionTunable.Get<TunableList>("operations").AddVariant<TunableTuple>("demote");
            }

            protected override void RunCareer(TunableTuple careerActionTunable)
            {
                var value =
                    Compo.GetValueAsInt32("Levels");
                // A value of 1 writes nothing. For example, 3 writes "levels_to_demote" = "3".
                if (value != 1)
                    careerActionTunable.Set<TunableBasic>("levels_to_demote", value.ToString());
            }
        }
    }

    [AcceptedByElement(typeof(Loot))]
    public class PromoteCareerLoot : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        public override BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new RelayBuildScript(script =>
            {
                LootUtil.HandleTestConditionPropertyBuild(script);
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(Shared.ParticipantUtil.CreateParticipantSchemaItem());
            schema.Add(new RefSchemaItemCreator("Career", typeof(StandardContent.Careers.Base.Career))
            {
                Label = "Career",
                DefaultType = RefTypes.Input
            });
            // Same rules as the demote plug: at least 1 and default 1, and only values other than
            // 1 are exported.
            schema.Add("Levels", new IntegarPlug { Minimum = 1, DefaultValue = 1, Label = "Levels to Promote" });
            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public override bool AllowMultiple => true;
        public override string GroupLabel => "Career Actions";
        public override string Label => "Promote";

        public class BaseExportScript : CareerLootExportScript
        {
            protected override TunableTuple GetCareerActionTunable(TunableTuple actionTunable)
            {
                return actionTunable.Get<TunableList>("operations").AddVariant<TunableTuple>("promote");
            }

            protected override void RunCareer(TunableTuple careerActionTunable)
            {
                var value =
                    Compo.GetValueAsInt32("Levels");
                // For example, 2 writes "levels_to_promote" = "2", while the default 1 writes
                // nothing.
                if (value != 1)
                    careerActionTunable.Set<TunableBasic>("levels_to_promote", value.ToString());
            }
        }
    }


    [AcceptedByElement(typeof(Loot))]
    public class ChangeCareerPTOLoot : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        public override BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new RelayBuildScript(script =>
            {
                LootUtil.HandleTestConditionPropertyBuild(script);
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(Shared.ParticipantUtil.CreateParticipantSchemaItem());
            schema.Add(new RefSchemaItemCreator("Career", typeof(StandardContent.Careers.Base.Career))
            {
                Label = "Career",
                DefaultType = RefTypes.Input
            });
            // Defaults to 0. No minimum is set, so negative amounts can be entered.
            schema.Add("Amount", new DoublePlug { DefaultValue = 0, Label = "Amount" });
            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public override bool AllowMultiple => true;
        public override string GroupLabel => "Career Actions";
        public override string Label => "Change Paid Time Off";

        public class BaseExportScript : CareerLootExportScript
        {
            protected override TunableTuple GetCareerActionTunable(TunableTuple actionTunable)
            {
                return actionTunable.Get<TunableList>("operations").AddVariant<TunableTuple>("pto");
            }

            protected override void RunCareer(TunableTuple careerActionTunable)
            {
                // Unlike the level fields, the amount is written on every export, including 0, and
                // the property object is passed straight through.
                careerActionTunable.Set<TunableBasic>("amount", Compo.GetObject("Amount"));
            }
        }
    }

    [AcceptedByElement(typeof(Loot))]
    public class FireFromCareerLoot : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        public override BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new RelayBuildScript(script =>
            {
                LootUtil.HandleTestConditionPropertyBuild(script);
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(Shared.ParticipantUtil.CreateParticipantSchemaItem());
            schema.Add(new RefSchemaItemCreator("Career", typeof(StandardContent.Careers.Base.Career))
            {
                Label = "Career",
                DefaultType = RefTypes.Input
            });
            // Defaults to false, and only a checked box reaches the export.
            schema.Add("ClearHistory", new BooleanPlug("Clear History", false));
            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public override bool AllowMultiple => true;
        public override string GroupLabel => "Career Actions";
        public override string Label => "Fire from Career";

        public class BaseExportScript : CareerLootExportScript
        {
            protected override TunableTuple GetCareerActionTunable(TunableTuple actionTunable)
            {
                return actionTunable.Get<TunableList>("operations").AddVariant<TunableTuple>("fire");
            }

            protected override void RunCareer(TunableTuple careerActionTunable)
            {
                // Writes "clear_history" = "True" only when checked. An unchecked box leaves the
                // field absent rather than writing "False".
                if (Compo.GetValueAsBool("ClearHistory"))
                    careerActionTunable.Set<TunableBasic>("clear_history", "True");
            }
        }
    }


    [AcceptedByElement(typeof(Loot))]
    public class JoinCareerLoot : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        public override BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new RelayBuildScript(script =>
            {
                LootUtil.HandleTestConditionPropertyBuild(script);
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(Shared.ParticipantUtil.CreateParticipantSchemaItem());
            schema.Add(new RefSchemaItemCreator("Career", typeof(StandardContent.Careers.Base.Career))
            {
                Label = "Career",
                DefaultType = RefTypes.Input
            });
            // 0 means the level is left to be chosen automatically, and it is also the minimum and
            // the default.
            schema.Add("Level", new IntegarPlug { Minimum = 0, DefaultValue = 0, Label = "Level (0 = Auto)" });
            // Defaults to true. RunCareer writes "show_confirmation_dialog" only when it is
            // checked.
            schema.Add("ShowConfirmationDialog", new BooleanPlug("Show Confirmation Dialog", true) {HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("If checked, the player will be asked to quit any careers they currently have. If the player declines, the action will not perform.")});
            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public override bool AllowMultiple => true;
        public override string GroupLabel => "Career Actions";
        public override string Label => "Join Career";

        public class BaseExportScript : CareerLootExportScript
        {
            protected override TunableTuple GetCareerActionTunable(TunableTuple actionTunable)
            {
                return actionTunable.Get<TunableList>("operations").AddVariant<TunableTuple>("join");
            }

            protected override void RunCareer(TunableTuple careerActionTunable)
            {
                var level = Compo.GetValueAsInt32("Level");
                // A level of 0 writes nothing. For example, 4 sets "level_to_join" to its
                // "enabled" variant with the value "4".
                if (level != 0)
                {
                    careerActionTunable.SetVariant<TunableBasic>("level_to_join", "enabled", level.ToString());
                }

                var showDialog = Compo.GetValueAsBool("ShowConfirmationDialog");
                // An unchecked box leaves "show_confirmation_dialog" out instead of writing
                // "False".
                if (showDialog)
                {
                    careerActionTunable.Set<TunableBasic>("show_confirmation_dialog", "True");
                }
            }
        }
    }


    [AcceptedByElement(typeof(Loot))]
    public class QuitCareer : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new RelayBuildScript(script =>
            {
                LootUtil.HandleTestConditionPropertyBuild(script);
            });
        }

        /// <summary>
        /// Only the common fields are offered: there is no option field specific to quitting.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(StandardContent.Shared.ParticipantUtil.CreateParticipantSchemaItem());
            schema.Add(new RefSchemaItemCreator("Career", typeof(StandardContent.Careers.Base.Career))
            {
                Label = "Career",
                DefaultType = RefTypes.Input
            });
            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        public override bool AllowMultiple => true;
        public override string GroupLabel => "Career Actions";
        public override string Label => "Quit Career";

        public class BaseExportScript : CareerLootExportScript
        {
            protected override TunableTuple GetCareerActionTunable(TunableTuple actionTunable)
            {
                return actionTunable.Get<TunableList>("operations").AddVariant<TunableTuple>("quit");
            }

            /// <summary>
            /// Nothing to add. The exported action is the "quit" variant plus the career reference
            /// written by the base Run.
            /// </summary>
            protected override void RunCareer(TunableTuple careerActionTunable)
            {
                
            }
        }
    }

    [AcceptedByElement(typeof(Loot))]
    public class CareerDayOffLoot : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        /// <summary>
        /// The backing values run from 0 to 4 in declaration order. GetReasonValue maps each one to
        /// the enum string written to "reason".
        /// </summary>
        protected enum Reasons : uint
        {
            Default,
            PTO,
            FakeSick,
            MissingWork,
            WorkFromHome
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        public override BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new RelayBuildScript(script =>
            {
                LootUtil.HandleTestConditionPropertyBuild(script);
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(Shared.ParticipantUtil.CreateParticipantSchemaItem());
            schema.Add(new RefSchemaItemCreator("Career", typeof(StandardContent.Careers.Base.Career))
            {
                Label = "Career",
                DefaultType = RefTypes.Input
            });
            // The option starts at Default, which GetReasonValue exports as "NO_TIME_OFF".
            schema.Add("Reason", OptionPlug.CreateFromEnum("Reason", typeof(Reasons), (uint)Reasons.Default));
            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public override bool AllowMultiple => true;
        public override string GroupLabel => "Career Actions";
        public override string Label => "Take Day Off";

        public class BaseExportScript : CareerLootExportScript
        {
            protected override TunableTuple GetCareerActionTunable(TunableTuple actionTunable)
            {
                return actionTunable.Get<TunableList>("operations").AddVariant<TunableTuple>("take_day_off");
            }

            protected override void RunCareer(TunableTuple careerActionTunable)
            {
                // "reason" is written on every export, so the default option produces
                // "NO_TIME_OFF" rather than an absent field.
                careerActionTunable.Set<TunableEnum>("reason", GetReasonValue());
            }

            private string GetReasonValue()
            {
                // The stored option object is unboxed straight to uint, so it must hold a boxed
                // uint. Default, and any value without a case, falls through to "NO_TIME_OFF". For
                // example, FakeSick (2) returns "FAKE_SICK".
                switch ((uint)Compo.GetValueAsObject("Reason"))
                {
                    case (uint)Reasons.PTO:
                        return "PTO";
                    case (uint)Reasons.FakeSick:
                        return "FAKE_SICK";
                    case (uint)Reasons.MissingWork:
                        return "MISSING_WORK";
                    case (uint)Reasons.WorkFromHome:
                        return "WORK_FROM_HOME";
                    default:
                        return "NO_TIME_OFF";
                }
            }
        }
    }


    /// <summary>
    /// Base for every career export script in this file. Subclasses supply only the "operations"
    /// variant and its fields.
    /// </summary>
    public abstract class CareerLootExportScript : LootActionExportScript
    {
        protected abstract TunableTuple GetCareerActionTunable(TunableTuple actionTunable);

        /// <summary>
        /// Each career action is added to the loot action list as a "career_loot" variant.
        /// </summary>
        protected override TunableTuple GetActionTunable(TunableList listTunable)
        {
            return listTunable.AddVariant<TunableTuple>("career_loot");
        }

        protected override void Run(TunableTuple actionTunable)
        {
            // The career is written as the "career_reference" variant before the subclass variant
            // is created, so every exported career action carries the Career property. That
            // happens even for actions whose RunCareer adds nothing.
            actionTunable.SetVariant<TunableTuple>("career", "career_reference").Set<TunableBasic>("reference", Compo.GetObject("Career"));
            // The subclass adds its variant under "operations", and RunCareer then fills that
            // returned tuple rather than the outer action tuple.
            var careerActionTunable = GetCareerActionTunable(actionTunable);
            RunCareer(careerActionTunable);
        }

        protected abstract void RunCareer(TunableTuple careerActionTunable);
    }
}
