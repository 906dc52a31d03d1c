    /*
     * Defines a commodity's value thresholds, each with an optional buff and loot run on entering
     * it, and exports them as the tuning's "states" list. The export script sorts entries by value
     * and runs each one's NewExportScript to append a tuple to "states". It then derives
     * "max_value_tuning" from the largest value unless that is already set. Each Value exports its
     * buff through a shared BuffRefHandler and its loot through nested LootOnEnterValue entries
     * that write into that state's tuple. At build time, a loot entry can add a reset action
     * pointing back at this commodity.
     */
    using System.Linq;
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.HelpPages;
    using Constructor.PropertyNodes;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.Lists;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Registry;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using Constructor.Utilities;

    namespace StandardContent.Commodities.States
    {
        using Constructor.Interfaces;

        [AcceptedByElement(typeof(Commodity))]
        public class CommodityStates : StandardCompoPlug, ILegacyExportableTuningCompo
        {
            #region Public

            /// <summary>
            /// Uses a dedicated script rather than a relay, so entries can be ordered before export
            /// and the maximum filled in afterwards.
            /// </summary>
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new CommodityStatesExportScript();
            }

            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                // Build work is only forwarded to each entry in "Values". The entries handle their
                // buff references and loot generation themselves.
                return new Constructor.Scripts.StandardExportScripts.RelayBuildScript(script =>
                {
                    Constructor.Scripts.StandardMethods.PropertyMethods.BuildCollectionCompos(component, "Values");
                });
            }

            #endregion

            #region Protected

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add("Values", ListPlug.Create(typeof(Value)));
            }

            #endregion

            #region Properties

            public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Defines the states of " +
                "the commodity. Sims with the commodity can receive a buff while in a particular " +
                "state.");
            public override string GroupLabel => "States";
            public override string Label => "States";

            #endregion

            public class CommodityStatesExportScript : ExportScript
            {
                protected override void Run()
                {
                    var states = PropGetter.
                        GetCollection(Compo, "Values");
                    
                    // Keeps only entries whose plug is exportable and sorts them by ascending
                    // "Value". Each entry therefore appends its tuple to "states" in that order,
                    // whatever the editor order. Example: entries 120, 0 and 60 export as 0, 60,
                    // 120.
                    var statesExportables = states
                        .GetAllCompos()
                        .Where(x => x.Plug is ILegacyExportableTuningCompo)
                        .OrderBy(x => PropGetter.GetValueAsInt64(x, "Value"));

                    // The null-conditional call skips any entry whose plug returns no script. Each
                    // script runs against this script's Tuning and SimDataHandler.
                    foreach (var component in statesExportables)
                    {
                        ((ILegacyExportableTuningCompo)component.Plug).GetExportScript(component, null)?.
                            Invoke(component, Tuning, SimDataHandler);
                    }

                    // The maximum is derived only when "max_value_tuning" has not already been
                    // set, so a value set elsewhere is kept.
                    if(!Tuning.IsTunableSet("max_value_tuning"))
                    {
                        SetMaxValue();
                    }
                }

                /// <summary>
                /// Scans every entry, including any filtered out above, for the largest "Value",
                /// starting from 0. With values 0, 60 and 180 it writes 180. With no entries, or
                /// only zeros, it writes 10.
                /// </summary>
                private void SetMaxValue()
                {
                    var states = PropGetter.
                        GetCollection(Compo, "Values");

                    long max = 0;

                    foreach (var component in states.GetAllCompos())
                    {
                        var value = PropGetter.GetValueAsInt64(component, "Value");

                        if (value > max)
                            max = value;
                    }
                        
                    if (max == 0)
                        max = 10;

                    Tuning.Set<TunableBasic>("max_value_tuning", max.ToString());
                }
            }

            /// <summary>
            /// One state: a threshold value, an optional buff and a list of loot entries. Several
            /// states may be added to one commodity.
            /// </summary>
            public class Value : StandardCompoPlug, ILegacyExportableTuningCompo
            {
                #region Static

                /// <summary>
                /// Shared by every Value instance. It adds the "Buff" property with reason and
                /// emotion included and no reference by default, and it builds, labels and exports
                /// that property into the state's tuple.
                /// </summary>
                public static Shared.Utilities.BuffRefHandler BuffReferenceHandler { get; } = new Shared.Utilities.BuffRefHandler
                {
                    IncludeOptions = Shared.Utilities.BuffRefHandlerFlags.IncludeReason | Shared.Utilities.BuffRefHandlerFlags.IncludeEmotion,
                    PropId = "Buff",
                    PropLabel = "Buff",
                    DefaultRefType = RefTypes.None
                };

                #endregion

                #region Public

                public override BuildScript GetBuildScript(Component component, object parameter = null)
                {
                    return new Constructor.Scripts.StandardExportScripts.RelayBuildScript(script =>
                    {
                        BuffReferenceHandler.OnBuild(script);
                        Constructor.Scripts.StandardMethods.PropertyMethods.BuildCollectionCompos(script, "Loot");
                    });
                }

                public ExportScript GetExportScript(Component component, object parameter = null)
                {
                    return new NewExportScript();
                }

                #endregion

                #region Protected

                protected override string GenerateLabel(Component component)
                {
                    var label = new System.Text.StringBuilder();

                    label.Append(PropGetter.GetObject(component, "Value").Value);

                    // The label is the value, followed by the buff label in parentheses when there
                    // is one, e.g. "120 (buff label)". If the handler returns null, the plain
                    // reference label of "Buff" is used instead.
                    var buffLabel = BuffReferenceHandler.GenerateLabel(component) ??
                        RefPlug.GenerateLabel(
                            PropGetter.GetObject(component, "Buff"));

                    if (!string.IsNullOrEmpty(buffLabel))
                    {
                        label.Append(" (" + buffLabel + ")");
                    }

                    return label.ToString();
                }

                protected override void OnSetup(PropSchema schema)
                {
                    // Thresholds cannot go below 0 and step by 60 in the editor. A new state
                    // starts at 0, which on its own does not raise the derived maximum.
                    schema.Add("Value", new IntegarPlug
                    {
                        Label = "Value (start point counting downwards)",
                        DefaultValue = 0,
                        Minimum = 0,
                        Increment = 60
                    });

                    schema.Add(BuffReferenceHandler.OnSetupSchema());

                    schema.Add("Loot", ListPlug.Create(typeof(LootOnEnterValue),
                        typeof(Actions.Loot.Loot)));
                }

                #endregion

                #region Properties

                public override bool AllowMultiple { get; } = true;
                public override string Label { get; }
                #endregion


                /// <summary>
                /// Appends one tuple per state to "states" and fills it in order: "value", then the
                /// buff fields, then the loot list.
                /// </summary>
                protected class NewExportScript : ExportScript
                {
                    protected override void Run()
                    {
                        var tuningElements = Tuning.Get<TunableList>("states");
                        var newTuningElement = tuningElements.Add<TunableTuple>(null);
                        newTuningElement.Set<TunableBasic>("value", PropGetter.GetObject(Compo, "Value"));
                        BuffReferenceHandler.OnExport(this, newTuningElement);

                        AddLootTunables(newTuningElement);
                    }

                    private void AddLootTunables(TunableTuple tupleTunable)
                    {
                        // The tuple passed here is required: LootOnEnterValue casts its export
                        // parameter to TunableTuple and writes into that tuple's
                        // "loot_list_on_enter_always".
                        Constructor.Scripts.StandardMethods.PropertyMethods.ExportCollectionCompos(this, "Loot", tupleTunable);
                    }
                }

                /// <summary>
                /// One loot reference that fires on entering the state, with an optional automatic
                /// reset of this commodity.
                /// </summary>
                public class LootOnEnterValue : ListValueComponentPlug, ILegacyExportableTuningCompo
                {
                    #region Public

                    public override BuildScript GetBuildScript(Component component, object parameter)
                    {
                        return new Constructor.Scripts.StandardExportScripts.RelayBuildScript(script =>
                        {
                            // GenerateElement on "Value" yields the loot element to build into. A
                            // null result means there is nothing to add to, so the step ends.
                            var element = script.Compo.GenerateElement("Value");
                            if (element == null)
                                return;

                            // Create a loot that resets the statistic if the user enabled that option.
                            if (PropGetter.GetValueAsBool(
                                PropGetter.GetObject(script.Compo, "Value"), "AutoReset"))
                            {
                                // The action is obtained as a component that cannot be disabled
                                // and is labelled "Reset Statistic". Its "Statistic" reference is
                                // pointed at the parent element of this entry's component.
                                var resetStatLootRoot = CompoCreatorUtil.GetUnownedCompo(
                                    element, false, CompoPlugReg.Get<Actions.Loot.Statistics.MaxStatisticAction>());
                                resetStatLootRoot.Label = "Reset Statistic";
                                ExistingRefType.SetGenElement(
                                    PropGetter.GetObject(resetStatLootRoot, "Statistic"), script.Compo.GetParentElement());
                            }
                        });
                    }

                    public ExportScript GetExportScript(Component component, object parameter)
                    {
                        // Adds every export string of the loot reference to
                        // "loot_list_on_enter_always" in the state's tuple. A parameter that is
                        // not a TunableTuple makes the cast throw.
                        return new Constructor.Scripts.StandardExportScripts.RelayExportScript(script =>
                        {
                            ((TunableTuple)parameter).Get<TunableList>("loot_list_on_enter_always").
                                AddRange<TunableBasic>(RefPlug.GetExportStrings(
                                    PropGetter.GetObject(component, "Value")));
                        });
                    }

                    #endregion

                    #region Protected

                    protected override void OnSetup(PropSchema schema)
                    {
                        // The loot reference carries the extra "AutoReset" option alongside its
                        // normal fields.
                        schema.Add(new RefSchemaItemCreator(
                            "Value", typeof(Actions.Loot.Loot))
                        {
                            ExtraItems = SetupAutoLootOptions().Items
                        });
                    }

                    private PropSchema SetupAutoLootOptions()
                    {
                        var schema = new PropSchema();
                        // The checkbox's visibility is governed by CommonRefVisActions.MustBeNew,
                        // which pairs with the build step that adds the reset action to a
                        // generated loot element.
                        schema.Add(new PropSchemaItem("AutoReset", new BooleanPlug
                        {
                            Label = "Auto: Reset Commodity",
                            CheckVisibility = CommonRefVisActions.MustBeNew
                        }));
                        return schema;
                    }

                    #endregion
                }
            }
        }
    }
