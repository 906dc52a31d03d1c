/*
 * Defines a targeted variant of the interaction goal that keeps the base schema and export. It
 * adds a target test condition set, a choice of how the target Sim is picked, and an option for
 * counting Sims outside the situation. Its build script builds the interaction list and generates
 * the target test element. Its export script runs the base export first, then writes the target
 * tests, the target option and the outside-Sims flag into the same tuning.
 */
namespace StandardContent.SituationGoals.Types {
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Scripts.StandardMethods;
    using Constructor.HelpPages;
    using Constructor.NodeBases;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Scripts.StandardMethods;
    using Constructor.Tuning;
    using System;
    using System.Xml.Serialization;

    [AcceptedByElement(typeof(SituationGoal))]
    public class TargettedInteractionGoal : InteractionGoal {
        // Methods
        public override BuildScript GetBuildScript(Component component, object parameter = null) => 
            new TargettedBuildScript();

        public override ExportScript GetExportScript(Component component, object parameter = null) => 
            new TargettedExportScript();

        protected override void SetupSchema(PropSchema schema) {
            // Base setup runs first, so the interaction lists are included, and so are the four
            // advanced options, because IsSimple is not overridden here.
            base.SetupSchema(schema);
            schema.Add(new RefSchemaItemCreator("TargetTests", typeof(StandardContent.TestConditions.TestConditionSet)) { Label="Target Test Condition Set", DefaultType=RefTypes.Element });
            // The default index 0 is Any, for which export writes no _target_option entry.
            ObjectPropertyPlug s = OptionPlug.CreateFromEnum("Specific Target", typeof(SpecificTargets), 0);
            s.Notice = "Note: Use {1.SimName} in the goal name to display the target's Sim.";
            schema.Add("SpecificTarget", s, null);
            schema.Add("AcceptSimsOutsideSituation", BooleanPlug.CreateSimple("Allow Sims Outside Situation", false), null);
        }

        // Properties
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will be required to perform a social interaction on a Sim. Unlike a standard interaction goal, this allows you to require the target Sim meet a set of test conditions.");

        public override string Label { get; } = "Targetted Interaction Goal";

        public override string TunableClass { get; } = "SituationGoalRanInteractionOnTargetedSim";

        public override string TunableModule { get; } = "situations.situation_goal_targeted_sim";

        // Nested Types
        protected class TargettedBuildScript : BuildScript {
            // Methods
            protected override void Run() {
                // Unlike the base build script, this one also generates the TargetTests element so
                // that export can resolve it.
                PropertyMethods.BuildCollectionCompos(this, "Interactions", null);
                ElementMethods.GenerateElement(base.Compo, "TargetTests", null);
            }
        }

        protected class TargettedExportScript : NewExportScript {
            // Methods
            protected override void Run() {
                // The base export fills _goal_test and applies the advanced options before the
                // target settings are added.
                base.Run();
                Constructor.Elements.Element referencedElement = Constructor.Elements.GeneratedElementGetter.GetReferencedElement(PropertyMethods.GetObjectProp(base.Compo, "TargetTests", true));
                // A null element skips _target_tests entirely.
                if (referencedElement != null) {
                    StandardContent.TestConditions.TestConditionSet plug = (StandardContent.TestConditions.TestConditionSet)referencedElement.Plug;
                    TunableList option = base.Tuning.Get<TunableList>("_target_tests");
                    plug.ExportTestCons(referencedElement, base.Tuning.Get<TunableList>("_target_tests"), new StandardContent.TestConditions.TestConExportParams(option));
                }
                // The stored option is unboxed as uint and cast to SpecificTargets; Any matches no
                // case, so _target_option is written only for the other three values.
                switch ((SpecificTargets)(uint)PropertyValueMethods.GetObjectValue(base.Compo, "SpecificTarget", true)) {
                    case SpecificTargets.Random: {
                        base.Tuning.Set<TunableEnum>("_target_option", "GoalSystemChoice", null);
                        break;
                    }
                    case SpecificTargets.InheritedFromPreviousChainedGoal: {
                        base.Tuning.Set<TunableEnum>("_target_option", "Inherited", null);
                        break;
                    }
                    case SpecificTargets.RandomExcludingInherited: {
                        base.Tuning.Set<TunableEnum>("_target_option", "GoalSystemChoiceExcludingInherited", null);
                        break;
                    }
                }
                // Leaving the box unchecked writes nothing, so _select_sims_outside_of_situation
                // stays unset.
                if (PropertyValueMethods.GetBoolValue(base.Compo, "AcceptSimsOutsideSituation")) {
                    base.Tuning.Set<TunableBasic>("_select_sims_outside_of_situation", "True", null);
                }
            }
        }

        /// <summary>
        /// Values 0 to 3 are the option indices stored by the Specific Target plug.
        /// </summary>
        public enum SpecificTargets : uint {
            Any,
            Random,
            InheritedFromPreviousChainedGoal,
            RandomExcludingInherited
        }
    }
}
