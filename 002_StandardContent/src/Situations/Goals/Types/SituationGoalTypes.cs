/*
 * Defines the interaction goal type and a targeted variant built on it. `InteractionGoal.OnSetup`
 * builds the schema: interaction and tag lists, plus four timing and outcome options unless
 * `IsSimple` is true. `OnExport` turns those properties into fields of the `_goal_test` tuple.
 * `TargettedInteractionGoal` calls the base methods first and then adds its target test set,
 * target choice and outside-Sims flag. The exported tuning class and module come from the
 * `TunableClass` and `TunableModule` overrides.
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
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.ListValues;
using StandardContent.TestConditions;
using System;
using System.Collections.Generic;
namespace StandardContent.Situations.Goals.Types
{
    [AcceptedByElement(typeof(SituationGoal))]
    public class TargettedInteractionGoal : InteractionGoal
    {
        /// <summary>
        /// Values are stored as `uint` by the option plug. `Any` is 0 and the default, and it
        /// writes nothing on export.
        /// </summary>
        public enum SpecificTargets : uint
        {
            Any = 0,
            Random,
            InheritedFromPreviousChainedGoal,
            RandomExcludingInherited,
        }

        public override void OnExport(ExportScriptParams args, object parameter)
        {
            // The base export runs first, filling `_goal_test` with the interaction settings. The
            // target settings below are then added alongside them.
            base.OnExport(args, parameter);

            Element conpre = RefPlug.GetReferencedElement(PropGetter.GetObject(args.Compo, "TargetTests"));
            // The target test set is optional. A reference that resolves to null leaves
            // `_target_tests` untouched.
            if (conpre != null)
            {
                var conParent = (TestConditionSet)conpre.Plug;
                var targetTestsCollection = args.Tun.Get<TunableList>("_target_tests");
                conParent.ExportTestCons(conpre, targetTestsCollection, new TestConExportParams(targetTestsCollection));
            }
            // The stored option is unboxed as `uint`, then cast to the enum. `Any` has no case, so
            // `_target_option` keeps its default. For example, choosing
            // `InheritedFromPreviousChainedGoal` (value 2) writes `Inherited`.
            switch ((SpecificTargets)(uint)PropGetter.GetValueAsObject(args.Compo, "SpecificTarget"))
            {
                case SpecificTargets.Random:
                    args.Tun.Set<TunableEnum>("_target_option", "GoalSystemChoice");
                    break;
                case SpecificTargets.InheritedFromPreviousChainedGoal:
                    args.Tun.Set<TunableEnum>("_target_option", "Inherited");
                    break;
                case SpecificTargets.RandomExcludingInherited:
                    args.Tun.Set<TunableEnum>("_target_option", "GoalSystemChoiceExcludingInherited");
                    break;
            }
            // Only a checked box writes anything. Unchecked leaves
            // `_select_sims_outside_of_situation` at its default.
            if (PropGetter.GetValueAsBool(args.Compo, "AcceptSimsOutsideSituation"))
            {
                args.Tun.Set<TunableBasic>("_select_sims_outside_of_situation", "True");
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Calling the base first puts the interaction lists and, unless `IsSimple`, the timing
            // options in the schema before the target options.
            base.OnSetup(schema);
            schema.Add(new RefSchemaItemCreator("TargetTests", typeof(TestConditionSet))
            {
                Label = "Target Test Condition Set",
                DefaultType = RefTypes.New,
                ShouldAutoBuild = true
            });
            OptionPlug opt = OptionPlug.CreateFromEnum("Specific Target", typeof(SpecificTargets), (uint)SpecificTargets.Any);
            opt.Notice = "Note: Use {1.SimName} in the goal name to display the target's Sim.";
            schema.Add("SpecificTarget", opt);
            schema.Add("AcceptSimsOutsideSituation", new BooleanPlug("Allow Sims Outside Situation", false));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will be required to perform a social interaction on a Sim. Unlike a standard interaction goal, this allows you to require the target Sim meet a set of test conditions.");

        public override string Label { get; } = "Targetted Interaction Goal";
        public override string TunableClass { get; } = "SituationGoalRanInteractionOnTargetedSim";
        public override string TunableModule { get; } = "situations.situation_goal_targeted_sim";
    }
}
namespace StandardContent.Situations.Goals.Types
{
    [AcceptedByElement(typeof(SituationGoal))]
    public class InteractionGoal : SituationGoalType, IExportableTuningCompo
    {
        /// <summary>
        /// `OnSetup` reads this flag. When an override returns true, the four advanced options are
        /// left out of the schema, and `OnExport` stops after the lists.
        /// </summary>
        public virtual bool IsSimple { get; } = false;

        public virtual void OnExport(ExportScriptParams args, object parameter)
        {
            // All settings below go into the existing `_goal_test` tuple fetched here, not a new
            // one.
            TunableTuple goalTest = args.Tun.Get<TunableTuple>("_goal_test");

            goalTest.ListReferenceExportStrings("affordances", PropGetter.GetCollection(args.Compo, "Interactions"));
            goalTest.ListStringValues<TunableEnum>("tags", PropGetter.GetCollection(args.Compo, "InteractionTags"));

            // A null `IncludeCancelled` ends export after affordances and tags. `OnSetup` adds
            // that key only when `IsSimple` is false.
            if (PropGetter.GetObject(args.Compo, "IncludeCancelled", false) == null)
                return;
            if (PropGetter.GetValueAsBool(args.Compo, "IncludeCancelled"))
            {
                // Checking the option writes `consider_cancelled_as_failure` as False, so
                // cancelled interactions also count.
                goalTest.Set<TunableBasic>("consider_cancelled_as_failure", "False");
            }

            // 0, the schema default and minimum, means no minimum running time. For example, 30
            // writes `running_time` as an enabled variant with "30".
            var runningTime = PropGetter.GetValueAsInt64(args.Compo, "RunningTime");
            if (runningTime != 0)
            {
                goalTest.SetVariant<TunableBasic>("running_time", "enabled", runningTime.ToString());
            }

            if (PropGetter.GetValueAsBool(args.Compo, "RequireSuccess"))
            {
                // `RequireSuccess` restricts the goal to a `SUCCESS` outcome.
                goalTest.SetVariant<TunableEnum>("interaction_outcome", "enabled", "SUCCESS");
            }

            // `test_event` is chosen only when neither `WaitUntilCompletion` nor `RequireSuccess`
            // is checked, so `RequireSuccess` overrides waiting, as the option's notice says. With
            // `RunningTime` 30 the event is `InteractionUpdate`, and with 0 it is
            // `InteractionStart`. If either box is checked, the default event stays.
            if (!PropGetter.GetValueAsBool(args.Compo, "WaitUntilCompletion") && !PropGetter.GetValueAsBool(args.Compo, "RequireSuccess"))
            {
                if (runningTime != 0)
                {
                    goalTest.Set<TunableEnum>("test_event", "InteractionUpdate");
                }
                else
                {
                    goalTest.Set<TunableEnum>("test_event", "InteractionStart");
                }
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The interactions list holds shared `InteractionValue` components and can batch-add
            // presets from the `Interaction` directory.
            schema.Add("Interactions", ListPlug.Create(new CompoPlugBase[]
            {
                    CompoPlugReg.Get<StandardContent.Shared.ListValues.InteractionValue>()
            }, ElementPlugGroups.Interactions, new ListPlugBuildOptions()
            {
                BatchAddPresetDirectories = new List<string> { "Interaction" },
                Label = "Interactions",
                ShouldAutoBuild = true
            }));

            schema.Add("InteractionTags", ListPlug.Create(typeof(InteractionTagValue), new ListPlugBuildOptions()
            {
                BatchAddPresetDirectories = new List<string> { "InteractionTag" },
                Label = "Interaction Tags"
            }));

            // These four keys exist only for non-simple goals, and `OnExport` relies on
            // `IncludeCancelled` being absent to skip them.
            if (!IsSimple)
            {
                schema.Add("IncludeCancelled", new BooleanPlug("Include Cancelled Interactions", false));
                schema.Add("RequireSuccess", new BooleanPlug("Require Success", false) { HelpInfo = HelpInfo.CreateSimple("If checked, the objective will only iterate if the interaction is successful. The definition of \"success\" depends on the interaction. For example, for social interactions, the interaction is \"successful\" if it has the desired outcome. For games like chess, the interaction is \"successful\" if the Sim wins.") });
                schema.Add("RunningTime", new IntegarPlug() { Label = "Minimum Running Time", DefaultValue = 0, Minimum = 0, HelpInfo = HelpInfo.CreateSimple("The Sim will have to have been running the interaction for at least this may Sim minutes for the objective to iterate. If \"Wait Until Completion\" is unchecked, the objective will iterate as soon as the Sim has been performing the interaction for this amount of time. This applies only to the specific instance of the interaction, NOT the total amount of time the Sim has ever performed the interaction.") });
                // The notice reflects the export logic above: with `RequireSuccess` checked, no
                // early `test_event` is written, whatever this box holds.
                schema.Add("WaitUntilCompletion", new BooleanPlug("Wait Until Completion", false)
                {
                    Notice = "This will be ignored (always true) if \"Require Success\" is checked.",
                });
            }
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will be required to perform an interaction.");

        public override string GroupLabel { get; } = "■ Goal Types (Only One Allowed)";
        public override string Label { get; } = "Interaction Goal";
        public override string TunableClass { get; } = "SituationGoalObjectInteraction";
        public override string TunableModule { get; } = "situations.situation_goal_object_interaction";

        /// <summary>
        /// The `true` argument makes any use of this nested class a compile error, so all code must
        /// refer to the shared type.
        /// </summary>
        [Obsolete("Use shared InteractionValue instead", true)]
        public class InteractionValue : ListValueComponentPlug
        {
            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value")
                {
                    DefaultType = RefTypes.Input,
                    PresetDirs = { "Interaction" },
                    OptionKeyToPlugDictionary = ElementPlugGroups.InteractionDictionary,
                    ShouldAutoBuild = true
                });
            }
        }

        [Obsolete("Use shared InteractionTagValue instead", true)]
        public class TagValue : ListValueComponentPlug
        {
            protected override void OnSetup(PropSchema schema)
            {
                schema.Add("Value", new StringPlug("Tag", "InteractionTag")
                {
                    DefaultValue = "Interaction_Chat"
                });
            }

            /// <summary>
            /// The list entry is labelled with the tag string stored under `Value`.
            /// </summary>
            protected override string GenerateLabel(Component component)
            {
                return PropGetter.GetObject(component, "Value").Value.ToString();
            }
        }
    }
}
