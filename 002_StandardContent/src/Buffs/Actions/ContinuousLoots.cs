/*
 * Builds the hidden elements behind a buff's "Continuous Loots" action. The base build script
 * creates a hidden commodity and a reset loot. It registers the commodity with the parent buff,
 * configures it, and wires the reset loot into a loot collection obtained from a shared
 * ContinuousLootValueInfo. It then builds each entry of the "Values" list, passing that same info
 * object. Each of the four list plugs (plain loot, always-active buff, timed buff, failure loot)
 * generates its own hidden elements. Each ends by adding one of its loots to the info's loot
 * collection, and the failure loot also registers its own commodity with the buff.
 */
using System.Collections.Generic;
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
using Constructor.Scripts.StandardMethods;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.Actions.Loot.Buffs;
using StandardContent.Actions.Loot.Statistics;
using StandardContent.Buffs.Commodities;
using StandardContent.Buffs.General;
using StandardContent.Buffs.SpecialCases;
using StandardContent.Commodities;
using StandardContent.Commodities.General;
using StandardContent.Commodities.SpecialCases;
using StandardContent.Commodities.States;
using StandardContent.Commodities.States.Generators;
using StandardContent.Shared.Utilities;
using StandardContent.TestConditions;

namespace StandardContent.Buffs.Actions
{
    /* Component: ContinuousLoots
     * Type: SelfGenerator
     * Acceptors: Buff
     */
    //--------------------------------------------------------
    // START OF EDITABLE SECTION (Do not remove this comment.)
    //--------------------------------------------------------
    /// <summary>Add Action: Continuous Loot</summary>
    /// <summary>Add Action: Always-Active Buff</summary>
    /// <summary>Add Action: Timed Buff</summary>
    /// <summary>Add Action: Failure Loot</summary>
    [AcceptedByElement(typeof(Buff), 1)]
    public class ContinuousLoots : SelfGeneratorCompoBase
    {
        public override BuildScript GetBuildScript(Component component, object parameter)
        {
            return new BaseBuildScript();
        }

        /// <summary>
        /// Build script for the main component. It creates the shared commodity and reset loot,
        /// then builds the "Values" entries against them.
        /// </summary>
        protected class BaseBuildScript : BuildScript
        {
            protected override void Run()
            {
                // Both hidden references are generated first because the steps below read their
                // referenced elements through PropGetter.
                Compo.GenerateElement("Commodity");
                Compo.GenerateElement("ResetLoot");

                // One info object is created here and shared by every "Values" entry, so all
                // entries add their loots to the same collection tied to this commodity.
                ContinuousLootValueInfo info = new ContinuousLootValueInfo
                {
                    CommodityProperty = PropGetter.GetObject(Compo, "Commodity")
                };

                // The commodity element is fully configured, including its index-1 state, before
                // SetupLoot adds the reset loot to info's loot collection.
                SetupCommodity(info);
                SetupLoot(info);

                // The info object is passed as the build parameter, and each list plug's
                // GetBuildScript casts it back to ContinuousLootValueInfo.
                PropertyMethods.BuildCollectionCompos(this, "Values", info);
            }

            /// <summary>
            /// Registers the commodity on the parent buff, then adds the components that set the
            /// commodity's value range and lifetime behaviour, then adds its second state.
            /// </summary>
            private void SetupCommodity(ContinuousLootValueInfo info)
            {
                SetupLootController(info);

                // The referenced element exists at this point because Run generated "Commodity"
                // before calling here.
                Element commodity = info.CommodityProperty.GetReferencedElement();

                //Max Value 10
                Component componentMaxValue = CompoCreatorUtil.GetUnownedCompo(commodity, true, CompoPlugReg.Get<CommodityMaxValue>());
                // The commodity is capped at 10 and starts at 2 (set below), so a new commodity
                // starts below its maximum.
                PropGetter.SetGenValue(componentMaxValue, "MaxValue", 10);

                //Initial Value 2
                Component componentInitialValue = CompoCreatorUtil.GetUnownedCompo(commodity, true, CompoPlugReg.Get<CommodityInitialValue>());
                PropGetter.SetGenValue(componentInitialValue, "InitialValue", 2);

                //Not persisted
                Component persistedComponent = CompoCreatorUtil.GetUnownedCompo(commodity, true, CompoPlugReg.Get<NonPersistedCommodity>());

                //Permanent
                Component permanentComponent = CompoCreatorUtil.GetUnownedCompo(commodity, true, CompoPlugReg.Get<PermanentCommodity>());

                //Only add to tracker if not in tracker
                Component trackerComponent = CompoCreatorUtil.GetUnownedCompo(commodity, true, CompoPlugReg.Get<CommodityNoAddIfNotInTracker>());

                //Add value state
                SetupSecondCommodityState(info, commodity);
            }

            /// <summary>
            /// Links the generated "ResetLoot" into info's loot collection, then fills that loot
            /// with a single action aimed at the commodity.
            /// </summary>
            private void SetupLoot(ContinuousLootValueInfo info)
            {
                ObjectProp resetLoot = PropGetter.GetObject(Compo, "ResetLoot");

                // The collection entry is owned by the commodity property, and its "Value" becomes
                // a clone of the ResetLoot reference.
                resetLoot.CloneProp(CompoCreatorUtil.GetOwnedCompo(info.GetLootCollection(), info.CommodityProperty), "Value");

                // The MaxStatisticAction is created inside the reset loot element, owned by the
                // commodity property, and gets a fixed label so it reads as "Reset Commodity".
                Component reset = CompoCreatorUtil.GetOwnedCompo(PropGetter.GetObject(Compo, "ResetLoot").GetReferencedElement(), info.CommodityProperty, CompoPlugReg.Get<MaxStatisticAction>(), false);
                reset.ScriptGeneratedLabel = "Reset Commodity";
                // Points the action's "Statistic" at the generated commodity element itself, not
                // at a cloned property.
                PropGetter.GetObject(reset, "Statistic").SetGenElement(PropGetter.GetObject(Compo, "Commodity").GetReferencedElement());
            }

            /// <summary>
            /// Adds an entry to the parent buff's BuffCommodities "Values" collection and copies
            /// the commodity reference into it, which ties the commodity to the buff.
            /// </summary>
            private void SetupLootController(ContinuousLootValueInfo info)
            {
                Component loots = CompoCreatorUtil.GetOwnedCompo(Compo.GetParentElement().GetUnownedCompo(plug: CompoPlugReg.Get<BuffCommodities>()).GetCollection("Values"), PropGetter.GetObject(Compo, "Commodity"));
                info.CommodityProperty.CloneProp(loots, "Value");

            }

            /// <summary>
            /// Creates the commodity's state in the index-1 slot owned by the commodity property,
            /// with "Value" 2. The index keeps this component separate from one owned by the bare
            /// property, and 2 matches the initial value set above.
            /// </summary>
            private void SetupSecondCommodityState(ContinuousLootValueInfo info, Element commodityElement)
            {
                PropGetter.SetGenValue(CompoCreatorUtil.GetCompoForCollection(CompoCreatorUtil.GetUnownedCompo(commodityElement, true, CompoPlugReg.Get<CommodityStates>()), "Values", new CompoOwner(info.CommodityProperty, 1)), "Value", 2);
            }
        }

        /// <summary>
        /// Declares the list of action kinds and the two hidden references that the base build
        /// script generates.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            // Each list entry can be one of four plugs, and each has its own build script that
            // receives the shared info.
            schema.Add("Values", ListPlug.Create(new List<CompoPlugBase>
            {
                CompoPlugReg.Get<Value>(),
                CompoPlugReg.Get<BuffValue>(),
                CompoPlugReg.Get<TimedBuffValue>(),
                CompoPlugReg.Get<FailureValue>()
            }, ListPlugBuildOptions.Empty));
            // Hidden and restricted to new elements, so the user never picks or sees the
            // commodity; the build script always creates it.
            schema.Add(new RefSchemaItemCreator("Commodity", typeof(Commodity))
            {
                Label = "Commodity",
                DefaultType = RefTypes.New,
                Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
                IsHidden = true
            });
            schema.Add(new RefSchemaItemCreator("ResetLoot", typeof(Loot))
            {
                Label = "Reset Loot",
                DefaultType = RefTypes.New,
                Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
                IsHidden = true
            });
        }


        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex("Continuous Loots are actions that run every 10 sim-minutes on Sims that have the buff. The most common use of this feature is Continuous Buffs, which allows Sims to gain Moodlets when they're in a given condition, for example, a Sim may get Energized while at a Gym venue or Focused while fishing.", "TraitReaction", "More About Continuous Loots");

        public override string GroupLabel { get; } = "Actions";

        public override string Label { get; } = "Continuous Loots";

        /// <summary>
        /// List entry for a plain loot that the user fills in. The build script only links it into
        /// the shared loot collection.
        /// </summary>
        protected class Value : ListValueComponentPlug
        {
            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                // The parameter must be the ContinuousLootValueInfo passed from
                // BaseBuildScript.Run; a different type makes the cast throw InvalidCastException.
                return new ValueBuildScript
                {
                    Info = (ContinuousLootValueInfo)parameter
                };
            }

            public class ValueBuildScript : BuildScript
            {
                public ContinuousLootValueInfo Info { get; set; }

                protected override void Run()
                {
                    // Creates the user-visible loot before AddLootActionToCommodity reads its
                    // reference.
                    Compo.GenerateElement("Value");

                    AddLootActionToCommodity();
                }

                /// <summary>
                /// Adds an entry owned by the loot reference to info's loot collection and copies
                /// the reference into its "Value".
                /// </summary>
                private void AddLootActionToCommodity()
                {
                    ObjectProp lootRef = PropGetter.GetObject(Compo, "Value");
                    Component loots = CompoCreatorUtil.GetOwnedCompo(Info.GetLootCollection(), lootRef);
                    lootRef.CloneProp(loots, "Value");
                }
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Loot))
                {
                    Label = "Value"
                });
            }

            public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This adds a blank loot that will be triggered every 10 Sim-minutes while the Sim has the buff. You will need to define the actions yourself by clicking \"Open Element\" and adding them.");
            public override string Label { get; } = "Continuous Loot";
        }

        /// <summary>
        /// List entry for a buff that is kept on the Sim while test conditions pass. It builds its
        /// own commodity whose state generator carries the chosen buff, and a tested loot that acts
        /// on that commodity.
        /// </summary>
        public class BuffValue : ListValueComponentPlug
        {
            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                return new BuffValueBuildScript
                {
                    Info = (ContinuousLootValueInfo)parameter
                };
            }

            protected class BuffValueBuildScript : BuildScript
            {
                public ContinuousLootValueInfo Info { get; set; }

                protected override void Run()
                {
                    // The callback adds a HideTimeout component to the buff element the handler
                    // builds; no third callback is given.
                    BuffReferenceHandler.OnBuild(this, (property, element) =>
                    {
                        CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<HideTimeout>());
                    }, null);
                    PropertyMethods.BuildCollectionCompos(this, "TestConditionSets");

                    /* Because we want both the commodity state AND loot values to be added if we don't meet the conditions,
                     * we have to copy the loot property by hand, rather than simply put the field in the schema. */
                    Compo.GenerateElement("BuffOwningCommodity", SetupOwningCommodity);
                    // "BuffOwningCommodity" is generated before "Loot" because SetupLoot clones
                    // the BuffOwningCommodity reference into its action.
                    Compo.GenerateElement("Loot", SetupLoot);

                    AddLootActionToCommodityState();
                }

                /// <summary>
                /// Adds an entry owned by the loot reference to the shared loot collection, so the
                /// shared collection now includes this entry's tested loot.
                /// </summary>
                private void AddLootActionToCommodityState()
                {
                    ObjectProp lootRef = PropGetter.GetObject(Compo, "Loot");
                    lootRef.CloneProp(Info.GetLootCollection().GetOwnedCompo(lootRef), "Value");
                }

                /// <summary>
                /// Puts a MaxStatisticAction in the loot, aimed at the buff-owning commodity and
                /// guarded by this entry's own test condition sets.
                /// </summary>
                private void SetupLoot(ObjectProp property, Element element)
                {
                    Component loots = CompoCreatorUtil.GetOwnedCompo(element, new CompoOwner(PropGetter.GetObject(Compo, "Loot")), false,
                        CompoPlugReg.Get<MaxStatisticAction>());
                    PropGetter.GetObject(Compo, "BuffOwningCommodity").CloneProp(loots, "Statistic");
                    Compo.GetAnyProp("TestConditionSets").CloneProp(loots, "TestConditionSets");
                }

                /// <summary>
                /// Adds an entry to the commodity's BuffStateGenerator "Values" collection, owned
                /// by the commodity reference, and copies this component's "Value" into it.
                /// </summary>
                private void SetupOwningCommodity(ObjectProp property, Element element)
                {
                    Component commodityStates =
                        CompoCreatorUtil.GetOwnedCompo(
                            element.GetUnownedCompo(plug: CompoPlugReg.Get<BuffStateGenerator>()).GetCollection("Values"),
                            PropGetter.GetObject(Compo, "BuffOwningCommodity"));
                    PropGetter.GetObject(Compo, "Value").CloneProp(commodityStates, "Value");
                }
            }

            /// <summary>
            /// Supplies the element that owns the increasing commodity to the handler: the element
            /// this component sits on.
            /// </summary>
            private static Element GetIncreasingCommodityOwner(IScriptParams args)
            {
                return args.Compo.GetParentElement();
            }

            /// <summary>
            /// One static handler is shared by all BuffValue components for schema, build and
            /// labels. It includes the reason and emotion options.
            /// </summary>
            public static BuffRefHandler BuffReferenceHandler { get; } = new BuffRefHandler
            {
                IncludeOptions = BuffRefHandlerFlags.IncludeReason | BuffRefHandlerFlags.IncludeEmotion,
                GetIncreasingCommodityOwner = GetIncreasingCommodityOwner
            };

            /// <summary>
            /// Uses the handler's label; when the handler returns null the base label is used
            /// instead.
            /// </summary>
            protected override string GenerateLabel(Component component)
            {
                return BuffReferenceHandler.GenerateLabel(component) ?? base.GenerateLabel(component);
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(BuffReferenceHandler.OnSetupSchema());
                schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>("TestConditionSets", "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass."));
                schema.Add(new RefSchemaItemCreator("Loot", typeof(Loot))
                {
                    Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
                    IsHidden = true
                });
                schema.Add(new RefSchemaItemCreator("BuffOwningCommodity", typeof(Commodity))
                {
                    Label = "Buff-Owning Commodity",
                    Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
                    IsHidden = true
                });
            }

            public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sims will get a buff if they meet a set of conditions, for example, they're at a Gym venue or fishing. The buff will go away when the Sim no longer meets the conditions.");
            public override string Label { get; } = "Always-Active Buff";
        }

        /// <summary>
        /// List entry for a buff that lasts a fixed time. A tested loot adds a hidden activator
        /// buff whose duration is the cooldown. Adding that buff runs a loot that adds the chosen
        /// buff.
        /// </summary>
        public class TimedBuffValue : ListValueComponentPlug
        {
            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                // This creates the BuffValueBuildScript nested in TimedBuffValue, not the one
                // nested in BuffValue.
                return new BuffValueBuildScript()
                {
                    Info = (ContinuousLootValueInfo)parameter
                };
            }
            /// <summary>
            /// Separate from BuffValue's handler; this one also includes duration and emotion
            /// category options and gives no increasing-commodity owner.
            /// </summary>
            public static BuffRefHandler BuffReferenceHandler { get; } = new BuffRefHandler
            {
                IncludeOptions = BuffRefHandlerFlags.IncludeReason | BuffRefHandlerFlags.IncludeEmotion | BuffRefHandlerFlags.IncludeDuration | BuffRefHandlerFlags.IncludeEmotionCategory
            };

            public class BuffValueBuildScript : BuildScript
            {
                public ContinuousLootValueInfo Info { get; set; }

                protected override void Run()
                {
                    // No callbacks are passed, so the handler builds without extra per-element
                    // setup.
                    BuffReferenceHandler.OnBuild(this,null,null);
                    PropertyMethods.BuildCollectionCompos(this, "TestConditionSets");
                    // Order matters: AddBuffLoot must exist before SetupActivatorBuff clones it,
                    // and ActivatorBuff must exist before SetupActivatorLoot clones it.
                    Compo.GenerateElement("AddBuffLoot", SetupAddBuffLoot);
                    Compo.GenerateElement("ActivatorBuff", SetupActivatorBuff);
                    Compo.GenerateElement("ActivatorLoot", SetupActivatorLoot);
                    AddLootActionToCommodityState();
                }

                /// <summary>
                /// Only ActivatorLoot joins the shared loot collection; AddBuffLoot runs only
                /// through the activator buff's LootOnAddition.
                /// </summary>
                private void AddLootActionToCommodityState()
                {
                    ObjectProp lootRef = PropGetter.GetObject(Compo, "ActivatorLoot");
                    lootRef.CloneProp(Info.GetLootCollection().GetOwnedCompo(lootRef), "Value");
                }

                /// <summary>
                /// Sets up the activator buff: RelootOnAdd, a LootOnAddition entry that runs
                /// AddBuffLoot, and a duration copied from "Cooldown".
                /// </summary>
                private void SetupActivatorBuff(ObjectProp property, Element element)
                {
                    element.GetUnownedCompo(plug: CompoPlugReg.Get<RelootOnAdd>());
                    Component lootOnAdd = element.GetUnownedCompo(plug: CompoPlugReg.Get<LootOnAddition>());
                    Compo.GetAnyProp("AddBuffLoot").CloneProp(lootOnAdd.GetCollection("Values").GetOwnedCompo(PropGetter.GetObject(Compo, "ActivatorBuff"), CompoPlugReg.Get<LootOnAddition.Value>(), false), "Value");
                    // "Cooldown" is read as a value when this script runs and stored in the
                    // activator buff's BuffDuration.
                    PropGetter.SetGenValue(element.GetUnownedCompo(plug: CompoPlugReg.Get<BuffDuration>()), "Value", Compo.GetValueAsObject("Cooldown"));
                }

                /// <summary>
                /// ActivatorLoot adds the activator buff, guarded by this entry's test condition
                /// sets.
                /// </summary>
                private void SetupActivatorLoot(ObjectProp property, Element element)
                {
                    Component loots = CompoCreatorUtil.GetOwnedCompo(element, PropGetter.GetObject(Compo, "ActivatorLoot"), CompoPlugReg.Get<AddBuffAction>(), false);
                    Compo.GetAnyProp("ActivatorBuff").CloneProp(loots, "Buff");
                    Compo.GetAnyProp("TestConditionSets").CloneProp(loots, "TestConditionSets");
                }

                /// <summary>
                /// AddBuffLoot adds the buff chosen in this entry's "Value" and carries no test
                /// conditions.
                /// </summary>
                private void SetupAddBuffLoot(ObjectProp property, Element element)
                {
                    Component loots = CompoCreatorUtil.GetOwnedCompo(element, PropGetter.GetObject(Compo, "AddBuffLoot"), CompoPlugReg.Get<AddBuffAction>(), false);
                    Compo.GetAnyProp("Value").CloneProp(loots, "Buff");
                }
            }

            protected override string GenerateLabel(Component component)
            {
                return BuffReferenceHandler.GenerateLabel(component) ?? base.GenerateLabel(component);
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(BuffReferenceHandler.OnSetupSchema());
                schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>("TestConditionSets", "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass."));
                // Default is 1440 / 3 = 480, one third of the 1440 minutes in a day, adjusted in
                // steps of 60 and never below 0.
                schema.Add("Cooldown", new IntegarPlug
                {
                    Label = "Cooldown",
                    Minimum = 0,
                    Increment = 60,
                    DefaultValue = 1440 / 3
                });
                schema.Add(new RefSchemaItemCreator("ActivatorLoot", typeof(Loot))
                {
                    Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
                    IsHidden = true
                });
                schema.Add(new RefSchemaItemCreator("ActivatorBuff", typeof(Buff))
                {
                    Label = "Activator Buff",
                    Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
                    IsHidden = true
                });
                schema.Add(new RefSchemaItemCreator("AddBuffLoot", typeof(Loot))
                {
                    Label = "Loot to Add Buff",
                    Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
                    IsHidden = true
                });
            }

            public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sims will get a buff that lasts a certain amount of time after meeting a set of conditions. For example, Sims may become Happy for 4 hours when they start playing video games.");
            public override string Label { get; } = "Timed Buff";
        }

        /// <summary>
        /// List entry whose loot runs when the tests fail for a set time. It builds a commodity
        /// that starts at "Duration", a tested reset loot in the shared collection, and states that
        /// fire the user's loot.
        /// </summary>
        protected class FailureValue : ListValueComponentPlug
        {
            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                return new FailureValueBuildScript
                {
                    Info = (ContinuousLootValueInfo)parameter
                };
            }

            protected class FailureValueBuildScript : BuildScript
            {
                public ContinuousLootValueInfo Info { get; set; }

                /// <summary>
                /// Generation order puts BuffOwningCommodity before ResetLoot and
                /// ResetLootWithoutTest, whose setups clone the commodity reference into their
                /// actions.
                /// </summary>
                protected override void Run()
                {
                    Compo.GenerateElement("Value");
                    PropertyMethods.BuildCollectionCompos(this, "TestConditionSets");
                    Compo.GenerateElement("BuffOwningCommodity", SetupBuffOwningCommodity);
                    Compo.GenerateElement("ResetLoot", SetupResetLoot);
                    Compo.GenerateElement("ResetLootWithoutTest", SetupResetLootWithoutTest);
                    AddLootActionToCommodity();
                    AddCommodity();
                }

                /// <summary>
                /// Registers this entry's commodity with the parent buff's BuffCommodities, the
                /// same way SetupLootController registers the shared commodity.
                /// </summary>
                private void AddCommodity()
                {
                    ObjectProp commodityRef = PropGetter.GetObject(Compo, "BuffOwningCommodity");
                    Component commodity =
                        CompoCreatorUtil.GetOwnedCompo(
                            Compo.GetParentElement().GetUnownedCompo(plug: CompoPlugReg.Get<BuffCommodities>()).GetCollection("Values"),
                            commodityRef);
                    commodityRef.CloneProp(commodity, "Value");
                }

                /// <summary>
                /// The tested ResetLoot is the piece added to the shared loot collection, so it
                /// runs with the other shared loots.
                /// </summary>
                private void AddLootActionToCommodity()
                {
                    ObjectProp lootRef = PropGetter.GetObject(Compo, "ResetLoot");
                    Component loot = CompoCreatorUtil.GetOwnedCompo(Info.GetLootCollection(), lootRef);
                    lootRef.CloneProp(loot, "Value");
                }

                /// <summary>
                /// Configures the failure commodity: permanent, tracker-restricted, with two states
                /// and a value range taken from "Duration".
                /// </summary>
                private void SetupBuffOwningCommodity(ObjectProp property, Element element)
                {
                    CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<CommodityNoAddIfNotInTracker>());
                    CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<PermanentCommodity>());
                    CollectionProp commodityCol = element.GetUnownedCompo(plug: CompoPlugReg.Get<CommodityStates>()).GetCollection("Values");
                    // State owned by the bare property gets "Value" 0. Its loots run the user's
                    // loot and the untested reset.
                    Component commodityCondition = commodityCol.GetOwnedCompo(property);
                    PropGetter.SetGenValue(commodityCondition, "Value", 0);
                    Component loot = PropGetter.GetCollection(commodityCondition, "Loot").GetOwnedCompo(property);
                    PropGetter.GetObject(Compo, "Value").CloneProp(loot,"Value");
                    // Index 1 makes a second loot entry under the same property instead of
                    // returning the first one again.
                    Component lootWithoutTestConditions = CompoCreatorUtil.GetOwnedCompo(PropGetter.GetCollection(commodityCondition, "Loot"), new CompoOwner(property, 1), false);
                    PropGetter.GetObject(Compo, "ResetLootWithoutTest").CloneProp(lootWithoutTestConditions, "Value");
                    // A second state, in the index-1 slot, with "Value" 1; no loot is attached to
                    // it here.
                    PropGetter.SetGenValue(commodityCol.GetOwnedCompo(new CompoOwner(property, 1), false), "Value", 1);
                    // Max and initial value both come from "Duration", so with the default the
                    // commodity starts at 2880, its maximum.
                    PropGetter.SetGenValue(element.GetUnownedCompo(plug: CompoPlugReg.Get<CommodityMaxValue>()), "MaxValue", Compo.GetValueAsObject("Duration"));
                    PropGetter.SetGenValue(element.GetUnownedCompo(plug: CompoPlugReg.Get<CommodityInitialValue>()), "InitialValue", Compo.GetValueAsObject("Duration"));
                }

                /// <summary>
                /// Reset loot that applies MaxStatisticAction to the failure commodity only when
                /// this entry's test condition sets pass.
                /// </summary>
                private void SetupResetLoot(ObjectProp property, Element element)
                {
                    Component loot = CompoCreatorUtil.GetOwnedCompo(element, PropGetter.GetObject(Compo, "ResetLoot"), CompoPlugReg.Get<MaxStatisticAction>(), false);
                    Compo.GetAnyProp("BuffOwningCommodity").CloneProp(loot, "Statistic");
                    Compo.GetAnyProp("TestConditionSets").CloneProp(loot, "TestConditionSets");
                }
                
                /// <summary>
                /// Same action as SetupResetLoot but without test conditions; it is attached to the
                /// value-0 state.
                /// </summary>
                private void SetupResetLootWithoutTest(ObjectProp property, Element element)
                {
                    Component loot = CompoCreatorUtil.GetOwnedCompo(element, PropGetter.GetObject(Compo, "ResetLootWithoutTest"), CompoPlugReg.Get<MaxStatisticAction>(), false);
                    Compo.GetAnyProp("BuffOwningCommodity").CloneProp(loot, "Statistic");
                }
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Loot))
                {
                    Label = "Value"
                });
                schema.Add(TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>("TestConditionSets", "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass."));
                // Default is 2 * (24 * 60) = 2880, matching the help text's 48 hours when counted
                // in minutes. It steps by 60 and never goes below 0.
                schema.Add("Duration", new IntegarPlug
                {
                    Label = "Duration",
                    Minimum = 0,
                    Increment = 60,
                    DefaultValue = 2 * (24 * 60)
                });
                schema.Add(new RefSchemaItemCreator("BuffOwningCommodity", typeof(Commodity))
                {
                    Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
                    IsHidden = true,
                    Label = "Buff-Owning Commodity"
                });
                schema.Add(new RefSchemaItemCreator("ResetLoot", typeof(Loot))
                {
                    Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
                    IsHidden = true,
                    Label = "Reset Loot"
                });
                schema.Add(new RefSchemaItemCreator("ResetLootWithoutTest", typeof(Loot))
                {
                    Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly,
                    IsHidden = true,
                    Label = "Reset Loot (without test conditions)"
                });
            }

            public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("A loot will be triggered if the Sim does NOT meet certain conditions for a certain amount of time. For example, a Sim may receive a Tense buff if they don't watch TV for 48 hours.");
            public override string Label { get; } = "Failure Loot";
            public override string Notice { get; } = "The specified loot will run if the Sim does NOT meet the test conditions for the specified duration.";
        }
    }
}
