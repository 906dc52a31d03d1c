/*
 * Defines an objective type that completes when the Sim runs chosen interactions, and exports it
 * as tuning. OnSetup builds the editor fields: a completion mode and count, lists of interactions
 * and interaction tags, and flags for cancelled interactions, success, minimum running time and
 * waiting for completion. On export, NewExportScript fills a "ran_interaction_test" tuple from
 * those fields and picks an objective_completion_type variant based on the completion mode. Run
 * hands the same test tuple to ExportCollectionCompos for both lists, and each nested list item
 * casts its export parameter to a TunableTuple and appends its entry. The schema keys added in
 * OnSetup must match the strings Run reads back.
 */
using System;
using System.Collections.Generic;
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Aspirations.Objectives.Types
{

    [AcceptedByElement(typeof(Objective))]
    public class InteractionObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {

        /// <summary>
        /// The explicit uint values are what the option plug stores and what Run casts back, so
        /// renumbering or reordering changes which mode an already stored value selects.
        /// </summary>
        public enum CompletionTypes : uint
        {
            Iterations = 0x0u,
            UniqueSimTargets = 0x1u,
            UniqueObjectTargets = 0x2u,
            UniqueLots = 0x3u,
            UniqueNeighborhoods = 0x4u
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim performs a specified interaction from a list or tag.");
        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override string Label { get; } = "Interaction Objective";
        /// <summary>
        /// Both arguments are ignored, and each call returns a new NewExportScript that reads its
        /// values from the component being exported.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript();

        protected override void OnSetup(PropSchema schema)
        {
            // Defaults to Iterations, which Run exports as a plain iteration count.
            schema.Add("CompletionType", OptionPlug.CreateFromEnum("Completion Type", typeof(CompletionTypes), (uint)CompletionTypes.Iterations));
            // Minimum 1, so every completion mode needs at least one interaction, target, lot or
            // neighborhood before the objective passes.
            schema.Add("CompletionNumber", new IntegarPlug { Label = "Completion Number", DefaultValue = 1, Minimum = 1 });
            // Auto-builds, and batch-adds from the "Interaction" preset directory; each row is an
            // InteractionValue that exports into the test's "affordances" list.
            schema.Add("Interactions", ListPlug.Create(typeof(InteractionValue), new ListPlugBuildOptions { ShouldAutoBuild = true, BatchAddPresetDirectories = new List<string> { "Interaction" }, Label = "Interactions" }));
            schema.Add("InteractionTags", ListPlug.Create(typeof(TagValue), new ListPlugBuildOptions { BatchAddPresetDirectories = new List<string> { "InteractionTag" }, Label = "Interaction Tags" }));

            // When checked, Run writes consider_cancelled_as_failure = False; when unchecked it
            // writes nothing, so the tuning default applies.
            schema.Add("IncludeCancelled", new BooleanPlug("Include Cancelled Interactions", false));
            schema.Add("RequireSuccess", new BooleanPlug
            {
                Label = "Require Success",
                DefaultValue = false,
                HelpInfo = HelpInfo.CreateSimple("If checked, the objective will only iterate if the interaction is successful. The definition of \"success\" depends on the interaction. For example, for social interactions, the interaction is \"successful\" if it has the desired outcome. For games like chess, the interaction is \"successful\" if the Sim wins.")
            });
            // Zero means no minimum: Run writes running_time only when this value is nonzero, and
            // that value also decides which test_event is used when not waiting for completion.
            schema.Add("RunningTime", new IntegarPlug
            {
                Label = "Minimum Running Time",
                DefaultValue = 0,
                Minimum = 0,
                HelpInfo = HelpInfo.CreateSimple("The Sim will have to have been running the interaction for at least this may Sim minutes for the objective to iterate. If \"Wait Until Completion\" is unchecked, the objective will iterate as soon as the Sim has been performing the interaction for this amount of time. This applies only to the specific instance of the interaction, NOT the total amount of time the Sim has ever performed the interaction.")
            });
            // Run does not change test_event when either this box or Require Success is checked;
            // that is how the notice's "always true" is carried out.
            schema.Add("WaitUntilCompletion",
                new BooleanPlug { Label = "Wait Until Completion", Notice = "This will be ignored (always true) if \"Require Success\" is checked." });

        }

        /// <summary>
        /// GetTestTunable selects the test variant, and Run receives that tuple and fills it
        /// together with the completion type.
        /// </summary>
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            /// <summary>
            /// Chooses the "ran_interaction_test" variant of objective_test; every test field
            /// written in Run goes into this tuple.
            /// </summary>
            protected override TunableTuple GetTestTunable() => Tuning.SetVariant<TunableTuple>("objective_test", "ran_interaction_test");

            protected override void Run(TunableTuple testTunable)
            {
                // The stored option value is cast to the enum; a value outside the five members
                // matches no case and leaves objective_completion_type unset.
                switch ((CompletionTypes)Compo.GetValueAsObject("CompletionType"))
                {
                    case CompletionTypes.Iterations:
                        Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations").Set<TunableBasic>("iterations_required_to_pass", Compo.GetObject("CompletionNumber"));
                        break;
                    case CompletionTypes.UniqueSimTargets:
                        Tuning.SetVariant<TunableTuple>("objective_completion_type", "unique_targets").Set<TunableBasic>("unique_targets_required_to_pass", Compo.GetObject("CompletionNumber"));
                        break;
                    case CompletionTypes.UniqueObjectTargets:
                        // Uses the same "unique_targets" variant as UniqueSimTargets; the only
                        // difference is id_to_check = INSTANCE, so targets are counted by object
                        // instance.
                        var typeItem = Tuning.SetVariant<TunableTuple>("objective_completion_type", "unique_targets");
                        typeItem.Set<TunableEnum>("id_to_check", "INSTANCE");
                        typeItem.Set<TunableBasic>("unique_targets_required_to_pass", Compo.GetObject("CompletionNumber"));
                        break;
                    case CompletionTypes.UniqueLots:
                        Tuning.SetVariant<TunableTuple>("objective_completion_type", "unique_locations").Set<TunableBasic>("unique_locations_required_to_pass", Compo.GetObject("CompletionNumber"));
                        break;
                    case CompletionTypes.UniqueNeighborhoods:
                        Tuning.SetVariant<TunableTuple>("objective_completion_type", "unique_worlds").Set<TunableBasic>("unique_worlds_required_to_pass", Compo.GetObject("CompletionNumber"));
                        break;
                }

                // Interactions and tags go into the same test tuple, so an interaction matches
                // through either list.
                PropertyMethods.ExportCollectionCompos(this, "Interactions", testTunable);
                PropertyMethods.ExportCollectionCompos(this, "InteractionTags", testTunable);

                if (Compo.GetValueAsBool("IncludeCancelled"))
                {
                    testTunable.Set<TunableBasic>("consider_cancelled_as_failure", "False");
                }
                // Read as Int64 and written as text; for example, 30 becomes "30" under
                // running_time's "enabled" variant.
                var time = Compo.GetValueAsInt64("RunningTime");
                if (time != 0)
                {
                    testTunable.SetVariant<TunableBasic>("running_time", "enabled", time.ToString());
                }
                // Turns on the interaction_outcome filter with SUCCESS; without it, no outcome is
                // written.
                if (Compo.GetValueAsBool("RequireSuccess"))
                {
                    testTunable.SetVariant<TunableEnum>("interaction_outcome", "enabled", "SUCCESS");
                }
                // test_event is overridden only when neither Wait Until Completion nor Require
                // Success is checked. Example: both unchecked with a time of 15 gives
                // InteractionUpdate, so the check can pass while the interaction is still running
                // once 15 minutes are reached; a time of 0 gives InteractionStart.
                if (!Compo.GetValueAsBool("WaitUntilCompletion") && !Compo.GetValueAsBool("RequireSuccess"))
                {
                    if (time != 0) testTunable.Set<TunableEnum>("test_event", "InteractionUpdate");
                    else testTunable.Set<TunableEnum>("test_event", "InteractionStart");

                }
            }
        }

        /// <summary>
        /// One row of the Interactions list; parameter must be the test TunableTuple, otherwise the
        /// cast inside the relay throws.
        /// </summary>
        public class InteractionValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            /// <summary>
            /// Every export string of the referenced Value is added to "affordances", so one
            /// reference can add more than one entry.
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return
                    new RelayExportScript(script =>
                    {
                        ((TunableTuple) parameter).Get<TunableList>("affordances")
                            .AddRange<TunableBasic>(component.GetObject("Value").GetExportStrings());
                    });
            }

            protected override void OnSetup(PropSchema schema)
            {
                // The reference defaults to input mode, is auto-built, and picks from the
                // "Interaction" preset directory.
                schema.Add(new RefSchemaItemCreator("Value")
                    { DefaultType=RefTypes.Input, PresetDirs={"Interaction"}, ShouldAutoBuild=true });
            }
        }

        /// <summary>
        /// One row of the Interaction Tags list, writing a single enum entry into the test's "tags"
        /// list.
        /// </summary>
        public class TagValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return
                    new RelayExportScript(script =>
                    {
                        ((TunableTuple) parameter).Get<TunableList>("tags")
                            .Add<TunableEnum>(component.GetValueAsString("Value"));
                    });
            }

            /// <summary>
            /// The row label is the tag string itself, so the list shows each chosen tag.
            /// </summary>
            protected override string GenerateLabel(Component component) =>
                component.GetObject("Value").Value.ToString();

            protected override void OnSetup(PropSchema schema)
            {
                // Defaults to "Interaction_Chat"; the stored string is exported unchanged as the
                // tag enum value.
                schema.Add("Value", new StringPlug("Tag", "InteractionTag"){DefaultValue="Interaction_Chat"});
            }
        }
    }
}
