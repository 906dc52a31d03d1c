/*
 * Builds the elements that a subtraits component links to: a controller buff, a main and a cheat
 * pie menu category, a remover buff, a removal loot and a removal test condition set, along with
 * the built Generators and Groups collections. The removal loot holds one trait-removal action per
 * subtrait across all groups, and the removal test condition set gates each of those actions. The
 * remover buff and the controller buff both reference that loot, and the controller buff is also
 * listed in the trait's CoreBuffs. Groups are built before the removal loot is generated, and the
 * loot's callback walks each group's Values.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Scripts.StandardMethods;
using Constructor.Utilities;
using StandardContent.Actions.Loot.Traits;
using StandardContent.Buffs.Actions;
using StandardContent.PieMenuCategories;
using StandardContent.TestConditions;
using StandardContent.TestConditions.Traits;
using StandardContent.Traits.General;

namespace StandardContent.Traits.Subtraits {
    public class SubtraitsBuilder {
        /// <summary>
        /// Must be set before OnBuild, since every property lookup and the parent trait element
        /// come from it.
        /// </summary>
        public Component Compo { get; set; }

        public void OnBuild() {
            // The controller buff element is generated up front, but it is only wired to the
            // removal loot at the end of OnBuild.
            Element controllerBuffEl = PropGetter.GetObject(Compo, "ControllerBuff").GenerateElement();

            // Only the main category gets a PieMenuCategoryParent component. Both categories take
            // their name and icon from a sibling TraitInfo when one exists.
            PropGetter.GetObject(Compo, "PieMenuCategory").GenerateElement((element) => SetupPieMenuCategory(element, true));
            PropGetter.GetObject(Compo, "CheatPieMenuCategory").GenerateElement((element) => SetupPieMenuCategory(element, false));

            ObjectProp removalBuffProp = PropGetter.GetObject(Compo, "RemoverBuff");
            Element removalBuffEl = PropGetter.GetObject(Compo, "RemoverBuff").GenerateElement();

            PropertyMethods.BuildCollectionCompos(Compo, "Generators");
            PropertyMethods.BuildCollectionCompos(Compo, "Groups");

            ObjectProp removalLootProp = PropGetter.GetObject(Compo, "RemoveLoot");
            BuildRemoveLoot(removalLootProp);
            BuildRemoveBuff(removalBuffEl, removalBuffProp, removalLootProp);

            ObjectProp removeTestProp = PropGetter.GetObject(Compo, "RemoveTestConditionSet");
            BuildRemoveTestCondition(removeTestProp);
            
            // Adds the ControllerBuff reference to the Values of the trait element's CoreBuffs,
            // under the label "Subtrait Controller".
            Component coreBuffsCompo = CompoCreatorUtil.GetUnownedCompo(Compo.GetParentElement(), false, CompoPlugReg.Get<CoreBuffs>());
            CompoCreatorUtil.AddToCollection(coreBuffsCompo, "Values", PropGetter.GetObject(Compo, "ControllerBuff"), 
                PropGetter.GetObject(Compo, "ControllerBuff"), null, false, "Value").ScriptGeneratedLabel = "Subtrait Controller";
            SetupControllerBuff(controllerBuffEl, removalBuffProp, removalLootProp);
        }


        /// <summary>
        /// Attaches the removal loot to the remover buff through both a LootOnInstance component
        /// and a LootOnAddition component.
        /// </summary>
        private void BuildRemoveBuff(Element element, ObjectProp buffProp, ObjectProp lootProp) {
            CompoCreatorUtil.AddToCollection(CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<LootOnInstance>()), 
                "Values", buffProp, lootProp, null, false, "Value");
            CompoCreatorUtil.AddToCollection(CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<LootOnAddition>()),
                "Values", buffProp, lootProp, null, false, "Value");
        }
        private void BuildRemoveLoot(ObjectProp prop) {
            prop.GenerateElement((removalLootElement) => {
                // The index runs on across groups, so each subtrait of every group keeps its own
                // owner key; a group with no traits adds nothing.
                int index = 0;
                foreach (Component groupCompo in CompoFinderUtil.GetComposInCollection(Compo, "Groups", true)) {
                    foreach (Component traitCompo in CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(groupCompo, "Values"), true, null)) {
                        // Example: groups holding 2 and 3 traits give owners (prop, 0) through
                        // (prop, 4), which makes five RemoveTraitAction components on one loot
                        // element.
                        Component removeTraitCompo = CompoCreatorUtil.GetOwnedCompo(removalLootElement, new CompoOwner(prop, index), 
                            false, CompoPlugReg.Get<RemoveTraitAction>());
                        removeTraitCompo.SetGenValue(PropGetter.GetObject(traitCompo, "Value"));
                        // Every removal action gets the same RemoveTestConditionSet in its
                        // TestConditionSets collection, so that one set gates all of them.
                        CompoCreatorUtil.GetCompoForCollection(removeTraitCompo, "TestConditionSets", prop, null, false).GetObject("Value")
                            .SetGenValue(PropGetter.GetObject(Compo, "RemoveTestConditionSet"));
                        index++;
                    }
                }
            });
        }

        private void BuildRemoveTestCondition(ObjectProp prop) {
            prop.GenerateElement((newElement) => {
                // The Blacklist entry of the TraitTest is an existing reference to the element
                // that owns this subtraits component.
                ExistingRefType.SetGenElement(CompoCreatorUtil.GetCompoForCollection(CompoCreatorUtil.GetOwnedCompo(newElement, prop, CompoPlugReg.Get<TraitTest>(), false), "Blacklist", prop, null, false)
                    .GetObject("Value"), prop.GetParentElement());
            });
        }

        /// <summary>
        /// Mirrors BuildRemoveBuff but uses LootOnRemoval in place of LootOnAddition, so the
        /// controller buff carries the removal loot on instance and on removal.
        /// </summary>
        private void SetupControllerBuff(Element element, ObjectProp buffProp, ObjectProp lootProp) {
            Component addLoot = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<LootOnInstance>());
            Component removeLoot = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<LootOnRemoval>());
            CompoCreatorUtil.AddToCollection(addLoot, "Values", buffProp, lootProp, null, false, "Value");
            CompoCreatorUtil.AddToCollection(removeLoot, "Values", buffProp, lootProp, null, false, "Value");
        }

        private void SetupPieMenuCategory(Element element, bool setParent = false) {
            if (setParent) {
                CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<PieMenuCategoryParent>());
            }
            // Without a TraitInfo sibling, the category element gets no name or icon components.
            Component pieMenuInfo = Compo.GetSibling(true, CompoPlugReg.Get<TraitInfo>()); 
            if(pieMenuInfo != null) {
                CompoCreatorUtil.GetUnownedCompo(element, CompoPlugReg.Get<PieMenuCategoryName>(), 
                    PropGetter.GetObject(pieMenuInfo, "Name"), true, "Value");
                CompoCreatorUtil.GetUnownedCompo(element, CompoPlugReg.Get<PieMenuCategoryIcon>(), 
                    PropGetter.GetObject(pieMenuInfo, "Icon"), true, "Value");
            }
        }
    }
}
