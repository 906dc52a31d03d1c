/*
 * Defines the editable fields of a compo on a trait that groups subtraits, along with the build
 * scripts that turn its entries into generated traits, test condition sets, loots and
 * interactions. The outer compo holds a list of Group entries, each with its own list of Value
 * entries, and a list of BuffSelector generators whose items are BuffSelectorValue entries. A
 * BuffSelector build first gets a Group keyed by its GroupName and then builds its buffs with that
 * group as the parameter, so each buff writes an entry into the group. Both kinds of value build
 * call SetupTrait to fill in the generated trait. Value build scripts read settings up the compo
 * tree: OnlyOneAllowed, UseSelectorScript and the pie menu categories from the Group, and
 * RemoverBuff from the outer compo.
 */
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
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.Actions.Loot.Traits;
using StandardContent.Buffs;
using StandardContent.Buffs.Actions;
using StandardContent.Buffs.SpecialCases;
using StandardContent.Interactions.Immediate;
using StandardContent.Interactions.Shared;
using StandardContent.Interactions.TraitPicker;
using StandardContent.PieMenuCategories;
using StandardContent.Shared.Utilities;
using StandardContent.TestConditions;
using StandardContent.TestConditions.Traits;
using StandardContent.Traits.General;
using StandardContent.Traits.SpecialCases;
using StandardContent.Traits.TraitTypes;
using System;
using System.IO;

namespace StandardContent.Traits.Subtraits
{
    [AcceptedByElement(typeof (Trait), 1)]
    public partial class Subtraits : SelfGeneratorCompoBase, ILegacyBuildableCompo
    {
        /// <summary>
        /// Registers the outer compo's fields: two visible lists, then references marked IsHidden.
        /// Build scripts lower down climb to this compo to read RemoverBuff, ControllerBuff and the
        /// two pie menu categories.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            // Each Group entry is built by SubtraitsGroupBuilder. Its Values list is built entry
            // by entry by ValueBuildScript.
            schema.Add("Groups",
                ListPlug.Create(typeof (Group))
                );

            // Each BuffSelector entry expands into one exclusive group in the Groups list above,
            // plus one generated subtrait trait per selected buff.
            schema.Add("Generators",
                ListPlug.Create(typeof (BuffSelector), new ListPlugBuildOptions
                {
                    Label = "Batch Generators",
                    HelpInfo = HelpInfo.CreateSimple("Automatic generators that can be used to create a large " +
                                                     "amount of subtraits that would be too tedious to create manually, " +
                                                     "such as selecting from a list of emotions or the strength of a modifier.")
                })
                );

            // Read by BuffSelectorValue.GetIncreasingCommodityOwner, which passes the referenced
            // element on to the buff handler.
            schema.Add(new RefSchemaItemCreator("ControllerBuff", typeof (Buff))
            {
                Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                IsHidden = true,
                Label = "Controller Buff",
            });
            // Both value build scripts pass this reference to SetupTrait, so every generated
            // subtrait trait carries this same remover buff in its core buffs.
            schema.Add(new RefSchemaItemCreator("RemoverBuff", typeof (Buff))
            {
                Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                IsHidden = true,
                Label = "Remover Buff",
            });
            schema.Add(new RefSchemaItemCreator("RemoveLoot", typeof (StandardContent.Actions.Loot.Loot))
            {
                Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                IsHidden = true,
                Label = "Remove Loot",
            });
            schema.Add(new RefSchemaItemCreator("RemoveTestConditionSet", typeof (TestConditionSet))
            {
                Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                Label = "Remove Test Condition Set",
                IsHidden = true,
            });

            // InteractionSetupBuilder.SetupCategory falls back to this compo's two pie menu
            // categories when a value's group has an empty or null GroupName.
            schema.Add(new RefSchemaItemCreator("PieMenuCategory", typeof (PieMenuCategory))
            {
                Label = "Pie Menu Category",
                IsHidden = true
            });
            schema.Add(new RefSchemaItemCreator("CheatPieMenuCategory", typeof (PieMenuCategory))
            {
                Label = "Cheat Pie Menu Category",
                IsHidden = true
            });
        }

        #region Setup Trait

        /// <summary>
        /// Fills one generated trait element from setupInfo: its name, an optional description, a
        /// hidden or gameplay marker compo, an optional icon, and a core buff list that starts with
        /// the shared remover buff. It is called from the GenerateElement callbacks of both
        /// BuffSelectorValueBuildScript and ValueBuildScript, so Element is the element being
        /// generated and OwningProp is the property that owns it.
        /// </summary>
        public static void SetupTrait(TraitSetupInfo setupInfo)
        {
            // The TraitInfo compo on the generated element receives Name here, and Description and
            // Icon below when they are supplied.
            var traitInfo = CompoCreatorUtil.GetUnownedCompo(setupInfo.Element, false, CompoPlugReg.Get<TraitInfo>());
            //Naming
            PropGetter.SetGenValue(traitInfo, "Name", setupInfo.NameOverride != null ? setupInfo.NameOverride : setupInfo.NameProp.Value);
            // ValueBuildScript and BuffSelectorValueBuildScript both pass a description prop. A
            // caller that leaves it null skips this write.
            if (setupInfo.DescriptionProp != null)
            {
                PropGetter.SetGenValue(traitInfo, "Description", setupInfo.DescriptionProp.Value);
            }

            //Visibility
            if (setupInfo.IsHidden)
            {
                // Each call requests exactly one of the two marker compos, chosen by IsHidden:
                // HiddenTrait when it is true, GameplayTrait otherwise.
                CompoCreatorUtil.GetUnownedCompo(setupInfo.Element, true, CompoPlugReg.Get<HiddenTrait>());
            }
            else
            {
                CompoCreatorUtil.GetUnownedCompo(setupInfo.Element, true, CompoPlugReg.Get<GameplayTrait>());
            }

            // BuffSelectorValueBuildScript builds IconOverride through string interpolation, which
            // turns a null value into an empty string, so on that path Icon is always written.
            // ValueBuildScript leaves IconOverride null, and this step is skipped.
            if (setupInfo.IconOverride != null)
            {
                PropGetter.SetGenValue(traitInfo, "Icon", setupInfo.IconOverride);
            }

            //Core Buffs
            var coreBuffs = CompoCreatorUtil.GetUnownedCompo(setupInfo.Element, false, CompoPlugReg.Get<CoreBuffs>());
            coreBuffs.IsGeneratorExpanded = true;

            //Set up remover buff compo
            var removerBuff = CompoCreatorUtil.GetOwnedCompo(PropGetter.GetCollection(coreBuffs, "Values"), setupInfo.OwningProp);
            // The remover buff entry is owned by OwningProp itself. Both build scripts later add
            // the subtrait's own buff under CompoOwner(prop, 1), so the two entries sit side by
            // side in the same Values list.
            PropGetter.SetGenValue(removerBuff, setupInfo.RemoverBuff);
            // Both callers point every generated subtrait at the outer compo's single RemoverBuff
            // reference, so this entry's label warns that it is shared.
            removerBuff.ScriptGeneratedLabel = "Remover Buff: SHARED - Do not modify unless you know what you're doing; add a new Core Buff instead!";

            // The prop can be null, because ValueBuildScript never sets it, or it can be set with
            // no element behind it, because its schema default is RefTypes.None. Only a reference
            // that resolves to an element is appended, with the same prop passed for both
            // arguments.
            if (setupInfo.AdditionalCoreBuff != null && RefPlug.GetReferencedElement(setupInfo.AdditionalCoreBuff) != null)
            {
                CompoCreatorUtil.AddToCollection(coreBuffs, "Values", setupInfo.AdditionalCoreBuff, setupInfo.AdditionalCoreBuff);
            }
        }

        #endregion Setup Trait

        #region Properties

        /// <summary>
        /// The help points only at the "Subtraits" page. Group and item labels are fixed strings.
        /// </summary>
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateWithPageOnly("Subtraits");
        public override string GroupLabel { get; } = "Subtraits";
        public override string Label { get; } = "Subtraits";

        #endregion Properties

        #region Nested Types

        /// <summary>
        /// Argument bundle for SetupTrait. The ObjectProp members are passed as property objects
        /// and read inside SetupTrait. AdditionalCoreBuff, DescriptionProp, IconOverride and
        /// NameOverride may be null, and SetupTrait skips each one that is (a null NameOverride
        /// falls back to NameProp).
        /// </summary>
        public struct TraitSetupInfo
        {
            public ObjectProp AdditionalCoreBuff { get; set; }
            public ObjectProp DescriptionProp { get; set; }
            public Element Element { get; set; }
            public string IconOverride { get; set; }
            public bool IsHidden { get; set; }
            public string NameOverride { get; set; }
            public ObjectProp NameProp { get; set; }
            /// <summary>
            /// OwningProp also serves as the owner key of the remover buff entry in the trait's
            /// CoreBuffs list.
            /// </summary>
            public ObjectProp OwningProp { get; set; }
            /// <summary>
            /// In both callers this is the outer compo's RemoverBuff prop, found two levels above
            /// the entry being built.
            /// </summary>
            public ObjectProp RemoverBuff { get; set; }
        }


        /// <summary>
        /// A generator entry that expands into one exclusive group. The user picks an add type and
        /// a list of buffs. The build writes the group and hands it to every BuffSelectorValue
        /// build as its parameter, and each of those builds produces one subtrait trait and one
        /// group entry.
        /// </summary>
        public class BuffSelector : ListValueComponentPlug
        {
            #region Methods

            /// <summary>
            /// The relay lambda ignores component and parameter and works only through info.Compo,
            /// the selector being built. The group must exist before Buffs is built, because it is
            /// handed to the buffs as their parameter.
            /// </summary>
            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript(info =>
                {
                    // The group is taken from the parent's Groups list with this selector's
                    // GroupName prop as the key. Its name fields and selector flag are then copied
                    // from the selector.
                    var groupCompo = CompoCreatorUtil.GetCompoForCollection(info.Compo.GetParentCompo(), "Groups", PropGetter.GetObject(info.Compo, "GroupName"));
                    PropGetter.SetGenValue(groupCompo, "GroupName", PropGetter.GetObject(info.Compo, "GroupName"));
                    PropGetter.SetGenValue(groupCompo, "OffName", PropGetter.GetObject(info.Compo, "OffName"));
                    PropGetter.SetGenValue(groupCompo, "OnName", PropGetter.GetObject(info.Compo, "OnName"));
                    PropGetter.SetGenValue(groupCompo, "UseSelectorScript", PropGetter.GetObject(info.Compo, "UseSelectorScript"));
                    // Generated groups are forced to be exclusive. Each Value built in them
                    // therefore gets an add loot that first removes every trait in the group (see
                    // SetupAddLoot).
                    PropGetter.SetGenValue(groupCompo, "OnlyOneAllowed", true);
                    // Built with no parameter. The CoreBuff callbacks in
                    // BuffSelectorValueBuildScript later copy this collection into each
                    // ContinuousLoots value they create.
                    PropertyMethods.BuildCollectionCompos(info.Compo, "AddTestConditionSets", null);
                    // groupCompo is passed as the parameter to each entry's build.
                    // BuffSelectorValue.GetBuildScript casts it back to Component and stores it as
                    // GroupCompo.
                    PropertyMethods.BuildCollectionCompos(info.Compo, "Buffs", groupCompo);
                    // Copies the selector's None condition reference into the generated group's
                    // field of the same name.
                    PropGetter.GetObject(groupCompo, "AdditionalNoneTestConditionSet")
                    .CloneFrom(PropGetter.GetAnyProp(info.Compo, "AdditionalNoneTestConditionSet"));
                });
            }

            /// <summary>
            /// Only a null GroupName falls back to the placeholder. An empty string is returned as
            /// it is.
            /// </summary>
            protected override string GenerateLabel(Component component)
            {
                return PropGetter.GetValueAsString(component, "GroupName") ?? "New Buff Selector";
            }

            /// <summary>
            /// Every AddType read in this file unboxes the stored option as uint. That works only
            /// if the stored value is a boxed uint, which matches the enum's underlying type. A
            /// boxed value of any other type would throw InvalidCastException.
            /// </summary>
            protected override void OnSetup(PropSchema schema)
            {
                var addType = OptionPlug.CreateFromEnum("Add Type", typeof (AddTypes));
                addType.HelpInfo = HelpInfo.CreateSimple("The buff will automatically be added to the subtrait as the selected type.");
                schema.Add("AddType", addType);
                // Visible only for BuffReplacement, the one add type whose build reads
                // BuffToReplace.
                schema.Add(new RefSchemaItemCreator("BuffToReplace", typeof (Buff))
                {
                    Label = "Buff to Replace",
                    DefaultType = RefTypes.Existing,
                    CheckVisibility = property => (uint) PropGetter.GetValueAsObject(property.GetParentCompo(), "AddType") == (uint) AddTypes.BuffReplacement
                });
                var addConditions = TestConditionListUtil.CreateSchemaItem<TestConditionSetReference>(
                    "AddTestConditionSets", "The test conditions must pass for the buff to be added.");
                // Shown only for AlwaysActiveBuff (1) and TimedBuff (2). Only these two generate a
                // CoreBuff element, and that element copies these sets. For example,
                // BuffReplacement (3) hides the list.
                addConditions.Plug.CheckVisibility = property =>
                {
                    var addType = (uint) PropGetter.GetValueAsObject(property.GetParentCompo(), "AddType");
                    return addType == (uint) AddTypes.AlwaysActiveBuff || addType == (uint) AddTypes.TimedBuff;
                };
                schema.Add(addConditions);

                // A non-empty name also decides where pie menu categories are read: SetupCategory
                // then uses this group's own categories rather than the outer compo's.
                schema.Add("GroupName", new TextPlug("Group Name")
                {
                    HelpInfo = HelpInfo.CreateSimple("If not empty, subtraits in the group will have their own pie menu category.")
                });
                // Copied into the generated group's OffName during the build.
                schema.Add("OffName", new TextPlug("Name for \"None\" interaction")
                {
                    DefaultValue = "None"
                });
                schema.Add("Buffs", ListPlug.Create(typeof (BuffSelectorValue), typeof (Buff)));
                schema.Add(new RefSchemaItemCreator("AdditionalNoneTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Additional test condition set to select None",
                });
                // Marked IsHidden, and defaults to false. OnName below is visible only while it is
                // true. Both values are copied into the generated group.
                schema.Add("UseSelectorScript", new BooleanPlug("Use Selector Script (Experimental)", false) {IsHidden = true});
                schema.Add("OnName", new TextPlug("Name for Selector Script Interaction")
                {
                    DefaultValue = "None",
                    CheckVisibility = prop => PropGetter.GetValueAsBool(prop.GetParentCompo(), "UseSelectorScript")
                });
            }

            #endregion Methods

            #region Nested Types

            /// <summary>
            /// Stored through an option plug and always compared as uint. None (0) matches no case
            /// in BuffSelectorValueBuildScript, so the trait gets no CoreBuff element and no extra
            /// buff. CoreBuff (4) puts the buff directly into the trait's core buffs.
            /// AlwaysActiveBuff and TimedBuff wrap it in a generated CoreBuff element first.
            /// BuffReplacement pairs BuffToReplace with the buff.
            /// </summary>
            public enum AddTypes : uint
            {
                None = 0,
                AlwaysActiveBuff = 1,
                TimedBuff = 2,
                BuffReplacement = 3,
                CoreBuff = 4
            }

            #endregion Nested Types
        }

        /// <summary>
        /// One buff inside a BuffSelector. Its build generates a subtrait trait for the buff and
        /// wires the buff into that trait according to the parent selector's AddType. It then
        /// registers the trait as an entry in the group passed down from BuffSelector's build.
        /// </summary>
        public class BuffSelectorValue : ListValueComponentPlug
        {

            #region Methods

            /// <summary>
            /// Starts at the BuffSelectorValue compo, climbs two levels through its BuffSelector to
            /// the outer compo, and returns the element that the outer compo's ControllerBuff
            /// references.
            /// </summary>
            private static Element GetIncreasingCommodityOwner(IScriptParams args)
            {
                return RefPlug.GetReferencedElement(PropGetter.GetObject(args.Compo.GetParentCompo().GetParentCompo(), "ControllerBuff"));
            }

            /// <summary>
            /// parameter has to be the group Component from BuffSelector's build. A value of any
            /// other type makes this cast throw, and a null is stored as it is.
            /// </summary>
            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                return new BuffSelectorValueBuildScript {RefHandler = RefHandler, GroupCompo = (Component) parameter};
            }

            /// <summary>
            /// Falls back to the placeholder only when the handler's label is null.
            /// </summary>
            protected override string GenerateLabel(Component component)
            {
                return RefHandler.GenerateLabel(component) ?? "New Buff";
            }

            protected override void OnSetup(PropSchema schema)
            {
                // Target reference that NewRefType.GenerateElement fills with the subtrait trait
                // during the build. The group entry is then pointed at the same reference.
                schema.Add(new RefSchemaItemCreator("Trait", typeof(Trait))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Trait",
                    IsHidden = true,
                });
                // When TraitName is null or empty, the group entry takes the buff's Name instead.
                // The trait itself is always named from the buff's Name, or from a non-null
                // NameOverride.
                schema.Add("TraitName", new StringPlug("Subtrait Name")
                {
                    Notice = "If left empty, the buff name will be used."
                });
                // RefHandler supplies the buff reference and its options under the prop id "Buff",
                // which the build script reads.
                schema.Add(RefHandler.OnSetupSchema());
                schema.Add(new RefSchemaItemCreator("CoreBuff", typeof (Buff))
                {
                    Label = "Core Buff",
                    CheckVisibility = property =>
                    {
                        // The property's parent is this entry, so AddType is read one level
                        // further up, on the BuffSelector. Only the two types that generate a
                        // CoreBuff element show this field.
                        var addType = (uint) PropGetter.GetValueAsObject(property.GetParentCompo().GetParentCompo(), "AddType");
                        return addType == (uint) BuffSelector.AddTypes.AlwaysActiveBuff || addType == (uint) BuffSelector.AddTypes.TimedBuff;
                    },
                    IsHidden = true,
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                });
                // Copied onto the group entry's field of the same name. ValueBuildScript merges it
                // into the add condition, and into the remove condition in exclusive groups.
                schema.Add(new RefSchemaItemCreator("AdditionalAddTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Additional test condition set to select this buff",
                });
                // Defaults to true, so generated subtraits get the HiddenTrait marker in
                // SetupTrait unless it is cleared. The two override fields below are visible only
                // while it is set.
                schema.Add("IsHidden", new BooleanPlug("Is Hidden", true) {IsHidden = true});
                schema.Add("NameOverride", new StringPlug("Trait Name Override")
                {
                    IsHidden = true,
                    CheckVisibility = IsHiddenChecked
                });
                schema.Add("IconOverride", new ImagePlug()
                {
                    IsHidden = true,
                    CheckVisibility = IsHiddenChecked
                });
                // Defaults to no reference. SetupTrait appends it to the core buffs only when it
                // resolves to an element.
                schema.Add(new RefSchemaItemCreator("AdditionalCoreBuff", typeof (TestConditionSet))
                {
                    IsHidden = true,
                    DefaultType = RefTypes.None,
                });
            }

            /// <summary>
            /// Visibility callback shared by NameOverride and IconOverride.
            /// </summary>
            private bool IsHiddenChecked(Property arg)
            {
                return PropGetter.GetValueAsBool(arg.GetParentCompo(), "IsHidden");
            }

            #endregion Methods

            #region Properties

            /// <summary>
            /// A single handler per plug instance. It adds the buff schema items, produces labels,
            /// and is handed to each build script for its OnBuild step. GetIncreasingCommodityOwner
            /// is static, so it can be referenced in this property initializer, where instance
            /// members are not reachable.
            /// </summary>
            public BuffRefHandler RefHandler { get; } = new BuffRefHandler
            {
                IncludeOptions = BuffRefHandlerFlags.IncludeReason | BuffRefHandlerFlags.IncludeEmotion |
                                 BuffRefHandlerFlags.IncludeDuration |
                                 BuffRefHandlerFlags.IncludeEmotionCategory,
                PropId = "Buff",
                PropLabel = "Buff",
                DefaultDuration = 0,
                DurationNotice =
                    "The duration and emotion category settings only effect buffs that have a fixed duration, such as timed buffs.",
                IncreasingNotice = "This should only be used on always-active buffs.",
                GetIncreasingCommodityOwner = GetIncreasingCommodityOwner
            };

            #endregion Properties

            #region Nested Types

            /// <summary>
            /// Build script for one buff entry. GetBuildScript sets GroupCompo and RefHandler
            /// before Run executes.
            /// </summary>
            public class BuffSelectorValueBuildScript : BuildScript
            {

                #region Properties

                public Component GroupCompo { get; set; }
                public BuffRefHandler RefHandler { get; set; }

                #endregion Properties

                #region Methods

                /// <summary>
                /// Runs four steps: it may generate a CoreBuff element, then generates the subtrait
                /// trait and wires the buff into it, then adds an entry to GroupCompo, and finally
                /// lets RefHandler finish the buff. The trait step reads the CoreBuff reference,
                /// which the first step fills.
                /// </summary>
                protected override void Run()
                {
                    var buffProp = PropGetter.GetObject(Compo, "Buff");

                    // AddType lives on the parent BuffSelector. For example, a stored 2 takes the
                    // TimedBuff branch, which generates a CoreBuff element holding a
                    // ContinuousLoots.TimedBuffValue.
                    var addType = (uint) PropGetter.GetValueAsObject(Compo.GetParentCompo(), "AddType");
                    switch (addType)
                    {
                        case (uint) BuffSelector.AddTypes.AlwaysActiveBuff:
                            // Inside the callback, prop's parent is this entry and its grandparent
                            // is the selector. The ContinuousLoots value, keyed by prop, gets this
                            // entry's buff and a copy of the selector's AddTestConditionSets.
                            Compo.GenerateElement("CoreBuff", (element, prop) =>
                            {
                                var controllerBuff =
                                    CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<ContinuousLoots>());
                                var buffValue = CompoCreatorUtil.GetCompoForCollection(controllerBuff, "Values", prop,
                                    CompoPlugReg.Get<ContinuousLoots.BuffValue>());
                                PropGetter.SetGenValue(buffValue, PropGetter.GetObject(prop.GetParentCompo(), "Buff"));
                                PropGetter.CopyCollectionFrom(buffValue, "TestConditionSets",
                                    PropGetter.GetCollection(prop.GetParentCompo().GetParentCompo(), "AddTestConditionSets"));
                            });
                            break;
                        case (uint) BuffSelector.AddTypes.TimedBuff:
                            // Same as the branch above, except that the value is created with the
                            // timed plug.
                            Compo.GenerateElement("CoreBuff", (element, prop) =>
                            {
                                var controllerBuff =
                                    CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<ContinuousLoots>());
                                var buffValue = CompoCreatorUtil.GetCompoForCollection(controllerBuff, "Values", prop,
                                    CompoPlugReg.Get<ContinuousLoots.TimedBuffValue>());
                                PropGetter.SetGenValue(buffValue, PropGetter.GetObject(prop.GetParentCompo(), "Buff"));
                                PropGetter.CopyCollectionFrom(buffValue, "TestConditionSets",
                                    PropGetter.GetCollection(prop.GetParentCompo().GetParentCompo(), "AddTestConditionSets"));
                            });
                            break;
                    }

                    // The trait is generated into the hidden Trait reference. Name and description
                    // props come from the buff, and the remover buff comes from the outer compo
                    // two levels up.
                    NewRefType.GenerateElement(PropGetter.GetObject(Compo, "Trait"), (element, prop) =>
                    {
                        TraitSetupInfo setupInfo = new TraitSetupInfo
                        {
                            Element = element,
                            OwningProp = prop,
                            NameProp = PropGetter.GetObject(buffProp, "Name"),
                            DescriptionProp = PropGetter.GetObject(buffProp, "Description"),
                            RemoverBuff = PropGetter.GetObject(Compo.GetParentCompo().GetParentCompo(), "RemoverBuff"),
                            IsHidden = PropGetter.GetValueAsBool(Compo, "IsHidden"),
                            NameOverride = PropGetter.GetValueAsString(Compo, "NameOverride"),
                            IconOverride = $"{PropGetter.GetValueAsObject(Compo, "IconOverride")}",
                            AdditionalCoreBuff = PropGetter.GetObject(Compo, "AdditionalCoreBuff")
                        };

                        // SetupTrait fills the trait's CoreBuffs list with the remover buff under
                        // prop. The switch below adds to the same list under owner index 1, so the
                        // two entries do not collide.
                        SetupTrait(setupInfo);

                        // AlwaysActiveBuff and TimedBuff add the generated CoreBuff element to the
                        // trait's core buffs. CoreBuff adds the selected buff itself.
                        // BuffReplacement records a replacement pair. None adds nothing.
                        switch ((uint) PropGetter.GetValueAsObject(Compo.GetParentCompo(), "AddType"))
                        {
                            case (uint) BuffSelector.AddTypes.AlwaysActiveBuff:
                            case (uint) BuffSelector.AddTypes.TimedBuff:
                                PropGetter.SetGenValue(
                                    CompoCreatorUtil.GetCompoForCollection(CompoCreatorUtil.GetUnownedCompo(element, false,
                                        CompoPlugReg.Get<CoreBuffs>()), "Values", new CompoOwner(prop, 1)),
                                    PropGetter.GetObject(Compo, "CoreBuff"));
                                break;
                            // The replacement entry is owned by prop and maps the selector's
                            // BuffToReplace to this entry's buff.
                            case (uint) BuffSelector.AddTypes.BuffReplacement:
                                var replacementBuff =
                                    CompoCreatorUtil.GetCompoForCollection(
                                        CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<BuffReplacements>()),
                                        "Values", prop);
                                PropGetter.SetGenValue(replacementBuff, "Original",
                                    PropGetter.GetObject(Compo.GetParentCompo(), "BuffToReplace"));
                                PropGetter.SetGenValue(replacementBuff, "Replacement", PropGetter.GetObject(Compo, "Buff"));
                                break;
                            case (uint) BuffSelector.AddTypes.CoreBuff:
                                PropGetter.SetGenValue(
                                    CompoCreatorUtil.GetCompoForCollection(
                                        CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<CoreBuffs>()), "Values",
                                        new CompoOwner(prop, 1)), PropGetter.GetObject(Compo, "Buff"));
                                break;
                        }
                    });

                    // Keyed by this entry's Buff prop, so each buff maps to one entry in
                    // GroupCompo's Values.
                    var groupValue = CompoCreatorUtil.GetCompoForCollection(GroupCompo, "Values", PropGetter.GetObject(Compo, "Buff"));
                    var name = PropGetter.GetValueAsString(Compo, "TraitName");
                    // Example: TraitName "" with a buff named "Happy" gives the entry name
                    // "Happy", while TraitName "Joyful" gives "Joyful".
                    PropGetter.SetGenValue(groupValue, "Name",
                        !string.IsNullOrEmpty(name) ? name : PropGetter.GetValueAsObject(buffProp, "Name"));
                    PropGetter.SetGenValue(groupValue, "AdditionalAddTestConditionSet", PropGetter.GetAnyProp(Compo, "AdditionalAddTestConditionSet"));
                    // Points the group entry at the same Trait reference the subtrait was
                    // generated into.
                    PropGetter.SetGenValue(groupValue, PropGetter.GetObject(Compo, "Trait"));
                    RefHandler.OnBuild(this, (property, element) =>
                    {
                        // Only AlwaysActiveBuff (1) adds the HideTimeout compo to the element
                        // passed to the callback. Other add types leave that element untouched.
                        if ((uint) PropGetter.GetValueAsObject(Compo.GetParentCompo(), "AddType") == (uint) BuffSelector.AddTypes.AlwaysActiveBuff)
                        {
                            CompoCreatorUtil.GetUnownedCompo(element, true,
                                CompoPlugReg.Get<HideTimeout>());
                        }
                    });
                }

                #endregion Methods
            }

            #endregion Nested Types
        }

        /// <summary>
        /// One subtrait group. SubtraitsGroupBuilder builds the group itself, while each entry in
        /// its Values list is built by ValueBuildScript, which reads this group's OnlyOneAllowed,
        /// UseSelectorScript and pie menu categories.
        /// </summary>
        protected class Group : ListValueComponentPlug
        {
            #region Methods

            protected override string GenerateLabel(Component component)
            {
                // A null GroupName labels the entry "Base Group". SetupCategory treats an empty or
                // null GroupName as a signal to use the outer compo's pie menu categories.
                return PropGetter.GetValueAsString(component, "GroupName") ?? "Base Group";
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add("GroupName", new TextPlug("Group Name")
                {
                    HelpInfo = HelpInfo.CreateSimple("If not empty, subtraits in the group will have their own pie menu category.")
                });
                // When true, adding any value first removes every value's trait in the group, and
                // no RemoveLoot is generated. Remove conditions also merge the additional add
                // condition. OffName is shown only while this is set.
                schema.Add("OnlyOneAllowed", new BooleanPlug("Only allow one subtrait from this group", false));
                schema.Add("OffName", new TextPlug("Name for \"None\" interaction")
                {
                    DefaultValue = "None",
                    CheckVisibility = prop => PropGetter.GetValueAsBool(prop.GetParentCompo(), "OnlyOneAllowed")
                });
                // Each entry is a Value, built by ValueBuildScript, whose build reads back up to
                // this group.
                schema.Add("Values", ListPlug.Create(typeof (Value)));
                schema.Add(new RefSchemaItemCreator("PieMenuCategory", typeof (PieMenuCategory))
                {
                    Label = "Pie Menu Category",
                    IsHidden = true,
                });
                schema.Add(new RefSchemaItemCreator("CheatPieMenuCategory", typeof (PieMenuCategory))
                {
                    Label = "Cheat Pie Menu Category",
                    IsHidden = true,
                });
                schema.Add(new RefSchemaItemCreator("AdditionalNoneTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Additional test condition set to select None",
                });
                schema.Add(new RefSchemaItemCreator("TurnOffLoot", typeof (StandardContent.Actions.Loot.Loot))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Turn Off Loot",
                });
                schema.Add(new RefSchemaItemCreator("TurnOffInteraction", typeof (ImmediateInteraction))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Turn Off Interaction",
                });
                schema.Add(new RefSchemaItemCreator("TurnOffInteractionWhileAlreadyOff", typeof (ImmediateInteraction))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Turn Off Interaction While Already Off",
                });
                schema.Add(new RefSchemaItemCreator("CheatTurnOffInteraction", typeof (ImmediateInteraction))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Cheat Turn Off Interaction",
                });
                schema.Add(new RefSchemaItemCreator("CheatTurnOffInteractionWhileAlreadyOff", typeof (ImmediateInteraction))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Cheat Turn Off Interaction While Already Off",
                });
                schema.Add(new RefSchemaItemCreator("TurnOffTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Turn Off - Test Condition Set",
                    IsHidden = true
                });
                schema.Add(new RefSchemaItemCreator("TurnOffWhileAlreadyOffTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Turn Off While Already Off - Test Condition Set",
                    IsHidden = true
                });
                // When true, every Value build skips all add and remove elements and interactions
                // and generates only HasTestConditionSet. Value also hides those settings through
                // NotUsingSelector.
                schema.Add("UseSelectorScript", new BooleanPlug("Use Selector Script (Experimental)", false) {IsHidden = true});
                schema.Add("OnName", new TextPlug("Name for Selector Script Interaction")
                {
                    DefaultValue = "None",
                    CheckVisibility = prop => PropGetter.GetValueAsBool(prop.GetParentCompo(), "UseSelectorScript")
                });
                schema.Add(new RefSchemaItemCreator("TurnOnInteraction", typeof (TraitPickerInteraction))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Turn On Interaction",
                });
            }

            /// <summary>
            /// The group compo is handed to SubtraitsGroupBuilder. parameter is not used here.
            /// </summary>
            protected override void OnBuild(Component compo, object parameter)
            {
                new SubtraitsGroupBuilder
                {
                    Compo = compo
                }.OnBuild();
            }

            #endregion Methods
        }

        /// <summary>
        /// One subtrait in a group: a reference to an existing trait, plus switches for which add
        /// and remove interactions to generate. Its references marked IsHidden are the elements
        /// that ValueBuildScript generates.
        /// </summary>
        protected class Value : ListValueComponentPlug
        {
            #region Methods

            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                return new ValueBuildScript();
            }

            protected override string GenerateLabel(Component component)
            {
                // The label is taken from Name as it is, including null.
                return PropGetter.GetValueAsString(component, "Name");
            }

            protected override void OnSetup(PropSchema schema)
            {
                schema.Add("Name", new TextPlug("Name"));
                schema.Add("Description", new TextPlug("Description (Tooltip)")
                {
                    IsMultiLine = true
                });
                // The generated trait is written here. The add and remove actions and the trait
                // tests clone this reference.
                schema.Add(new RefSchemaItemCreator("Value", typeof (Trait))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Trait",
                });
                // Swaps which of the two fixed pie menu icons the add interactions and the remove
                // interactions use.
                schema.Add("InvertIcons", new BooleanPlug("Invert On/Off Icons", false));
                // The four Can flags decide only which interactions are generated. The add and
                // remove condition sets and AddLoot are generated regardless of them.
                schema.Add("CanAdd", new BooleanPlug("Can be added through Actions menu", true)
                {
                    CheckVisibility = NotUsingSelector
                });
                schema.Add("CanAddCheat", new BooleanPlug("Can be added through TestingCheats shift+click menu", false)
                {
                    CheckVisibility = NotUsingSelector
                });
                schema.Add("CanRemove", new BooleanPlug("Can be removed through Actions menu", true)
                {
                    CheckVisibility = NotUsingSelector
                });
                schema.Add("CanRemoveCheat",
                    new BooleanPlug("Can be removed through TestingCheats shift+click menu", false)
                    {
                        CheckVisibility = NotUsingSelector
                    });
                // ValueBuildScript merges this set into the add condition, and into the remove
                // condition when the group is exclusive.
                schema.Add(new RefSchemaItemCreator("AdditionalAddTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Additional test condition set for non-cheat adding",
                    CheckVisibility = NotUsingSelector
                });
                schema.Add(new RefSchemaItemCreator("AddTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Add Test Condition Set",
                    IsHidden = true,
                    CheckVisibility = NotUsingSelector
                });
                schema.Add(new RefSchemaItemCreator("CheatAddTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Cheat Add Test Condition Set",
                    IsHidden = true,
                    CheckVisibility = NotUsingSelector
                });
                schema.Add(new RefSchemaItemCreator("AddLoot", typeof (StandardContent.Actions.Loot.Loot))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Add Loot",
                    CheckVisibility = NotUsingSelector
                });
                schema.Add(new RefSchemaItemCreator("AddInteraction", typeof (ImmediateInteraction))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Add Interaction",
                    CheckVisibility = NotUsingSelector
                });
                schema.Add(new RefSchemaItemCreator("CheatAddInteraction", typeof (ImmediateInteraction))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Cheat Add Interaction",
                    CheckVisibility = NotUsingSelector
                });
                schema.Add(new RefSchemaItemCreator("RemoveTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Remove Test Condition Set",
                    IsHidden = true,
                    CheckVisibility = NotUsingSelector
                });
                schema.Add(new RefSchemaItemCreator("CheatRemoveTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Cheat Remove Test Condition Set",
                    IsHidden = true,
                    CheckVisibility = NotUsingSelector
                });
                schema.Add(new RefSchemaItemCreator("RemoveLoot", typeof (StandardContent.Actions.Loot.Loot))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Remove Loot",
                    CheckVisibility = NotUsingSelector
                });
                schema.Add(new RefSchemaItemCreator("RemoveInteraction", typeof (ImmediateInteraction))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Remove Interaction",
                    CheckVisibility = NotUsingSelector
                });
                schema.Add(new RefSchemaItemCreator("CheatRemoveInteraction", typeof (ImmediateInteraction))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    IsHidden = true,
                    Label = "Cheat Remove Interaction",
                    CheckVisibility = NotUsingSelector
                });
                // Generated even when the selector script is used. It is built by the same method
                // as the remove condition, so it requires the owning trait and this subtrait, plus
                // the merged extra condition in exclusive groups.
                schema.Add(new RefSchemaItemCreator("HasTestConditionSet", typeof (TestConditionSet))
                {
                    Mode = RefSchemaItemCreator.TypeMode.ExistingElementsOnly,
                    Label = "Has Subtrait (for Manual Reference)",
                    IsHidden = true,
                });
                schema.Add("IsHidden", new BooleanPlug("Is Hidden", true) {IsHidden = true});
            }

            /// <summary>
            /// The property's parent is this Value, and that Value's parent is the Group that holds
            /// UseSelectorScript.
            /// </summary>
            private bool NotUsingSelector(Property arg)
            {
                return !PropGetter.GetValueAsBool(arg.GetParentCompo().GetParentCompo(), "UseSelectorScript");
            }

            #endregion Methods

            #region Nested Types

            protected class ValueBuildScript : BuildScript
            {
                #region Methods

                /// <summary>
                /// First generates and fills the trait. Unless the group uses the selector script,
                /// it then generates the add conditions, the add loot, the optional add
                /// interactions, the remove loot for non-exclusive groups, the remove conditions
                /// and the optional remove interactions. The has-subtrait condition comes last.
                /// Condition and loot elements are generated ahead of the interactions that clone
                /// them by name.
                /// </summary>
                protected override void Run()
                {
                    // Read once. It decides whether RemoveLoot is generated and which loot the
                    // remove interactions run.
                    var onlyAllowOne = PropGetter.GetValueAsBool(Compo.GetParentCompo(), "OnlyOneAllowed");
                    // Unlike the buff path, this path passes no NameOverride, IconOverride or
                    // AdditionalCoreBuff. SetupTrait therefore names the trait from this entry's
                    // Name and leaves the icon and the extra core buff alone.
                    Compo.GenerateElement("Value", (element, prop) =>
                    {
                        TraitSetupInfo setupInfo = new TraitSetupInfo
                        {
                            Element = element,
                            OwningProp = prop,
                            NameProp = PropGetter.GetObject(Compo, "Name"),
                            DescriptionProp = PropGetter.GetObject(Compo, "Description"),
                            RemoverBuff = PropGetter.GetObject(Compo.GetParentCompo().GetParentCompo(), "RemoverBuff"),
                            IsHidden = PropGetter.GetValueAsBool(Compo, "IsHidden"),
                        };

                        SetupTrait(setupInfo);
                    });

                    // Two fixed pie menu icons. Add interactions use turnOnIcon and remove
                    // interactions use turnOffIcon, unless InvertIcons swaps them.
                    var turnOnIcon = new ImagePropValue
                    {
                        DisplayPath = Path.Combine("Icons", "BG Interactions", "icon_pieMenu_OffState 525d8f4b2021683d.png"),
                        InstanceKeyString = "2f7d0004:00000000:525d8f4b2021683d <<< icon_pieMenu_OffState",
                    };

                    var turnOffIcon = new ImagePropValue
                    {
                        DisplayPath = Path.Combine("Icons", "BG Interactions", "icon_pieMenu_OnState e8abb0cbe84020bf.png"),
                        InstanceKeyString = "2f7d0004:00000000:e8abb0cbe84020bf <<< icon_pieMenu_OnState",
                    };

                    var invertIcons = PropGetter.GetValueAsBool(Compo, "InvertIcons");
                    if (!PropGetter.GetValueAsBool(Compo.GetParentCompo(), "UseSelectorScript"))
                    {
                        //Enabling/Disabling (Adding/removing)
                        Compo.GenerateElement("AddTestConditionSet", SetupAddTestConditionSet);
                        // The cheat add condition is built by the same method as the normal one,
                        // so the two have the same content.
                        Compo.GenerateElement("CheatAddTestConditionSet", SetupAddTestConditionSet);
                        // Generated even when both add interactions are disabled.
                        Compo.GenerateElement("AddLoot", SetupAddLoot);

                        if (PropGetter.GetValueAsBool(Compo, "CanAdd"))
                        {
                            Compo.GenerateElement("AddInteraction", (elem, prop) =>
                            {
                                new InteractionSetupBuilder
                                {
                                    // With InvertIcons false, the add interaction shows
                                    // turnOnIcon. When it is true, turnOffIcon is used instead.
                                    Icon = !invertIcons ? turnOnIcon : turnOffIcon,
                                    TestConditionPropName = "AddTestConditionSet",
                                    LootPropName = "AddLoot",
                                    PieMenuPropName = "PieMenuCategory",
                                }.Setup(Compo, prop, elem);
                            });
                        }

                        if (PropGetter.GetValueAsBool(Compo, "CanAddCheat"))
                        {
                            Compo.GenerateElement("CheatAddInteraction", (elem, prop) =>
                            {
                                new InteractionSetupBuilder
                                {
                                    // The cheat add interaction is built from the same condition
                                    // and loot props as the normal one, but is filed under the
                                    // cheat pie menu category and gets a CheatInteraction compo.
                                    Icon = !invertIcons ? turnOnIcon : turnOffIcon,
                                    TestConditionPropName = "AddTestConditionSet",
                                    LootPropName = "AddLoot",
                                    PieMenuPropName = "CheatPieMenuCategory",
                                    IsCheat = true
                                }.Setup(Compo, prop, elem);
                            });
                        }

                        // Exclusive groups get no RemoveLoot element. The remove interactions
                        // below point at AddLoot there.
                        if (!onlyAllowOne)
                        {
                            Compo.GenerateElement("RemoveLoot", SetupRemoveLoot);
                        }

                        // Both remove conditions are built by the same method, as are the
                        // has-subtrait condition at the end.
                        Compo.GenerateElement("RemoveTestConditionSet", SetupRemoveTestConditionSet);
                        Compo.GenerateElement("CheatRemoveTestConditionSet", SetupRemoveTestConditionSet);

                        if (PropGetter.GetValueAsBool(Compo, "CanRemove"))
                        {
                            Compo.GenerateElement("RemoveInteraction", (elem, prop) =>
                            {
                                new InteractionSetupBuilder
                                {
                                    // Remove interactions use the opposite icon pairing from the
                                    // add interactions.
                                    Icon = !invertIcons ? turnOffIcon : turnOnIcon,
                                    TestConditionPropName = "RemoveTestConditionSet",
                                    LootPropName = !onlyAllowOne ? "RemoveLoot" : "AddLoot",
                                    PieMenuPropName = "PieMenuCategory",
                                }.Setup(Compo, prop, elem);
                            });
                        }

                        if (PropGetter.GetValueAsBool(Compo, "CanRemoveCheat"))
                        {
                            Compo.GenerateElement("CheatRemoveInteraction", (elem, prop) =>
                            {
                                new InteractionSetupBuilder
                                {
                                    // Unlike the cheat add interaction, this one clones its test
                                    // from CheatRemoveTestConditionSet.
                                    Icon = !invertIcons ? turnOffIcon : turnOnIcon,
                                    TestConditionPropName = "CheatRemoveTestConditionSet",
                                    LootPropName = !onlyAllowOne ? "RemoveLoot" : "AddLoot",
                                    PieMenuPropName = "CheatPieMenuCategory",
                                    IsCheat = true
                                }.Setup(Compo, prop, elem);
                            });
                        }
                    }

                    //Has subtrait test
                    Compo.GenerateElement("HasTestConditionSet", SetupRemoveTestConditionSet);
                }

                /// <summary>
                /// In exclusive groups every Value's trait gets a RemoveTraitAction, including this
                /// one, before this trait is added. With three values the removes take owner
                /// indexes 1, 2 and 3, and the add takes property itself.
                /// </summary>
                private void SetupAddLoot(ObjectProp property, Element element)
                {
                    var groupCompo = Compo.GetParentCompo();
                    if (PropGetter.GetValueAsBool(groupCompo, "OnlyOneAllowed"))
                    {
                        int valueIndex = 1;
                        foreach (
                            var valueCompo in
                                CompoFinderUtil.GetAllCompos(
                                    PropGetter.GetCollection(groupCompo, "Values"),
                                    true))
                        {
                            // Counting starts at 1, so no remove action uses the plain property
                            // owner that the add action takes below.
                            var removeAction = CompoCreatorUtil.GetOwnedCompo(element, new CompoOwner(property, valueIndex),
                                plug: CompoPlugReg.Get<RemoveTraitAction>());
                            PropertyMethods.CloneProp(PropGetter.GetObject(valueCompo, "Value"), removeAction, "Value");
                            valueIndex++;
                        }
                    }

                    // In non-exclusive groups this add action is the only compo the loot receives.
                    var addAction = CompoCreatorUtil.GetOwnedCompo(element, property,
                        plug: CompoPlugReg.Get<AddTraitAction>());
                    PropertyMethods.CloneProp(PropGetter.GetObject(Compo, "Value"), addAction, "Value");
                }
                
                /// <summary>
                /// Builds the add condition from three parts. A TraitTest owned by property
                /// whitelists the element that owns this Value. A second TraitTest at owner index 1
                /// blacklists this subtrait's trait. A MergedTestConditions entry carries
                /// AdditionalAddTestConditionSet. All three parts are added whether or not the
                /// group is exclusive.
                /// </summary>
                private void SetupAddTestConditionSet(ObjectProp property, Element element)
                {
                    //Main condition (must have the owning trait for this value to work)
                    var whitelist =
                        PropGetter.GetCollection(
                            CompoCreatorUtil.GetOwnedCompo(element, property, CompoPlugReg.Get<TraitTest>()),
                            "Whitelist");
                    ExistingRefType.SetGenElement(
                        PropGetter.GetObject(CompoCreatorUtil.GetOwnedCompo(whitelist, property), "Value"),
                        Compo.GetParentElement());

                    //Blacklist setup for one allowed mode
                    var blacklistCompo = CompoCreatorUtil.GetOwnedCompo(
                        PropGetter.GetCollection(
                            CompoCreatorUtil.GetOwnedCompo(element, new CompoOwner(property, 1), plug: CompoPlugReg.Get<TraitTest>()),
                            "Blacklist"),
                        property);
                    // Copies this Value's trait reference into the blacklist entry, so the
                    // blacklist names this subtrait.
                    PropertyMethods.CloneProp(PropGetter.GetObject(Compo, "Value"), blacklistCompo, "Value");

                    //Additional setup

                    var otherCompos =
                        CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<MergedTestConditions>());

                    var mergeList = PropGetter.GetCollection(otherCompos, "Values");
                    // Keyed by property, so each generated condition element holds one merged
                    // entry for the extra set.
                    var thirdCondition = CompoCreatorUtil.GetOwnedCompo(mergeList, property);
                    PropertyMethods.CloneProp(PropGetter.GetObject(Compo, "AdditionalAddTestConditionSet"), thirdCondition, "Value");
                }

                private void SetupRemoveLoot(ObjectProp property, Element element)
                {
                    var compo = CompoCreatorUtil.GetOwnedCompo(element, property, plug: CompoPlugReg.Get<RemoveTraitAction>());
                    PropertyMethods.CloneProp(PropGetter.GetObject(Compo, "Value"), compo, "Value");
                }

                /// <summary>
                /// Mirrors the add condition, except that the second TraitTest whitelists this
                /// subtrait instead of blacklisting it, and the extra set is merged only in
                /// exclusive groups. It serves the remove, cheat remove and has-subtrait
                /// conditions.
                /// </summary>
                private void SetupRemoveTestConditionSet(ObjectProp property, Element element)
                {
                    //Main condition (must have the owning trait for this value to work)
                    var mainWhitelist =
                        PropGetter.GetCollection(
                            CompoCreatorUtil.GetOwnedCompo(element, property, CompoPlugReg.Get<TraitTest>()),
                            "Whitelist");
                    ExistingRefType.SetGenElement(
                        PropGetter.GetObject(CompoCreatorUtil.GetOwnedCompo(mainWhitelist, property), "Value"),
                        Compo.GetParentElement());

                    //Whitelist/inversions
                    var whitelist =
                        PropGetter.GetCollection(
                            CompoCreatorUtil.GetOwnedCompo(element, new CompoOwner(property, 1), plug: CompoPlugReg.Get<TraitTest>()),
                            "Whitelist");
                    // The second test, at owner index 1, requires this Value's trait.
                    PropertyMethods.CloneProp(PropGetter.GetObject(Compo, "Value"),
                        CompoCreatorUtil.GetOwnedCompo(whitelist, property), "Value");

                    //Additional setup
                    if (PropGetter.GetValueAsBool(Compo.GetParentCompo(), "OnlyOneAllowed"))
                    {
                        // The extra add condition is merged only in exclusive groups, the same
                        // case in which the remove interactions run AddLoot.
                        var otherCompos =
                            CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<MergedTestConditions>());

                        var mergeList = PropGetter.GetCollection(otherCompos, "Values");
                        var thirdCondition = CompoCreatorUtil.GetOwnedCompo(mergeList, property);
                        PropertyMethods.CloneProp(PropGetter.GetObject(Compo, "AdditionalAddTestConditionSet"), thirdCondition, "Value");
                    }
                }

                #endregion Methods

                #region Nested Types

                /// <summary>
                /// Helper configured through setter-only properties and used once through Setup.
                /// The three string properties are prop names: TestConditionPropName and
                /// LootPropName are read from the Value compo, and PieMenuPropName from the group
                /// or outer compo.
                /// </summary>
                private struct InteractionSetupBuilder
                {
                    #region Properties

                    public ImagePropValue Icon { private get; set; }
                    public bool IsCheat { private get; set; }
                    public string LootPropName { private get; set; }
                    public string PieMenuPropName { private get; set; }
                    public string TestConditionPropName { private get; set; }

                    #endregion Properties

                    #region Methods

                    /// <summary>
                    /// Registers prop in the TraitSuperInteractions list of the element that owns
                    /// the Value, then fills the interaction element. Name and target name come
                    /// from the Value's Name, the tooltip from its Description, the test and loot
                    /// from the named props, and the category from SetupCategory. Cheat
                    /// interactions also get a CheatInteraction compo.
                    /// </summary>
                    public void Setup(Component compo, ObjectProp prop, Element element)
                    {
                        //Main interaction
                        var collection =
                            CompoCreatorUtil.GetUnownedCompo(compo.GetParentElement(), false, CompoPlugReg.Get<TraitSuperInteractions>());
                        CompoCreatorUtil.AddToCollection(collection, "Values", prop, prop);
                        var mainInteractionName = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionName>());
                        PropGetter.SetGenValue(mainInteractionName, "Name", PropGetter.GetValueAsObject(compo, "Name"));
                        PropGetter.SetGenValue(mainInteractionName, "TargetName", PropGetter.GetValueAsObject(compo, "Name"));
                        PropGetter.SetGenValue(CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionTooltip>()),
                            "Value", PropGetter.GetValueAsObject(compo, "Description"));
                        PropGetter.SetGenValue(CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionPieMenuIcon>()),
                            "Value", Icon);
                        var mainInteractionTest = CompoCreatorUtil.GetUnownedCompo(element, false,
                            CompoPlugReg.Get<InteractionGlobalTest>());
                        PropertyMethods.CloneProp(PropGetter.GetObject(compo, TestConditionPropName), mainInteractionTest, "Value");
                        var outcome = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<SingleOutcomeInteraction>());
                        // The outcome's loot entry is keyed by prop and receives a copy of the
                        // Value's condition-free loot reference named by LootPropName.
                        PropertyMethods.CloneProp(PropGetter.GetObject(compo, LootPropName), CompoCreatorUtil.GetCompoForCollection(outcome, "Loot", prop), "Value");
                        SetupCategory(compo, prop, element);
                        // Requested for every interaction, cheat or not.
                        var activeSim = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<ActiveSimOnlyInteraction>());
                        if (IsCheat)
                        {
                            var cheat = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<CheatInteraction>());
                        }
                    }

                    /// <summary>
                    /// compo is the Value, and componentOwnedParent is its Group. Example: in a
                    /// group named "Moods", the category comes from that group's PieMenuCategory or
                    /// CheatPieMenuCategory. With an empty GroupName, it comes from the outer
                    /// compo's prop of the same name.
                    /// </summary>
                    private void SetupCategory(Component compo, ObjectProp prop, Element element)
                    {
                        var componentOwnedParent = compo.GetParentCompo();
                        var groupCompo = !string.IsNullOrEmpty(PropGetter.GetValueAsString(componentOwnedParent, "GroupName")) ? componentOwnedParent : componentOwnedParent.GetParentCompo();

                        PropGetter.GetObject(CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<InteractionPieMenuCategory>()), "Value").CloneFrom(PropGetter.GetObject(groupCompo ,PieMenuPropName));
                    }

                    #endregion Methods
                }

                #endregion Nested Types
            }

            #endregion Nested Types
        }

        #endregion Nested Types
    }
}
