/*
 * Builds the elements for one group of subtraits under a parent subtraits component. A group with
 * a non-empty GroupName gets its own main and cheat pie menu categories, nested under the
 * parent's; a group without one has its interactions reuse the parent's categories. With
 * OnlyOneAllowed set, it also builds two test condition sets, a turn-off loot that removes every
 * trait in the group, and two turn-off interactions sharing that loot. If UseSelectorScript is
 * also set, it adds a turn-on interaction backed by a trait picker over the group's traits. Every
 * per-trait loop walks the group's Values collection, which OnBuild builds before SetupTurnOff
 * runs.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Scripts.StandardMethods;
using Constructor.Utilities;
using StandardContent.Actions.Loot.Traits;
using StandardContent.Interactions.Shared;
using StandardContent.Interactions.TraitPicker;
using StandardContent.PieMenuCategories;
using StandardContent.TestConditions;
using StandardContent.TestConditions.Traits;
using StandardContent.Traits.SpecialCases;
using System.IO;

namespace StandardContent.Traits.Subtraits {
    public class SubtraitsGroupBuilder {
        public Component Compo { get; set; }

        public void OnBuild() {
            // A null or empty GroupName skips both categories, and SetupCategory then falls back
            // to the parent component's categories.
            if(!string.IsNullOrEmpty(PropGetter.GetValueAsString(Compo, "GroupName"))) {
                Compo.GenerateElement("PieMenuCategory", (element) => SetupPieMenuCategory(element, "PieMenuCategory"));
                Compo.GenerateElement("CheatPieMenuCategory", (element) => SetupPieMenuCategory(element, "CheatPieMenuCategory"));
            }
            PropertyMethods.BuildCollectionCompos(Compo, "Values");
            // The turn-off components are built only for groups that allow one subtrait at a time.
            if(PropGetter.GetValueAsBool(Compo, "OnlyOneAllowed")) {
                SetupTurnOff();
            }
        }

        private void SetupPieMenuCategory(Element element, string parentPropId) {
            Component parentCategory = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<PieMenuCategoryParent>());
            // The parent is the category of the same name on the parent subtraits component, so
            // main nests under main and cheat under cheat.
            parentCategory.SetGenValue(PropGetter.GetObject(Compo.GetParentCompo(), parentPropId));
            CompoCreatorUtil.GetUnownedCompo(element, CompoPlugReg.Get<PieMenuCategoryName>(), 
                PropGetter.GetObject(Compo, "GroupName"), true, "Value");
        }

        /// <summary>
        /// Configured through an object initializer and then used by Setup. The getters are
        /// private, so the values are only read inside the struct.
        /// </summary>
        private struct InteractionBuilder {
            public ImagePropValue Icon { private get; set; }
            public string TestConditionPropName { private get; set; }
            public bool IsCheat { private get; set; }
            public string PieMenuPropName { private get; set; }

            /// <summary>
            /// Registers the interaction in the trait element's TraitSuperInteractions and shows
            /// OffName as both Name and TargetName. It also gives the interaction TurnOffLoot as
            /// its single outcome loot, the test set named by TestConditionPropName as its global
            /// test, and an ActiveSimOnlyInteraction component.
            /// </summary>
            public void Setup(Component compo, ObjectProp prop, Element element) {
                CompoCreatorUtil.AddToCollection(CompoCreatorUtil.GetUnownedCompo(compo.GetParentElement(), false, CompoPlugReg.Get<TraitSuperInteractions>()), "Values",
                        prop, prop, null, false, "Value");
                Component nameComponent = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionName>());
                nameComponent.SetGenValue("Name", PropGetter.GetValueAsObject(compo, "OffName"));
                nameComponent.SetGenValue("TargetName", PropGetter.GetValueAsObject(compo, "OffName"));
                CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionPieMenuIcon>()).SetGenValue("Value", Icon);
                CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionGlobalTest>()).SetGenValue(PropGetter.GetObject(compo, TestConditionPropName));
                CompoCreatorUtil.AddToCollection(CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<SingleOutcomeInteraction>()), "Loot",
                        prop, PropGetter.GetObject(compo, "TurnOffLoot"), null, false, "Value");

                SetupCategory(compo, prop, element);

                CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<ActiveSimOnlyInteraction>());
                if (IsCheat) {
                    CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<CheatInteraction>());
                }
            }
            private void SetupCategory(Component compo, ObjectProp prop, Element element) {
                // Mirrors OnBuild: a named group supplies its own category and an unnamed one
                // takes the parent component's, since only named groups have generated categories.
                Component categoryCompoParent = !string.IsNullOrEmpty(PropGetter.GetValueAsString(compo, "GroupName")) ? compo : compo.GetParentCompo();
                CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionPieMenuCategory>()).SetGenValue(PropGetter.GetObject(categoryCompoParent, PieMenuPropName));
            }
        }

        private void SetupTurnOff() {
            // The off icon goes on TurnOffInteraction and the on icon on
            // TurnOffInteractionWhileAlreadyOff. Both are fixed image values, not properties.
            ImagePropValue offIcon = new ImagePropValue() { DisplayPath = Path.Combine("Icons", "BG Interactions", 
                "icon_pieMenu_OffState 525d8f4b2021683d.png"), InstanceKeyString = "2f7d0004:00000000:525d8f4b2021683d <<< icon_pieMenu_OffState"};
            ImagePropValue onIcon = new ImagePropValue() { DisplayPath = Path.Combine("Icons", "BG Interactions", 
                "icon_pieMenu_OnState e8abb0cbe84020bf.png"), InstanceKeyString = "2f7d0004:00000000:e8abb0cbe84020bf <<< icon_pieMenu_OnState"};

            Compo.GenerateElement("TurnOffTestConditionSet", (element, prop) => {
                SetupTurnOffTestConditionSet(prop, element);
            });
            Compo.GenerateElement("TurnOffWhileAlreadyOffTestConditionSet", (element, prop) => {
                // Whitelists the owning trait element in a TraitTest owned by (prop, 1). The
                // blacklist TraitTest is owned by prop alone, so the element holds two distinct
                // TraitTest components.
                ExistingRefType.SetGenElement(CompoCreatorUtil.GetCompoForCollection(CompoCreatorUtil.GetOwnedCompo(element, new CompoOwner(prop, 1), false, CompoPlugReg.Get<TraitTest>()),
                    "Whitelist", prop, null, false).GetObject("Value"), Compo.GetParentElement());

                CollectionProp blacklist = CompoCreatorUtil.GetOwnedCompo(element, prop, CompoPlugReg.Get<TraitTest>(), false).GetCollection("Blacklist");
                int index = 0;
                // Blacklists each trait of the group, the opposite of the turn-off set, which
                // whitelists them. A group of 3 traits gives blacklist owners (prop, 0), (prop, 1)
                // and (prop, 2).
                foreach (Component traitCompo in CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(Compo, "Values"), true, null)) {
                    CompoCreatorUtil.GetOwnedCompo(blacklist, new CompoOwner(prop, index), false, null).SetGenValue(PropGetter.GetObject(traitCompo, "Value"));
                    index++;
                }
                // AdditionalNoneTestConditionSet is merged in as one more entry of the
                // MergedTestConditions component.
                CompoCreatorUtil.GetCompoForCollection(CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<MergedTestConditions>()), prop, null, false)
                    .SetGenValue(PropGetter.GetObject(Compo, "AdditionalNoneTestConditionSet"));
            });

            ObjectProp turnOffProp = PropGetter.GetObject(Compo, "TurnOffLoot");
            // TurnOffLoot holds one RemoveTraitAction per group trait, each owned by (turnOffProp,
            // index).
            NewRefType.GenerateElement(turnOffProp, (element) => {
                int index = 0; 
                foreach(Component traitCompo in CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(Compo, "Values"), true, null)) {
                    CompoCreatorUtil.GetOwnedCompo(element, new CompoOwner(turnOffProp, index), false, CompoPlugReg.Get<RemoveTraitAction>())
                        .SetGenValue(PropGetter.GetObject(traitCompo, "Value"));
                    index++;
                }
            });
            // Both turn-off interactions share the name, loot and category; they differ only in
            // icon and in which test set gates them.
            Compo.GenerateElement("TurnOffInteraction", (element, prop) => {
                InteractionBuilder builder = new InteractionBuilder() {
                    Icon = offIcon,
                    PieMenuPropName = "PieMenuCategory", 
                    TestConditionPropName = "TurnOffTestConditionSet",
                };
                builder.Setup(Compo, prop, element);
            });
            Compo.GenerateElement("TurnOffInteractionWhileAlreadyOff", (elem, prop) => {
                InteractionBuilder builder = new InteractionBuilder() { Icon = onIcon, PieMenuPropName = "PieMenuCategory", 
                    TestConditionPropName = "TurnOffWhileAlreadyOffTestConditionSet"};
                builder.Setup(Compo, prop, elem);
            });
            // Without UseSelectorScript, the group has only the turn-off interactions.
            if(PropGetter.GetValueAsBool(Compo, "UseSelectorScript")) {
                Compo.GenerateElement("TurnOnInteraction", (element, prop) => {
                    CompoCreatorUtil.AddToCollection(CompoCreatorUtil.GetUnownedCompo(Compo.GetParentElement(), false, CompoPlugReg.Get<TraitSuperInteractions>()),
                        "Values", prop, prop, null, false, "Value");
                    Component nameComponent = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionName>());
                    nameComponent.SetGenValue("Name", PropGetter.GetValueAsObject(Compo, "OnName"));
                    nameComponent.SetGenValue("TargetName", PropGetter.GetValueAsObject(Compo, "OnName"));
                    // Uses the same category choice as SetupCategory, fixed to the main
                    // PieMenuCategory.
                    CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionPieMenuCategory>()).SetGenValue(PropGetter.GetObject(
                        !string.IsNullOrEmpty(PropGetter.GetValueAsString(Compo, "GroupName")) ? Compo : Compo.GetParentCompo(), "PieMenuCategory"));
                    // The trait picker lists every group trait under owners (prop, 0) onward and
                    // is set to OnlyOneAllowed, matching the group flag that led here.
                    Component compoToTrigger = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<TraitPickerTraits>());
                    int index = 0;
                    foreach (Component traitCompo in CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(Compo, "Values"), true, null)) {
                        CompoCreatorUtil.GetCompoForCollection(compoToTrigger, new CompoOwner(prop, index), null, false).SetGenValue(PropGetter.GetObject(traitCompo, "Value"));
                        index++;
                    }
                    compoToTrigger.SetGenValue("OnlyOneAllowed", true);
                    // Unlike the turn-off interactions, this interaction is gated by
                    // AdditionalNoneTestConditionSet alone, with no TraitTest.
                    CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionGlobalTest>()).SetGenValue(PropGetter.GetObject(Compo, "AdditionalNoneTestConditionSet"));
                });
            }
        }

        /// <summary>
        /// Builds the turn-off test set: a TraitTest owned by (prop, 1) whitelisting the owning
        /// trait, a TraitTest owned by prop whitelisting every group trait, and
        /// AdditionalNoneTestConditionSet added to MergedTestConditions under owner prop.
        /// </summary>
        private void SetupTurnOffTestConditionSet(ObjectProp prop, Element element) {
            ExistingRefType.SetGenElement(CompoCreatorUtil.GetCompoForCollection(CompoCreatorUtil.GetOwnedCompo(element, new CompoOwner(prop, 1), false, CompoPlugReg.Get<TraitTest>()),
                "Whitelist", prop, null, false).GetObject("Value"), Compo.GetParentElement());

            CollectionProp whitelist = CompoCreatorUtil.GetOwnedCompo(element, prop, CompoPlugReg.Get<TraitTest>(), false).GetCollection("Whitelist");
            int index = 0;
            foreach (Component traitCompo in CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(Compo, "Values"), true, null)) {
                CompoCreatorUtil.GetOwnedCompo(whitelist, new CompoOwner(prop, index), false, null).SetGenValue(PropGetter.GetObject(traitCompo, "Value"));
                index++;
            }
            CompoCreatorUtil.GetOwnedCompo(CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<MergedTestConditions>()).GetCollection("Values"), prop)
                .SetGenValue(PropGetter.GetObject(Compo, "AdditionalNoneTestConditionSet"));
        }
    }
}
