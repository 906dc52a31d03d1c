/*
 * Defines the Chance Card component of an adventure moment set and the nested list items that
 * export it. Export runs as a chain of scripts, and each level hands the next the tuple it must
 * write into. The card script adds a keyed entry to the list it is given and passes that entry to
 * each action in a ChanceCardBaseData. Each action adds a finish-action tuple and passes both
 * tuples to each result in a ChanceCardActionData. Each result adds an action_results entry, which
 * its loot and next-moment items then fill.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using StandardContent.Actions.Loot;
using StandardContent.TestConditions;

namespace StandardContent.Interactions.AdventureMoments
{
    [AcceptedByElement(typeof(AdventureMomentSet), 0)]
    public class ChanceCard : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        /// <summary>
        /// Exports one card. this.Tuning must be a TunableList, because each card becomes one entry
        /// of it.
        /// </summary>
        public class BaseExportScript : ExportScript
        {
            protected override void Run()
            {
                var tuple = ((TunableList)this.Tuning).Add<TunableTuple>(null);
                tuple.Set<TunableEnum>("key", this.Compo.GetObject("Key", true));

                // Selects the literal variant of the moment under value. The action scripts later
                // reach this same tuple through the same variant path.
                var valueTuple = tuple.Get<TunableTuple>("value").SetVariant<TunableTuple>("aventure_moment", "literal", null);

                // With no dialog text, _visibility is left unset, and any dialog title is ignored.
                if (!string.IsNullOrEmpty(this.Compo.GetValueAsString("DialogMessage", true)))
                {
                    var showVariant = valueTuple.Set<TunableVariant>("_visibility", "show_dialog", null)
                        .Get<TunableTuple>("show_dialog");

                    showVariant.Set<TunableVariant>("text", "single", null)
                        .Set<TunableBasic>("single", this.Compo.GetObject("DialogMessage", true));

                    showVariant.Set<TunableVariant>("title", "enabled", null)
                        .Set<TunableBasic>("enabled", this.Compo.GetObject("DialogTitle", true));
                }

                // Actions receive the card's entry tuple through the parameter, while this.Tuning
                // stays their tuning target.
                this.Compo.ExportCollectionCompos("Actions", this.Tuning, 
                    parameter: new ChanceCardBaseData { TupleTunable = tuple });
            }
        }

        /// <summary>
        /// Carries the card's list entry down to the action scripts.
        /// </summary>
        public class ChanceCardBaseData
        {
            public TunableTuple TupleTunable { get; set; }
        }

        /// <summary>
        /// One selectable button of a card, with its own list of possible results.
        /// </summary>
        public class ActionValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            protected override string GenerateLabel(Component component)
            {
                // Only a null value falls back to "New Action"; an empty button text is used as it
                // is.
                return component.GetValueAsString("ButtonText", true) ?? "New Action";
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add("ButtonText", new TextPlug("Button Text"));

                schema.Add("PotentialResults", ListPlug.Create(typeof(ActionResult), null,
                    new ListPlugBuildOptions
                    {
                        Label = "Potential Outcomes",
                        ShouldAutoBuild = true,
                        HelpInfo = HelpInfo.CreateSimple(
                            "A list of possible outcomes. The outcome will be chosen randomly, but you can add modifiers that increase the chance if the Sim meets a set of conditions.")
                    }));
            }

            /// <summary>
            /// The parameter must be the ChanceCardBaseData passed by the card script, or the cast
            /// throws.
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new ActionExportScript
                {
                    Data = (ChanceCardBaseData)parameter
                };
            }

            /// <summary>
            /// Pairs the card's entry with one button's finish-action tuple, so each result writes
            /// into the right button.
            /// </summary>
            public struct ChanceCardActionData
            {
                public ChanceCardBaseData BaseData { get; set; }
                public TunableTuple ActionTuple { get; set; }
            }

            protected class ActionExportScript : ExportScript
            {
                public ChanceCardBaseData Data { get; set; }

                protected override void Run()
                {
                    // Each action appends a new entry to _finish_actions of the card's literal
                    // moment.
                    var buttonTuple = this.Data.TupleTunable.Get<TunableTuple>("value")
                        .SetVariant<TunableTuple>("aventure_moment", "literal")
                        .Get<TunableList>("_finish_actions").Add<TunableTuple>(null);

                    buttonTuple.Set<TunableVariant>("display_text", "single")
                        .Set<TunableBasic>("single", this.Compo.GetObject("ButtonText", true));

                    // BaseData travels along, but the result script reads only ActionTuple.
                    this.Compo.ExportCollectionCompos("PotentialResults", this.Tuning,
                        parameter: new ChanceCardActionData
                        {
                            BaseData = this.Data, ActionTuple = buttonTuple
                        });
                }
            }

            /// <summary>
            /// One possible outcome of a button: an optional notification, loot, and follow-up
            /// moments.
            /// </summary>
            public class ActionResult : ListValueComponentPlug, ILegacyExportableTuningCompo
            {
                public ExportScript GetExportScript(Component component, object parameter)
                {
                    return new ActionResultExportScript
                    {
                        Data = (ChanceCardActionData)parameter
                    };
                }

                protected override string GenerateLabel(Component component)
                {
                    return "Potential Action";
                }

                protected override void OnSetup(PropSchema schema)
                {
                    schema.Add("NotificationText", new TextPlug("Result Notification Text"));

                    schema.Add("UseNotificationIcon", new BooleanPlug("Override Notification Icon", false));
                    // The icon field is visible only while the override box is ticked, and GetIcon
                    // reads it only in that case.
                    schema.Add("NotificationIcon", new ImagePlug
                    {
                        Label = "Notification Icon",
                        CheckVisibility = prop => prop.GetParentCompo().GetValueAsBool("UseNotificationIcon"),
                    });

                    schema.Add("Loot", ListPlug.Create(typeof(LootValue), typeof(Loot), new ListPlugBuildOptions { ShouldAutoBuild = true}));

                    schema.Add("NextMoments", ListPlug.Create(typeof(NextMoment), new ListPlugBuildOptions
                    {
                        ShouldAutoBuild = true,
                        Label = "Next Moments",
                        BatchAddPresetDirectories = new List<string>
                        {
                            "AdventureKey",
                        },
                        HelpInfo = HelpInfo.CreateSimple("Another moment will be randomly selected from the list to run after this one finishes."),
                    }));
                }

                /// <summary>
                /// Adds an entry to weight_modifiers of the tuple passed as parameter. The inner
                /// weight_modifiers list of that entry goes to the Values items as their test
                /// condition export parameters.
                /// </summary>
                public class WeightMultiplier : ListValueComponentPlug
                {

                    public override string Label { get; } = "WeightMultiplier";
                    public ExportScript GetExportScript(Component component, object parameter = null)
                    {
                        return new RelayExportScript(script =>
                        {
                            var valuePair = ((TunableTuple)parameter).Get<TunableList>("weight_modifiers").Add<TunableTuple>(null);

                            script.ExportCollectionCompos("Values",
                                parameter: new TestConExportParams(valuePair.Get<TunableList>("weight_modifiers")));
                        });
                    }

                    protected override void OnSetup(PropSchema schema)
                    {
                        schema.Add("Weight", new IntegarPlug {Label = "Weight", DefaultValue = "0"});
                    }
                }

                public class ActionResultExportScript : ExportScript
                {
                    public ActionValue.ChanceCardActionData Data { get; set; }

                    protected override void Run()
                    {
                        // Each result appends its own entry to the button's action_results list.
                        var actionTuple = this.Data.ActionTuple.Get<TunableList>("action_results").Add<TunableTuple>(null);

                        // Without notification text, no notification is written and the icon
                        // setting is never read.
                        if (!string.IsNullOrEmpty(this.Compo.GetValueAsString("NotificationText", true)))
                        {
                            var notifTuple = actionTuple.Set<TunableVariant>("notification", "enabled")
                                .Set<TunableVariant>("enabled", "literal")
                                .Get<TunableTuple>("literal");

                            // A null icon leaves the icon variant unset.
                            string icon = GetIcon();
                            if (icon != null)
                            {
                                notifTuple.Set<TunableVariant>("icon", "enabled")
                                    .Set<TunableVariant>("enabled", "resource_key")
                                    .Get<TunableTuple>("resource_key")
                                    .Set<TunableBasic>("key", icon);
                            }

                            // Whenever a notification is written, its secondary icon is enabled
                            // with the participant variant.
                            notifTuple.Set<TunableVariant>("secondary_icon", "enabled")
                                .Set<TunableVariant>("enabled", "participant");

                            notifTuple.Set<TunableVariant>("text", "single")
                                .Set<TunableBasic>("single", this.Compo.GetObject("NotificationText", true));
                        }

                        // Loot and next moments both write into this result's entry, which is
                        // passed to them as their parameter.
                        this.Compo.ExportCollectionCompos("Loot", this.Tuning, parameter: actionTuple);
                        this.Compo.ExportCollectionCompos("NextMoments", this.Tuning, parameter: actionTuple);
                    }

                    /// <summary>
                    /// Returns the override image when the checkbox is set. Otherwise it returns
                    /// the tuning value of the first AdventureMomentsDefaultIcon component on the
                    /// owning element. It returns null if that component has no Value, or if
                    /// Value's plug is not an ITuningValuePlug.
                    /// </summary>
                    private string GetIcon()
                    {
                        if (this.Compo.GetValueAsBool("UseNotificationIcon"))
                        {
                            return this.Compo.GetValueAsString("NotificationIcon", true);
                        }
                        else
                        {
                            var dummyIconProp = CompoFinderUtil.GetFirstCompo(this.Compo.GetParentElement(),
                                CompoPlugReg.Get<AdventureMomentsDefaultIcon>(), true).GetObject("Value", true);

                            return ((dummyIconProp?.Plug as ITuningValuePlug))?.GetTunableValue(dummyIconProp);
                        }
                    }

                }

                /// <summary>
                /// Appends the export strings of the referenced loot to the loot_actions list of
                /// the result entry.
                /// </summary>
                public class LootValue : ListValueComponentPlug, ILegacyExportableTuningCompo
                {
                    public ExportScript GetExportScript(Component component, object parameter)
                    {
                        return new RelayExportScript(script =>
                        {
                            ((TunableTuple)parameter).Get<TunableList>("loot_actions").AddRange<TunableBasic>(
                                RefPlug.GetExportStrings(component.GetObject("Value", true)));
                        });
                    }

                    protected override void OnSetup(PropSchema schema)
                    {
                        schema.Add(new RefSchemaItemCreator("Value", typeof(Loot))
                        {
                            ShouldAutoBuild = true
                        });
                    }
                }

                public class NextMoment : ListValueComponentPlug, ILegacyExportableTuningCompo
                {
                    /// <summary>
                    /// Adds the chosen Key as one item of the result entry's next_moments list.
                    /// </summary>
                    public ExportScript GetExportScript(Component component, object parameter)
                    {
                        return new RelayExportScript(script =>
                        {
                            ((TunableTuple) parameter).Get<TunableList>("next_moments").AddItemFromProperty<TunableBasic>(
                                script.Compo.GetObject("Value", true));
                        });
                    }

                    protected override string GenerateLabel(Component component)
                    {
                        // The label is the chosen key, so each item shows which moment it leads
                        // to.
                        return component.GetValueAsString("Value", true);
                    }

                    protected override void OnSetup(PropSchema schema)
                    {
                        schema.Add("Value", new StringPlug("Key", "AdventureKey")
                        {
                            HelpInfo = HelpInfo.CreateSimple("The \"Key\" value of the component that defines the moment.")
                        });
                    }
                }
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            // At export, Key is written to the key enum of the card's list entry.
            schema.Add("Key", new StringPlug("Key (Required)", "AdventureKey")
            {
                Notice = "Note: The game doesn't support custom keys. You must select a key that's already supported by the game from the \"Select Preset\" dialog (can be accessed using the down arrow)."
            });

            schema.Add("DialogTitle", new TextPlug("Dialog Title"));
            // This text also decides whether the card gets dialog visibility settings at all.
            schema.Add("DialogMessage", new TextPlug("Dialog Text")
            {
                Notice = "If text is left empty, there will be no dialog and the game will automatically perform the first action - this is useful for moments that are used to randomly select other moments."
            });

            schema.Add("Actions", ListPlug.Create(typeof(ActionValue), null, new ListPlugBuildOptions
            {
                ShouldAutoBuild = true,
                Label = "Selectable Actions",
            }));
        }

        /// <summary>
        /// The parameter is not used, because the card script takes its target list from
        /// this.Tuning.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
           return new BaseExportScript();
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
                "The game will show a dialog with multiple options to choose from, which each trigger loot actions and/or start another adventure moment.");
        public override string Label { get; } = "Chance Card";
        /// <summary>
        /// A set may hold several cards, and each one becomes its own list entry.
        /// </summary>
        public override bool AllowMultiple => true;
    }
}
