/*
 * Adds a trait objective type to Objective elements. Building runs the entries of the Whitelist
 * list and then the Blacklist list. Export goes through ObjectiveTypeExportScript, so the trait
 * test is written only if no other objective type has already set objective_test. Run then sets
 * the completion type to iterations and lets each list entry append its trait references to
 * whitelist_traits or blacklist_traits in the test tuple. It also writes the Participant property
 * as subject. The two entry classes differ only in the list they append to.
 */
using System.Collections.Generic;
using System.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Objectives;
using StandardContent.Objectives.Types;
using StandardContent.Shared;
using StandardContent.Traits;
using static Constructor.Scripts.StandardMethods.PropertyMethods;
using static Constructor.Scripts.StandardMethods.PropertyValueMethods;
using static Constructor.Scripts.StandardMethods.ElementMethods;

namespace StandardContent.Objectives.Types
{
    /// <summary>
    /// Shares its group label with the other objective types, and only one of them may export per
    /// objective.
    /// </summary>
    [AcceptedByElement(typeof(StandardContent.Objectives.Objective), 0)]
    public class TraitObjective : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo
    {
        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim has at least one trait from a list.");

        public override string Label => "Trait Objective";

        public BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new NewBuildScript();
        }
        protected class NewBuildScript : BuildScript
        {
            protected override void Run()
            {
                BuildCollectionCompos(this, "Whitelist");
                BuildCollectionCompos(this, "Blacklist");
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
                // Writes objective_test as the trait variant and returns its tuple, which then
                // receives both trait lists and the subject.
                return Tuning.SetVariant<TunableTuple>("objective_test", "trait");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Completion is set to iterations with no required count, since this component has
                // no count property.
                Tuning.Set<TunableVariant>("objective_completion_type", "iterations");
                ExportCollectionCompos(this, "Whitelist", testTunable);
                ExportCollectionCompos(this, "Blacklist", testTunable);
                // The shared participant helper exports the Participant property into the test
                // tuple under the name subject.
                ParticipantUtil.HandleParticipantPropertyExport(this, testTunable, "subject", "Participant");
            }
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // The Participant key given here must match the property name that the export passes
            // to HandleParticipantPropertyExport.
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
            // Both lists accept Trait elements. The entry component decides which tuning list an
            // entry goes to.
            schema.Add(new ListItemCreator("Whitelist")
            {
                ElementPlugs = new ElementPlug[] { ElementPlugRegistry.Get<Trait>() },
                Plugs = new CompoPlug[]
                {
                    CompoPlugReg.Get<WhitelistValue>()
                },
                Label = "Whitelist",
            });

            schema.Add(new ListItemCreator("Blacklist")
            {
                ElementPlugs = new ElementPlug[] { ElementPlugRegistry.Get<Trait>() },
                Plugs = new CompoPlug[]
                {
                    CompoPlugReg.Get<BlacklistValue>()
                },
                Label = "Blacklist",
            });
        }

        /// <summary>
        /// Whitelist entry. Its export casts the parameter to the test tuple and appends the
        /// referenced traits' export strings to whitelist_traits.
        /// </summary>
        public class WhitelistValue : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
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
                    ((TunableTuple)parameter).Get<TunableList>("whitelist_traits").AddRange<TunableBasic>(RefExportUtil.GetExportStrings(GetObjectProp(component, "Value")));
                });
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Trait))
                {
                    DefaultType = RefTypes.LocalAndExternal
                });
            }
        }

        /// <summary>
        /// Same as WhitelistValue, except that it appends to blacklist_traits.
        /// </summary>
        protected class BlacklistValue : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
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
                    ((TunableTuple)parameter).Get<TunableList>("blacklist_traits").AddRange<TunableBasic>(RefExportUtil.GetExportStrings(GetObjectProp(component, "Value")));
                });
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Trait))
                {
                    DefaultType = RefTypes.LocalAndExternal
                });
            }
        }
    }
}
