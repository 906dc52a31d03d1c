/*
 * Lets one or both Sims in a loot learn each other's traits, and writes one
 * "know_other_sims_trait" entry per enabled direction when exported. The schema holds a "Traits"
 * list of nested Value components, two direction flags, and the shared chance, test-condition and
 * ignore-global-test items. Building creates the Value children of the list. On export,
 * NewExportScript adds a tuple per direction and fills its notification, traits, participants,
 * chance and tests. Each Value child appends its own trait reference to the tuple it is handed. If
 * both flags are off, the list receives no entry at all.
 */
using Constructor.Attributes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Utilities;
using StandardContent.TestConditions;
using StandardContent.Traits;

namespace StandardContent.Actions.Loot.Traits
{
    [AcceptedByElement(typeof(Loot))]
    public class KnowTraitAction : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        override public string GroupLabel => "Trait Actions";
        override public string Label => "Know Other Sims' Trait";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The actor Sim will learn the target's trait and/or vice-versa.");

        public override BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new RelayBuildScript(script =>
            {
                PropertyMethods.BuildCollectionCompos(component, "Traits");
            });
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Each item of this list is a Value component holding one trait reference, and each
            // item is built and exported by Value's own scripts.
            schema.Add("Traits", ListPlug.Create(typeof(Value), typeof(Trait))); // Maintain private key name for legacy content
            // Both direction flags default to true, so a newly added component exports two
            // entries.
            schema.Add("ActorToTarget", new BooleanPlug("Actor can learn TargetSim's trait", true));
            schema.Add("TargetToActor", new BooleanPlug("TargetSim can learn Actor's trait", true));

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Both directions append to this same loot list, so enabling both adds two sibling
                // entries rather than one combined entry.
                TunableList listTunable = LootUtil.GetListTunable(this);

                if (Compo.GetValueAsBool("ActorToTarget"))
                {
                    AddAction(listTunable);
                }
                if (Compo.GetValueAsBool("TargetToActor"))
                {
                    // The second entry passes true so AddAction swaps the participants; the traits
                    // and notification are still written the same way.
                    AddAction(listTunable, true);
                }
            }

            /// <summary>
            /// Builds one complete action entry. The same trait list is exported into each entry,
            /// so both directions cover the same traits.
            /// </summary>
            private void AddAction(TunableList listTunable, bool targetToActor = false)
            {
                TunableTuple actionTunable = listTunable.AddVariant<TunableTuple>("know_other_sims_trait");

                AddNotification(actionTunable);
                // The action tuple is passed as the parameter, so each Value child's export script
                // writes its trait into this entry and not into the loot list.
                PropertyMethods.ExportCollectionCompos(Compo, "Traits", Tuning, null, actionTunable);

                // The actor-to-target entry leaves "subject" and "target_participant_type" unset.
                // Only the reverse direction writes them, with TargetSim as subject and Actor as
                // target.
                if (targetToActor)
                {
                    actionTunable.Set<TunableEnum>("subject", "TargetSim");
                    actionTunable.Set<TunableEnum>("target_participant_type", "Actor");
                }

                LootUtil.HandleChancePropertyExport(this, actionTunable);
                LootUtil.HandleTestConditionsExport(this, actionTunable);
            }

            /// <summary>
            /// Turns on the notification with a single literal dialog, and returns that dialog
            /// tuple so the text and tokens can be set on it.
            /// </summary>
            private void AddNotification(TunableTuple actionTunable)
            {
                TunableTuple notification = actionTunable
                    .SetVariant<TunableTuple>("notification", "enabled")
                    .Set<TunableVariant>("dialog", "single")
                    .SetVariant<TunableTuple>("single", "literal");

                notification.SetVariant<TunableBasic>("text", "single", "0x1883D451");
                notification.Set<TunableVariant>("text_tokens", "enabled");
            }
        }

        /// <summary>
        /// One entry of the Traits list. It wraps a single trait reference and exports it into
        /// whichever action tuple its parent passes in.
        /// </summary>
        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Trait)) { DefaultType = RefTypes.Input });
            }

            public override BuildScript GetBuildScript(Component component, object parameter = null)
            {
                return new RelayBuildScript(script =>
                {
                    ElementMethods.GenerateElement(component, "Value");
                });
            }

            /// <summary>
            /// The parameter must be the TunableTuple passed by AddAction; any other object makes
            /// the cast fail when the script runs. Every child selects the "specified" variant and
            /// appends its strings to "potential_traits".
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new RelayExportScript(script =>
                {
                    ((TunableTuple)parameter).SetVariant<TunableTuple>("traits", "specified")
                        .Get<TunableList>("potential_traits")
                        .AddRange<TunableBasic>(RefPlug.GetExportStrings(component.GetObject("Value", true)));
                });
            }
        }
    }
}
