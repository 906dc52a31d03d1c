/*
 * An objective type that passes when the Sim has at least one trait from a whitelist. It also
 * holds a blacklist of traits and an optional participant. On export, after the base single-type
 * check, the trait variant is chosen and completion is set to iterations. The test tuple is then
 * passed down to both lists so each entry can append its trait to the matching list. Last, the
 * participant is written as the test's subject.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;
using StandardContent.Traits;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class TraitObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim has at least one trait from a list.");
        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override string Label { get; } = "Trait Objective";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // A null default leaves the participant empty, which the help text says lets the game
            // choose, usually the Actor.
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
            // Each whitelist entry holds one Trait reference; the entries write into
            // whitelist_traits.
            schema.Add("Whitelist", ListPlug.Create(typeof(WhitelistValue), typeof(Trait), new ListPlugBuildOptions()
            {
                ShouldAutoBuild = true
            }));
            // Blacklist entries have the same shape as whitelist entries but write into
            // blacklist_traits.
            schema.Add("Blacklist", ListPlug.Create(typeof(BlacklistValue), typeof(Traits.Trait), new ListPlugBuildOptions()
            {
                ShouldAutoBuild = true
            }));
        }

        /// <summary>
        /// A whitelist entry whose export needs the test tuple as its parameter, not the root
        /// tuning.
        /// </summary>
        public class WhitelistValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new RelayExportScript(script =>
                {
                    ((TunableTuple)parameter).Get<TunableList>("whitelist_traits")
                        .AddRange(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value", true)));
                });
            }

            protected override void OnSetup(PropSchema schema)
            {
                // DefaultType New together with ShouldAutoBuild makes a new entry default to a new
                // Trait reference.
                schema.Add(new RefSchemaItemCreator("Value", typeof(Trait))
                {
                    DefaultType = RefTypes.New,
                    ShouldAutoBuild = true
                });
            }
        }

        /// <summary>
        /// A blacklist entry that mirrors WhitelistValue except for the target list name.
        /// </summary>
        protected class BlacklistValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new RelayExportScript(script =>
                {
                    ((TunableTuple)parameter).Get<TunableList>("blacklist_traits")
                        .AddRange(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value", true)));
                });
            }

            protected override void OnSetup(PropSchema schema)
            {
                // New entries default to a new Trait reference.
                schema.Add(new RefSchemaItemCreator("Value", typeof(Trait))
                {
                    DefaultType = RefTypes.New,
                    ShouldAutoBuild = true
                });
            }
        }

        protected class BaseExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Choosing the trait variant sets objective_test, so any later objective-type
                // component on this element fails the base check.
                return Tuning.SetVariant<TunableTuple>("objective_test", "trait");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Completion uses iterations, not the test result as the money and time objectives
                // do.
                Tuning.Set<TunableVariant>("objective_completion_type", "iterations");
                // Passes testTunable as the parameter, which each entry's export casts to
                // TunableTuple and writes its traits into.
                this.ExportCollectionCompos("Whitelist", testTunable);
                this.ExportCollectionCompos("Blacklist", testTunable);
                // Writes the Participant property to the test's subject field.
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "subject", "Participant");
            }
        }
    }
}
