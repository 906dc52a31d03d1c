/*
 * Builds a lot-trait buff that a Sim gains on entering the lot and loses on leaving. The build
 * script first has the shared BuffRefHandler build the "Buff" property. It then generates the
 * hidden AddLoot and RemoveLoot elements, filling them with an AddBuffAction and a
 * RemoveBuffsAction that each copy this compo's Buff. Finally it wires those two loots into
 * entries of the trait's LootOnLotEnter and LootOnLotExit compos. The steps run in this order so
 * that the Buff exists before it is cloned and the loot elements exist before the enter and exit
 * entries refer to them.
 */
using StandardContent.Actions.Loot.Buffs;
using StandardContent.Shared.Utilities;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Utilities;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.PropertyNodes;
using Constructor.HelpPages;

namespace StandardContent.LotTraits.Actions
{
    [AcceptedByElement(typeof(LotTrait), 1)]
    public class LotBuff : SelfGeneratorCompoBase
    {
        public override BuildScript GetBuildScript(Component component, object parameter)
        {
            return new LotBuffBuildScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The Buff property's schema comes from the same static handler that builds it in the
            // build script, so setup and build share one configuration.
            schema.Add(BuffReferenceHandler.OnSetupSchema());
            // Hidden and limited to new elements because the build script generates and fills
            // these elements itself rather than having them picked.
            schema.Add(new RefSchemaItemCreator("AddLoot", typeof(StandardContent.Actions.Loot.Loot)) { Label = "Add Loot", DefaultType = RefTypes.New, Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly, IsHidden = true });
            schema.Add(new RefSchemaItemCreator("RemoveLoot", typeof(StandardContent.Actions.Loot.Loot)) { Label = "Remove Loot", DefaultType = RefTypes.New, Mode = RefSchemaItemCreator.TypeMode.NewElementsOnly, IsHidden = true });
        }

        /// <summary>
        /// Shared by every LotBuff. It includes reason and emotion options, defaults to a new buff,
        /// and stores the result under "Buff", the name the build script reads back.
        /// </summary>
        public static BuffRefHandler BuffReferenceHandler { get; 
        } = new BuffRefHandler
        {
            IncludeOptions = BuffRefHandlerFlags.IncludeReason | BuffRefHandlerFlags.IncludeEmotion,
            DefaultRefType = RefTypes.New,
            PropId = "Buff",
            PropLabel = "Buff"
        };

        /// <summary>
        /// Several Lot Buffs may sit on one trait. Each adds its own entries to the parent
        /// element's enter and exit compos, with those entries owned by its own AddLoot and
        /// RemoveLoot properties.
        /// </summary>
        public override bool AllowMultiple { get; } = true;
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will receive this buff when entering the lot, and lose it when leaving.");
        public override string GroupLabel { get; } = "■ Actions";
        public override string Label { get; } = "Lot Buff";
        public class LotBuffBuildScript : BuildScript
        {
            protected override void Run()
            {
                // Must run first: both loot setups below clone this compo's "Buff" property.
                LotBuff.BuffReferenceHandler.OnBuild(this);

                // GenerateElement produces the element for the named property and hands it to the
                // callback to populate.
                ElementMethods.GenerateElement(Compo, "AddLoot", SetupAddLoot);
                ElementMethods.GenerateElement(Compo, "RemoveLoot", SetupRemoveLoot);

                SetupLootOnEnter();
                SetupLootOnExit();
            }

            void SetupAddLoot(ObjectProp property, Element element)
            {
                var lotTraitCompo = property.GetParentCompo();
                // The AddBuffAction is owned by the AddLoot property and then receives a copy of
                // this compo's Buff under its own "Buff" property.
                var loot = CompoCreatorUtil.GetOwnedCompo(element, property, CompoPlugReg.Get<AddBuffAction>());
                PropertyMethods.CloneProp(PropGetter.GetObject(Compo, "Buff"), loot, "Buff");
            }

            void SetupLootOnEnter()
            {
                var addLootProp = PropGetter.GetObject(Compo, "AddLoot", true);
                // Looks up an unowned LootOnLotEnter compo on the parent trait element, which
                // other compos can share. The next line adds a Value entry owned by this compo's
                // AddLoot property.
                var lootOnEnterLotAction = CompoCreatorUtil.GetUnownedCompo(Compo.GetParentElement(), false, CompoPlugReg.Get<LootOnLotEnter>());
                var lootInstance = CompoCreatorUtil.GetOwnedCompo(PropGetter.GetCollection(lootOnEnterLotAction, "Values"), addLootProp, CompoPlugReg.Get<LootOnLotEnter.Value>());

                // The entry's "Value" now points at the AddLoot element, so the add-buff loot is
                // tied to lot entry.
                PropertyMethods.CloneProp(addLootProp, lootInstance, "Value");
            }

            void SetupLootOnExit()
            {
                var removeLootProp = PropGetter.GetObject(Compo, "RemoveLoot", true);
                // Same pattern as on entry, but against LootOnLotExit, whose Value entries append
                // their loot to "exit_lot_loot" at export.
                var lootOnEnterLotAction = CompoCreatorUtil.GetUnownedCompo(Compo.GetParentElement(), false, CompoPlugReg.Get<LootOnLotExit>());
                var lootInstance = CompoCreatorUtil.GetOwnedCompo(PropGetter.GetCollection(lootOnEnterLotAction, "Values"), removeLootProp, CompoPlugReg.Get<LootOnLotExit.Value>());

                // After this copy, the RemoveLoot element is what LootOnLotExit exports for this
                // buff.
                PropertyMethods.CloneProp(removeLootProp, lootInstance, "Value");
            }

            void SetupRemoveLoot(ObjectProp property, Element element)
            {
                var lotTraitCompo = property.GetParentCompo();
                // RemoveBuffsAction keeps its buffs in a "Values" list. One entry, owned by the
                // RemoveLoot property, gets this compo's Buff as its Value.
                var loot = CompoCreatorUtil.GetOwnedCompo(element, property, CompoPlugReg.Get<RemoveBuffsAction>());

                var removeBuffValue = CompoCreatorUtil.GetOwnedCompo(PropGetter.GetCollection(loot, "Values"), property, CompoPlugReg.Get<RemoveBuffsAction.Value>());
                PropertyMethods.CloneProp(PropGetter.GetObject(Compo, "Buff"), removeBuffValue, "Value");
            }
        }
    }
}
