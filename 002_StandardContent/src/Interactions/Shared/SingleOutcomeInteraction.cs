/*
 * Gives an immediate or super interaction one outcome made of loot actions and follow-up
 * interactions. OnSetup declares two lists: Loot, whose items are LootValue, and NextInteractions,
 * whose items are ContinuationValue. The top-level export hands each list to
 * PropertyMethods.ExportCollectionCompos, and each item's own export script then writes into the
 * interaction tuning. Loot items append their loot references to the outcome's loot_list.
 * Continuation items each add one entry to the continuation list, holding the affordance and an
 * optional target participant.
 */
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.Interactions.Immediate;
using StandardContent.Interactions.Shared;
using StandardContent.Interactions.Super;
using StandardContent.Shared;

namespace StandardContent.Interactions.Shared
{
    [AcceptedByElement(typeof(ImmediateInteraction))]
    [AcceptedByElement(typeof(SuperInteraction))]
    public class SingleOutcomeInteraction : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string GroupLabel { get; } = "■ Outcomes (Only One Allowed)";
        public override string Label { get; } = "Single Outcome";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The interaction will perform a loot action and will always be considered successful.");

        #region Export

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                // Loot is exported before NextInteractions, and both calls pass the script's
                // Tuning and SimDataHandler on to the item exports.
                PropertyMethods.ExportCollectionCompos(component, "Loot", script.Tuning, script.SimDataHandler);
                PropertyMethods.ExportCollectionCompos(component, "NextInteractions", script.Tuning, script.SimDataHandler);
            });
        }

        #endregion

        #region Plug

        protected override void OnSetup(PropSchema schema)
        {
            // Items are LootValue components whose Value references Loot elements.
            schema.Add("Loot", ListPlug.Create(typeof(LootValue), typeof(Loot), new ListPlugBuildOptions { ShouldAutoBuild = true }));
            // Only ContinuationValue items are offered here, drawn from the interactions group.
            schema.Add("NextInteractions", ListPlug.Create(new[] { CompoPlugReg.Get<ContinuationValue>() },
                ElementPlugGroups.Interactions,
                new ListPlugBuildOptions
                {
                    ShouldAutoBuild = true,
                    Label = "Next Interactions",
                    HelpInfo = HelpInfo.CreateSimple("The Sim will be pushed to another interaction once this one completes.")
                }));
        }

        #endregion

        #region Components

        public class ContinuationValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                return new RelayExportScript(script =>
                {
                    // Selects the single outcome variant and goes down into its actions, adding
                    // one continuation tuple per item. Two Next Interactions items therefore give
                    // two entries.
                    var entry = script.Tuning.Set<TunableVariant>("outcome", "single")
                        .Get<TunableTuple>("single")
                        .Get<TunableTuple>("actions")
                        .Get<TunableList>("continuation")
                        .Add<TunableTuple>();
                    entry.Set<TunableBasic>("affordance", PropGetter.GetObject(script.Compo, "Value"));
                    // Writes the chosen participant into the entry's target field. Per the help
                    // text, an empty Participant leaves the choice to the game.
                    ParticipantUtil.HandleParticipantPropExport(script, entry, "target", "Participant");
                });
            }

            protected override void OnSetup(PropSchema schema)
            {
                // The reference may point at any interaction type listed in
                // ElementPlugGroups.InteractionDictionary.
                schema.Add(new RefSchemaItemCreator("Value") { ShouldAutoBuild = true, OptionKeyToPlugDictionary = ElementPlugGroups.InteractionDictionary });
                schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
            }
        }

        public class LootValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                return new RelayExportScript(script =>
                {
                    // AddRange appends every export string of the Value reference, so one item can
                    // add more than one loot_list entry if its reference yields several.
                    script.Tuning.SetVariant<TunableTuple>("outcome", "single")
                        .Get<TunableTuple>("actions")
                        .Get<TunableList>("loot_list")
                        .AddRange(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value")));
                });
            }

            protected override void OnSetup(PropSchema schema)
            {
                // Restricts Value to Loot elements.
                schema.Add(new RefSchemaItemCreator("Value", typeof(Loot)) { ShouldAutoBuild = true });
            }
        }

        #endregion
    }
}
