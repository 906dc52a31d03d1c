/*
 * Defines two objective-type components that an Objective element accepts. One counts the
 * interactions a Sim performs, and the other passes when the Sim has a listed buff. Each
 * component's build script builds the entries in its list properties. Each export script derives
 * from ObjectiveTypeExportScript, which writes objective_test once and hands the resulting test
 * tuple to Run. Run sets objective_completion_type, fills optional test fields from the schema
 * options, and exports every list entry. Each entry's own export script casts the passed parameter
 * back to that tuple and appends to one list in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Language;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent;
using StandardContent.Buffs;
using StandardContent.Objectives.Types;
using static Constructor.Scripts.StandardMethods.ElementMethods;
using static Constructor.Scripts.StandardMethods.PropertyMethods;
using static Constructor.Scripts.StandardMethods.PropertyValueMethods;

namespace StandardContent.Objectives.Types
{
    /// <summary>
    /// Attaches this component to Objective elements. The group label is shared with BuffObjective
    /// and TraitObjective, and the base export script reports an error if more than one of them
    /// exports on the same objective.
    /// </summary>
    [AcceptedByElement(typeof(StandardContent.Objectives.Objective), 0)]
    public class InteractionObjective : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo
    {
        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim performs a specified interaction from a list or tag.");

        public override string Label => "Interaction Objective";

        /// <summary>
        /// Ignores both arguments and returns a new script on each call.
        /// </summary>
        public BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new NewBuildScript();
        }
        protected class NewBuildScript : BuildScript
        {
            protected override void Run()
            {
                // Only the Interactions list is built here; InteractionTags entries are exported
                // below but not built.
                BuildCollectionCompos(this, "Interactions");
            }
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Sets objective_test to the ran_interaction_test variant and returns its tuple,
                // which Run fills with the interaction fields. The base class calls this only
                // after checking that objective_test is still unset.
                return Tuning.SetVariant<TunableTuple>("objective_test", "ran_interaction_test");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Each completion type picks one objective_completion_type variant and copies
                // Completion Number into its required count. For example, Unique Lots with 3
                // writes unique_locations with unique_locations_required_to_pass set to 3. A value
                // outside the five members writes no completion type.
                switch ((CompletionTypes)GetObjectValue(Compo, "CompletionType"))
                {
                    case CompletionTypes.Iterations:
                        Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations").Set<TunableBasic>("iterations_required_to_pass", GetObjectProp(Compo, "CompletionNumber"));
                        break;
                    case CompletionTypes.UniqueSimTargets:
                        Tuning.SetVariant<TunableTuple>("objective_completion_type", "unique_targets").Set<TunableBasic>("unique_targets_required_to_pass", GetObjectProp(Compo, "CompletionNumber"));
                        break;
                    case CompletionTypes.UniqueObjectTargets:
                        // Object targets reuse the unique_targets variant of Sim targets and
                        // differ only by id_to_check being INSTANCE. The variant tuple is kept in
                        // a local so both fields can be set on it.
                        var vt = Tuning.SetVariant<TunableTuple>("objective_completion_type", "unique_targets");
                        vt.Set<TunableEnum>("id_to_check", "INSTANCE");
                        vt.Set<TunableBasic>("unique_targets_required_to_pass", GetObjectProp(Compo, "CompletionNumber"));
                        break;
                    case CompletionTypes.UniqueLots:
                        Tuning.SetVariant<TunableTuple>("objective_completion_type", "unique_locations").Set<TunableBasic>("unique_locations_required_to_pass", GetObjectProp(Compo, "CompletionNumber"));
                        break;
                    case CompletionTypes.UniqueNeighborhoods:
                        Tuning.SetVariant<TunableTuple>("objective_completion_type", "unique_worlds").Set<TunableBasic>("unique_worlds_required_to_pass", GetObjectProp(Compo, "CompletionNumber"));
                        break;
                }

                // Both lists write into the same test tuple: each InteractionValue entry adds to
                // affordances and each TagValue entry adds to tags.
                ExportCollectionCompos(this, "Interactions", testTunable);
                ExportCollectionCompos(this, "InteractionTags", testTunable);

                // When unchecked, consider_cancelled_as_failure is left out of the tuning entirely
                // rather than written as True.
                if (GetBoolValue(Compo, "IncludeCancelled"))
                {
                    testTunable.Set<TunableBasic>("consider_cancelled_as_failure", "False");
                }

                // Zero, which is the schema default and minimum, means running_time is omitted.
                // Any other value, such as 30, is written as the enabled variant with the text
                // "30". The same value is checked again below to pick the test event.
                long runningTime = GetInt64Value(Compo, "RunningTime");
                if (runningTime != 0)
                {
                    testTunable.SetVariant<TunableBasic>("running_time", "enabled", runningTime.ToString());
                }

                if (GetBoolValue(Compo, "RequireSuccess") is true)
                {
                    testTunable.SetVariant<TunableEnum>("interaction_outcome", "enabled", "SUCCESS");
                } //Note that the game ignores tne "wait until completion" setting if "interaction_outcome" is enabled, but we do want the latter to be checked in this case.

                // test_event is written only when both Wait Until Completion and Require Success
                // are unchecked, and is otherwise left out. For example, both unchecked with a
                // running time of 30 gives InteractionUpdate, while a running time of 0 gives
                // InteractionStart.
                if (GetBoolValue(Compo, "WaitUntilCompletion") == false && GetBoolValue(Compo, "RequireSuccess") == false)
                {
                    if (runningTime != 0)
                    {
                        testTunable.Set<TunableEnum>("test_event", "InteractionUpdate");
                    }
                    else
                    {
                        testTunable.Set<TunableEnum>("test_event", "InteractionStart");
                    }
                }
            }
        }

        /// <summary>
        /// The export script reads these properties by their string keys, so renaming a key here
        /// requires the same change in every getter call above.
        /// </summary>
        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("CompletionType", OptionPlug.CreateFromEnum("Completion Type", typeof(CompletionTypes)));

            // With a minimum and default of 1, every completion variant is exported with a
            // required count of at least one.
            schema.Add("CompletionNumber", new IntegarPlug()
            {
                Label = "Completion Number",
                DefaultValue = 1,
                Minimum = 1
            });

            schema.Add(new ListItemCreator("Interactions")
            {
                PresetDirectories = { "Interaction" },
                Plugs = new CompoPlug[]
                {
                    CompoPlugReg.Get<InteractionValue>()
                },
                Label = "Interactions",
            });

            schema.Add(new ListItemCreator("InteractionTags")
            {
                PresetDirectories = { "InteractionTag" },
                Plugs = new CompoPlug[]
                {
                    CompoPlugReg.Get<TagValue>()
                },
                Label = "Interaction Tags",
            });

            schema.Add("IncludeCancelled", BooleanPlug.CreateSimple("Include Cancelled Interactions"));

            schema.Add("RequireSuccess", new BooleanPlug()
            {
                Label = "Require Success",
                DefaultValue = false,
                HelpInfo = HelpInfo.CreateSimple("If checked, the objective will only iterate if the interaction is successful. The definition of \"success\" depends on the interaction. " +
                "For example, for social interactions, the interaction is \"successful\" if it has the desired outcome. For games like chess, the interaction is \"successful\" if the Sim wins."),
            }
            );
            // The minimum keeps the value non-negative. The value 0 itself switches the
            // running_time field off on export.
            schema.Add("RunningTime", new IntegarPlug()
            {
                Label = "Minimum Running Time",
                DefaultValue = 0,
                Minimum = 0,
                HelpInfo = HelpInfo.CreateSimple("The Sim will have to have been running the interaction for at least this may Sim minutes for the objective to iterate. " +
                "If \"Wait Until Completion\" is unchecked, the objective will iterate as soon as the Sim has been performing the interaction for this amount of time. " +
                "This applies only to the specific instance of the interaction, NOT the total amount of time the Sim has ever performed the interaction.")
            });
            schema.Add("WaitUntilCompletion", new BooleanPlug()
            {
                Label = "Wait Until Completion",
                Notice = "This will be ignored (always true) if \"Require Success\" is checked."
            }); //Note: This is "test_event": "InteractionUpdate" if unchecked and running_time is enabled, or "InteractionStart" if not checked and running_time is disabled.
        }

        /// <summary>
        /// List entry holding one interaction reference. Building generates the referenced element.
        /// Exporting casts the parameter to TunableTuple, so it has to be the test tuple handed
        /// down by the objective's export script.
        /// </summary>
        public class InteractionValue : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
        {
            public BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript(script =>
                {
                    GenerateElement(component, "Value");
                });
            }

            public ExportScript GetExportScript(Component component, object parameter)
            {
                // GetExportStrings yields a sequence, and every item in it is appended to the
                // affordances list.
                return new RelayExportScript(script =>
                {
                    ((TunableTuple)parameter).Get<TunableList>("affordances").AddRange<TunableBasic>(RefExportUtil.GetExportStrings(GetObjectProp(component, "Value")));
                });
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value")
                {
                    DefaultType = RefTypes.LocalAndExternal,
                    PresetDirs = { "Interaction" }
                });
            }
        }

        /// <summary>
        /// List entry holding one interaction tag as text. Its export adds that text as an enum
        /// item to the tags list of the passed test tuple.
        /// </summary>
        public class TagValue : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
        {
            public BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript(script =>
                {
                    GenerateElement(component, "Value");
                });
            }

            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new RelayExportScript(script =>
                {
                    ((TunableTuple)parameter).Get<TunableList>("tags").Add<TunableEnum>(GetStringValue(component, "Value"));
                });
            }

            protected override string GenerateLabel(Component component)
            {
                // Shows the stored tag text as the entry's label in the list.
                return PropertyGetter.GetObjectProp(component, "Value", true).Value.ToString();
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add("Value", new StringPlug()
                {
                    Label = "Tag",
                    PresetDirectory = "InteractionTag",
                    DefaultValue = "Interaction_Chat"
                });

            }
        }

        /// <summary>
        /// Options for the Completion Type dropdown; the export switch handles each of the five
        /// members.
        /// </summary>
        public enum CompletionTypes : uint
        {
            Iterations,
            UniqueSimTargets,
            UniqueObjectTargets,
            UniqueLots,
            UniqueNeighborhoods
        }
    }

    /// <summary>
    /// Buff objective type. It exports the buff_added test with use_test_result completion, and
    /// each Accepted Buffs entry appends its buff references to acceptable_buffs in the test tuple.
    /// </summary>
    [AcceptedByElement(typeof(StandardContent.Objectives.Objective), 0)]
    public class BuffObjective : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo
    {
        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim has at least one buff from a list.");

        public override string Label => "Buff Objective";

        public BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new NewBuildScript();
        }
        protected class NewBuildScript : BuildScript
        {
            protected override void Run()
            {
                BuildCollectionCompos(this, "Values");
            }
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Sets objective_test to the buff_added variant; the base class has already
                // ensured no other objective type set it first.
                return Tuning.SetVariant<TunableTuple>("objective_test", "buff_added");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Names use_test_result directly and writes no count field; this component has no
                // Completion Number property.
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
                ExportCollectionCompos(this, "Values", testTunable);
            }
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // The list is tied to Buff elements through ElementPlugs and to Value entries through
            // Plugs.
            schema.Add(new ListItemCreator("Values")
            {
                ElementPlugs = new ElementPlug[] { ElementPlugRegistry.Get<Buff>()},
                Plugs = new CompoPlug[]
                {
                    CompoPlugReg.Get<Value>()
                },
                Label = "Accepted Buffs",
            });
        }

        /// <summary>
        /// Buff reference entry. Its export casts the parameter to the test tuple and appends the
        /// reference's export strings to acceptable_buffs.
        /// </summary>
        public class Value : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
        {
            public BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript(script =>
                {
                    GenerateElement(component, "Value");
                });
            }

            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new RelayExportScript(script =>
                {
                    ((TunableTuple)parameter).Get<TunableList>("acceptable_buffs").AddRange<TunableBasic>(RefExportUtil.GetExportStrings(GetObjectProp(component, "Value")));
                });
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Buff))
                {
                    DefaultType = RefTypes.LocalAndExternal
                });
            }
        }
    }
}
