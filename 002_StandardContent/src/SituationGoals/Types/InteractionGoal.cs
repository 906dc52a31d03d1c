/*
 * Defines the interaction goal type, exported as SituationGoalObjectInteraction tuning, together
 * with its two list item types. The build script generates an element for each interaction
 * reference. The export script fetches the _goal_test tuple and passes it to every list item's
 * export, so the items fill its affordances and tags lists. The advanced options are then applied
 * to that same tuple. Both scripts are virtual so that a subclass can supply its own.
 */
namespace StandardContent.SituationGoals.Types {
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.Scripts.StandardMethods;
    using Constructor.HelpPages;
    using Constructor.NodeBases;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Scripts.StandardExportScripts;
    using Constructor.Scripts.StandardMethods;
    using Constructor.Tuning;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [AcceptedByElement(typeof(SituationGoal))]
    public class InteractionGoal : SituationGoalType, IBuildableCompo, IExportableTuningCompo {
        // Methods
        public virtual BuildScript GetBuildScript(Component component, object parameter = null) =>
            new NewBuildScript();

        public virtual ExportScript GetExportScript(Component component, object parameter = null) => 
            new NewExportScript();

        protected override void SetupSchema(PropSchema schema) {
            Constructor.PropertyNodes.Plugs.Schemas.PropSchema schema2 = schema;
            // One creator variable is reused for both lists; the presets, allowed item plug and
            // label set on it define each list's entries.
            ListItemCreator creator = new ListItemCreator("Interactions");
            creator.PresetDirectories.Add("Interaction");
            creator.Plugs = new CompoPlug[] { CompoPlugReg.Get<InteractionValue>() };
            creator.Label = "Interactions";
            creator.ElementPlugs = ElementPlugGroups.Interactions;
            schema2.Add(creator);
            Constructor.PropertyNodes.Plugs.Schemas.PropSchema schema3 = schema;
            creator = new ListItemCreator("InteractionTags");
            creator.PresetDirectories.Add("InteractionTag");
            creator.Plugs = new CompoPlug[] { CompoPlugReg.Get<TagValue>() };
            creator.Label = "Interaction Tags";
            schema3.Add(creator);
            // These four properties are added only when IsSimple is false, which is the case
            // unless a subclass overrides it, because the auto-property has no initializer.
            if (!IsSimple) {
                schema.Add("IncludeCancelled", BooleanPlug.CreateSimple("Include Cancelled Interactions", false), null);
                schema.Add("RequireSuccess", new BooleanPlug { 
                    Label = "Require Success",
                    DefaultValue = false,
                    HelpInfo = HelpInfo.CreateSimple("If checked, the objective will only iterate if the interaction is successful. The definition of \"success\" depends on the interaction. For example, for social interactions, the interaction is \"successful\" if it has the desired outcome. For games like chess, the interaction is \"successful\" if the Sim wins.")
                }, null);
                // 0 means no minimum: export skips running_time for 0 and otherwise enables it
                // with that many Sim minutes.
                schema.Add("RunningTime", new IntegarPlug { 
                    Label = "Minimum Running Time",
                    DefaultValue = 0,
                    Minimum = 0,
                    HelpInfo = HelpInfo.CreateSimple("The Sim will have to have been running the interaction for at least this may Sim minutes for the objective to iterate. If \"Wait Until Completion\" is unchecked, the objective will iterate as soon as the Sim has been performing the interaction for this amount of time. This applies only to the specific instance of the interaction, NOT the total amount of time the Sim has ever performed the interaction.")
                }, null);
                schema.Add("WaitUntilCompletion", new BooleanPlug { 
                    Label = "Wait Until Completion",
                    Notice = "This will be ignored (always true) if \"Require Success\" is checked."
                }, null);
            }
        }

        // Properties
        public virtual bool IsSimple { get; }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will be required to perform an interaction.");

        public override string GroupLabel { get; } = "■ Goal Types (Only One Allowed)";

        public override string Label { get; } = "Interaction Goal";

        /// <summary>
        /// TunableClass and TunableModule name the class and module of the exported goal tuning;
        /// the targeted subclass replaces both.
        /// </summary>
        public override string TunableClass { get; } = "SituationGoalObjectInteraction";

        public override string TunableModule { get; } = "situations.situation_goal_object_interaction";

        // Nested Types
        protected class NewBuildScript : BuildScript {
            // Methods
            protected override void Run() {
                // Only the Interactions items are built here; the tag list is exported but not
                // built.
                PropertyMethods.BuildCollectionCompos(this, "Interactions", null);
            }
        }

        protected class NewExportScript : ExportScript {
            // Methods
            protected override void Run() {
                // Both lists export into the same _goal_test tuple, which each item receives as
                // its parameter and casts back to TunableTuple.
                TunableTuple goalTest = base.Tuning.Get<TunableTuple>("_goal_test");
                PropertyMethods.ExportCollectionCompos(this, "Interactions", goalTest);
                PropertyMethods.ExportCollectionCompos(this, "InteractionTags", goalTest);
                // The advanced properties exist only if IsSimple was false when the schema was set
                // up, so a null IncludeCancelled skips every one of them and leaves their tuning
                // entries unset.
                if (PropertyMethods.GetObjectProp(base.Compo, "IncludeCancelled", false) != null) {
                    if (PropertyValueMethods.GetBoolValue(base.Compo, "IncludeCancelled")) {
                        // Leaving the box unchecked leaves consider_cancelled_as_failure unset
                        // rather than writing True.
                        goalTest.Set<TunableBasic>("consider_cancelled_as_failure", "False", null);
                    }
                    long int64Value = PropertyValueMethods.GetInt64Value(base.Compo, "RunningTime");
                    if (int64Value != 0L) {
                        goalTest.SetVariant<TunableBasic>("running_time", "enabled", int64Value.ToString(), null);
                    }
                    if (PropertyValueMethods.GetBoolValue(base.Compo, "RequireSuccess")) {
                        goalTest.SetVariant<TunableEnum>("interaction_outcome", "enabled", "SUCCESS", null);
                    }
                    // test_event is written only when both boxes are unchecked, so Require Success
                    // overrides Wait Until Completion, as the notice says. Example: RunningTime 30
                    // with both unchecked gives running_time 30 and test_event InteractionUpdate,
                    // so per the help text the goal iterates mid-interaction; RunningTime 0 gives
                    // InteractionStart.
                    if (!PropertyValueMethods.GetBoolValue(base.Compo, "WaitUntilCompletion") && !PropertyValueMethods.GetBoolValue(base.Compo, "RequireSuccess")) {
                        if (int64Value != 0L) {
                            goalTest.Set<TunableEnum>("test_event", "InteractionUpdate", null);
                        }
                        else {
                            goalTest.Set<TunableEnum>("test_event", "InteractionStart", null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A list item holding one interaction reference: its build generates the referenced
        /// element, and its export appends that reference's export strings to the affordances list
        /// of the tuple passed as parameter.
        /// </summary>
        public class InteractionValue : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo {
            // Methods
            public BuildScript GetBuildScript(Component component, object parameter) => 
                new RelayBuildScript(script => ElementMethods.GenerateElement(component, "Value", null));

            /// <summary>
            /// Expects the _goal_test TunableTuple as parameter, which NewExportScript passes in.
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter) => 
                new RelayExportScript(delegate(ExportScript script) {
                    ((TunableTuple)parameter).Get<TunableList>("affordances").AddRange<TunableBasic>(RefExportUtil.GetExportStrings(PropertyMethods.GetObjectProp(component, "Value", true)));
                });

            protected override void SetupSchema(PropSchema schema) {
                // References default to tuning and are looked up in the Interaction presets;
                // option key 0 maps to SocialInteraction and key 1 to ImmediateInteraction.
                schema.Add(new RefSchemaItemCreator("Value") { 
                    DefaultType = RefTypes.Tuning,
                    PresetDirs = { "Interaction" },
                    OptionKeyToPlugDictionary = new Dictionary<uint, System.Type> {
                        { 0, typeof(SocialInteractions.SocialInteraction) },
                        { 1, typeof(ImmediateInteractions.ImmediateInteraction) }
                    }
                 });
            }
        }

        /// <summary>
        /// A list item holding one interaction tag string, which is exported as a single enum entry
        /// in the tags list of the tuple passed as parameter.
        /// </summary>
        public class TagValue : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo {
            // Methods
            public BuildScript GetBuildScript(Component component, object parameter) =>
                new RelayBuildScript(script => ElementMethods.GenerateElement(component, "Value", null));

            public ExportScript GetExportScript(Component component, object parameter) =>
                new RelayExportScript(delegate(ExportScript script) {
                    ((TunableTuple)parameter).Get<TunableList>("tags").Add<TunableEnum>(PropertyValueMethods.GetStringValue(component, "Value", true));
                });

            /// <summary>
            /// The item is labelled with its tag text, so a default item shows Interaction_Chat.
            /// </summary>
            protected override string GenerateLabel(Component component) => 
                Constructor.PropertyNodes.PropertyGetter.GetObjectProp(component, "Value", true).Value.ToString();

            protected override void SetupSchema(PropSchema schema) {
                schema.Add("Value", new StringPlug { 
                    Label = "Tag",
                    PresetDirectory = "InteractionTag",
                    DefaultValue = "Interaction_Chat"
                }, null);
            }
        }
    }
}
