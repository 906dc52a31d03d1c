/*
 * Connects a reference property that points at a buff to the editor, the generated buff element
 * and the exported tuning. The flags in IncludeOptions decide which child fields OnSchema adds
 * under the reference, and the same flags decide which buff components OnElementCreateBeforeBuild
 * fills from those fields. When GetIncreasingCommodityOwner is set, a further group of fields lets
 * the chosen buff act as a controller. SetupIncreasingBuff then builds a base buff, a commodity
 * whose state generator hands out that base buff, a continuous modifier that raises the commodity,
 * and an entry on an owner element that refers back to the commodity. Fields are defined in
 * OnSchema and read back by string name elsewhere, so renaming one means changing every place that
 * reads it.
 */
using Constructor.Components;
using Constructor.Components.SpecialComponents;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Buffs;
using StandardContent.Buffs.Commodities;
using StandardContent.Buffs.ExportModifiers;
using StandardContent.Buffs.General;
using StandardContent.Buffs.Modifiers;
using StandardContent.Commodities;
using StandardContent.Commodities.General;
using StandardContent.Commodities.SpecialCases;
using StandardContent.Commodities.States.Generators;
using System;

namespace StandardContent.Shared.Utilities
{
    /// <summary>
    /// Handler for one buff reference. The settings below must agree with how the reference is
    /// used, because OnSchema and the build and export methods all branch on the same
    /// IncludeOptions flags.
    /// </summary>
    public class BuffRefHandler : RefPropHandler
    {
        /// <summary>
        /// Starting value of the Duration field. That field steps by 60, so the default of 240 is
        /// four steps from zero.
        /// </summary>
        public int DefaultDuration { get; set; } = 240;
        /// <summary>
        /// Non-null turns on the controller fields in OnSchema and the SetupIncreasingBuff pass
        /// during element creation. It is invoked once per build with the script arguments, and its
        /// result receives the BuffCommodities entry.
        /// </summary>
        public Func<IScriptParams, Element> GetIncreasingCommodityOwner { get; set; }
        /// <summary>
        /// Combination of BuffRefHandlerFlags tested with HasFlag throughout. A field or component
        /// is only produced when its flag is set.
        /// </summary>
        public BuffRefHandlerFlags IncludeOptions { get; set; }

        /// <summary>
        /// Prefers the Name typed for the referenced buff and falls back to RefPlug's generic label
        /// when that lookup returns null.
        /// </summary>
        public string GenerateLabel(Component component)
        {
            var refProp = PropGetter.GetObject(component, this.PropId);

            return PropGetter.GetValueAsString(refProp, "Name", false) ??
                RefPlug.GenerateLabel(refProp);
        }

        /// <summary>
        /// Fills the buff element created for the reference before it is built, in a fixed order:
        /// info, emotion, duration, then the increasing-commodity setup. SetupEmotion reads
        /// IsCommodityController, so the emotion weight already reflects controller mode when the
        /// later steps run.
        /// </summary>
        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element)
        {
            var refProp = this.GetRefProp(args.Compo);

            if(this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeInfo))
            {
                BuffInfo.GenerateSimple(
                    element,
                    PropGetter.GetValueAsString(refProp, "Name"),
                    PropGetter.GetValueAsString(refProp, "Description"),
                    PropGetter.GetValue(refProp, "Icon"));
            }

            if(this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeEmotion))
            {
                // For a controller buff this writes a weight of 0 here. The real weight goes to
                // the base buff built in SetupIncreasingBuff.
                this.SetupEmotion(args, element, prop);
            }

            if(this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeDuration))
            {
                BuffDuration.GenerateSimple(
                    element,
                    PropGetter.GetValueAsInt32(refProp, "Duration"),
                    PropGetter.GetValueAsBool(refProp, "AddEmotionCategory"));
            }

            // Only the delegate is checked here. SetupIncreasingBuff itself returns early unless
            // the IsCommodityController box is checked.
            if (this.GetIncreasingCommodityOwner != null)
                this.SetupIncreasingBuff(args, element, prop);
        }

        /// <summary>
        /// Export for the script context: writes into the tuple named "buff" of the given part
        /// rather than creating a new one. buff_reason is written as the "enabled" variant and only
        /// when the Reason field exists.
        /// </summary>
        protected override void OnExport(IScriptParams script, TuningPart tuningPart, string exportString)
        {
            var refProp = this.GetRefProp(script.Compo);
            var parent = tuningPart.Get<TunableTuple>("buff");

            parent.Set("buff_type", refProp);

            if (this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeReason))
                parent.SetVariant("buff_reason", PropGetter.GetObject(refProp, "Reason"), "enabled");
        }

        /// <summary>
        /// Export for a plain component: tuningPart is cast to TunableList, so any other part type
        /// throws InvalidCastException. Each call appends a new tuple, so exporting several
        /// components yields one list entry per component.
        /// </summary>
        protected override void OnExport(Component compo, TuningPart tuningPart, string exportString)
        {
            var refProp = this.GetRefProp(compo);
            var parent = ((TunableList)tuningPart).Add<TunableTuple>();

            parent.Set("buff_type", refProp);

            if (this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeReason))
                parent.SetVariant("buff_reason", PropGetter.GetObject(refProp, "Reason"), "enabled");
        }

        /// <summary>
        /// Builds the child fields shown under the reference. Reason uses MustNotBeNone, so it
        /// appears for any chosen buff. Fields that describe a buff generated here use MustBeNew,
        /// and the controller fields use IsCommodityController.
        /// </summary>
        protected override PropSchemaItemCollection OnSchema()
        {
            var collection = new PropSchemaItemCollection();

            if(this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeReason))
            {
                collection.AddChild(
                    "Reason",
                    new TextPlug("Reason")
                    {
                        CheckVisibility = CommonRefVisActions.MustNotBeNone,
                        DefaultValue = this.DefaultReason,
                        HelpInfo = HelpInfo.CreateSimple("The text that will be displayed under the buff name, for example \"(From Custom Trait)\"")
                    }
                );
            }

            if(this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeInfo))
            {
                collection.AddChild(
                    "Name",
                    new TextPlug("Name")
                    {
                        CheckVisibility = CommonRefVisActions.MustBeNew,
                        DefaultValue = this.DefaultName
                    });

                collection.AddChild(
                    "Description",
                    new TextPlug("Description")
                    {
                        CheckVisibility = CommonRefVisActions.MustBeNew,
                        DefaultValue = this.DefaultDescription,
                        IsMultiLine = true
                    });

                collection.AddChild(
                    "Icon",
                    new ImagePlug()
                    {
                        CheckVisibility = CommonRefVisActions.MustBeNew,
                        DefaultValue = this.DefaultIcon
                    });
            }

            if (this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeEmotion))
            {
                // Emotion is itself a nested reference, offered from the Mood presets. When
                // DefaultEmotion is null, the fixed input string here is used.
                collection.Add(
                    new RefSchemaItemCreator("Emotion")
                    {
                        CheckVisibility = CommonRefVisActions.MustBeNew,
                        DefaultInput = this.DefaultEmotion ?? "14640 <<< Happy",
                        DefaultType = RefTypes.Input,
                        Label = "Emotion",
                        PresetDirs = { "Mood" }
                    }.Create()
                );

                // Weight given to the BuffEmotion component by SetupEmotion. For a controller it
                // lands on the base buff instead.
                collection.AddChild(
                    "EmotionWeight",
                    new IntegarPlug()
                    {
                        CheckVisibility = CommonRefVisActions.MustBeNew,
                        DefaultValue = this.DefaultEmotionWeight,
                        Label = "Emotion Weight",
                        Minimum = 0,
                    }
                );
            }

            if (this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeDuration))
            {
                collection.AddChild(
                    "Duration",
                    new IntegarPlug()
                    {
                        CheckVisibility = CommonRefVisActions.MustBeNew,
                        DefaultValue = this.DefaultDuration,
                        Increment = 60,
                        Label = "Duration",
                        Minimum = 0,
                        Notice = this.DurationNotice
                    });

                // Nested inside the duration block, so this checkbox exists only when both
                // IncludeDuration and IncludeEmotionCategory are set.
                if (this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeEmotionCategory))
                {
                    collection.AddChild(
                        "AddEmotionCategory",
                        new BooleanPlug()
                        {
                            DefaultValue = true,
                            CheckVisibility = CommonRefVisActions.MustBeNew,
                            HelpInfo = HelpInfo.CreateSimple("If checked, interactions that effect emotions, like \"Cry Under Sheets\" will effect this buff. If unchecked, those interactions will have no effect. This will have no effect if the buff doesn't have an emotion assigned."),
                            Label = "Add Emotion Category"
                        }
                    );
                }
            }

            // Controller group. Apart from the checkbox itself, every field here is shown only
            // while IsCommodityController is checked.
            if(this.GetIncreasingCommodityOwner != null)
            {
                collection.AddChild(
                    "IsCommodityController",
                    new BooleanPlug()
                    {
                        CheckVisibility = CommonRefVisActions.MustBeNew,
                        DefaultValue = this.IsCommodityControllerByDefault,
                        HelpInfo = HelpInfo.CreateSimple("The buff will act as a controller for one or more other buffs. This creates an effect where the duration of a buff increases while they meet a set of test conditions, then decays when they no longer meet them. There are options to include multiple buffs that subsequently increase the weight of the emotion. If this is checked, the specified weight will not be applied to the controller buff."),
                        Label = "Is Increasing Commodity Controller",
                        Notice = this.IncreasingNotice
                    }
                );

                // Reference to the buff that the controlled commodity hands out.
                // SetupIncreasingBuff generates its element and copies this buff's info, emotion
                // and duration onto it.
                collection.Add(
                    new RefSchemaItemCreator("BaseBuff", typeof(Buff))
                    {
                        CheckVisibility = BuffRefHandler.IsCommodityController,
                        Label = "Base Buff",
                        Mode = RefSchemaItemCreator.TypeMode.Automatic
                    }.Create()
                );

                collection.AddChild(
                    "NumberOfLevels",
                    new IntegarPlug()
                    {
                        CheckVisibility = BuffRefHandler.IsCommodityController,
                        DefaultValue = 1,
                        Label = "Number of Levels",
                        Minimum = 1
                    }
                );

                // Hidden from the user. SetupIncreasingBuff generates its element and points both
                // the modifier and the owner's entry at it.
                collection.Add(
                    new RefSchemaItemCreator(
                        "ControlledCommodity",
                        typeof(Commodity))
                    {
                        CheckVisibility = BuffRefHandler.IsCommodityController,
                        Label = "Controlled Commodity",
                        IsHidden = true
                    }.Create()
                );

                // Passed as the Modifier of the ContinuousModifiers entry on the controller, so
                // with the default 1 the commodity rises by 1 per sim minute while the controller
                // is active.
                collection.AddChild(
                    "IncreaseRate",
                    new DoublePlug()
                    {
                        CheckVisibility = BuffRefHandler.IsCommodityController,
                        DefaultValue = 1,
                        Increment = 0.2,
                        Label = "Increase Per Sim Minute",
                        Minimum = 0
                    }
                );

                collection.AddChild(
                    "StartStateValue",
                    new IntegarPlug()
                    {
                        CheckVisibility = BuffRefHandler.IsCommodityController,
                        DefaultValue = 1,
                        HelpInfo = HelpInfo.CreateSimple("The amount of time (multiplied by Increase Per Sim Minute) before the first buff. This must be at least 1, because setting it to 0 will cause the first buff to always be active even when the Sim doesn't meet the test conditions."),
                        Label = "Start State Value",
                        Minimum = 1
                    }
                );

                // Copied to the state generator's IncreaseBy. With the default 240 and three
                // levels, each level adds 240 more to the commodity range.
                collection.AddChild(
                    "DurationPerLevel",
                    new IntegarPlug()
                    {
                        CheckVisibility = BuffRefHandler.IsCommodityController,
                        DefaultValue = 240,
                        Increment = 60,
                        Label = "Duration Per Level",
                        Minimum = 0,
                    }
                );

                collection.AddChild(
                    "AddEmotionCategoryToIncreasingStatistic",
                    new BooleanPlug()
                    {
                        Label = "Add Emotion Category to Increasing Commodity",
                        DefaultValue = true,
                        CheckVisibility = BuffRefHandler.IsCommodityController,
                        HelpInfo = HelpInfo.CreateSimple("If checked, interactions that effect emotions, like \"Cry Under Sheets\" will effect this buff. If unchecked, those emotions will have no effect. This will have no effect if the buff doesn't have an emotion assigned.")
                    }
                );

                // Copied to the state generator's LengthOfLastValue unchanged.
                collection.AddChild(
                    "LengthOfLastValue",
                    new IntegarPlug()
                    {
                        CheckVisibility = BuffRefHandler.IsCommodityController,
                        DefaultValue = 240,
                        HelpInfo = HelpInfo.CreateSimple("The maximum amount of time the highest level buff can last. The controller can continue increasing until this point."),
                        Increment = 60,
                        Label = "Duration of Highest Buff",
                        Minimum = 0
                    }
                );
            }

            return collection;
        }

        /// <summary>
        /// Restricts what the reference can point at to Buff elements.
        /// </summary>
        protected override Type PlugOption { get; } = typeof(Buff);

        /// <summary>
        /// Finds or creates the BuffEmotion component on the element. Its Emotion is cloned from
        /// the reference, and its Weight is set by controller mode. Example: with EmotionWeight 3
        /// and a controller, the controller gets 0 and the base buff, called with
        /// isControlledBaseBuff true, gets 3.
        /// </summary>
        private void SetupEmotion(IScriptParams args, Element element, ObjectProp prop, bool isControlledBaseBuff = false)
        {
            var refProp = this.GetRefProp(args.Compo);
            var buffEmotion = CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<BuffEmotion>());

            // Use a property clone so everything effecting changes the Emotion prop applies here
            PropGetter.GetObject(buffEmotion, "Emotion").CloneFrom(PropGetter.GetObject(refProp, "Emotion"));

            // Any of the three conditions means this element should carry the typed weight: it is
            // the base buff, controllers are disabled, or the box is unchecked.
            if (isControlledBaseBuff || this.GetIncreasingCommodityOwner == null || !PropGetter.GetValueAsBool(prop, "IsCommodityController"))
                PropGetter.GetObject(buffEmotion, "Weight").SetGenValue(PropGetter.GetValueAsObject(refProp, "EmotionWeight"));
            else
                PropGetter.GetObject(buffEmotion, "Weight").SetGenValue(0);
        }

        /// <summary>
        /// Wires up a controller buff in three steps: generate the base buff, generate the
        /// commodity that grants it, then attach the modifier to the controller and the commodity
        /// to the owner. Both the modifier and the owner entry refer to the same controlled
        /// commodity property.
        /// </summary>
        private void SetupIncreasingBuff(IScriptParams args, Element element, ObjectProp prop)
        {
            if (!PropGetter.GetValueAsBool(prop, "IsCommodityController"))
                return;

            var refProp = this.GetRefProp(args.Compo);

            // Generates the base buff with the same info, emotion and duration the controller
            // would receive from the reference fields. Its emotion uses the real weight rather
            // than 0.
            NewRefType.GenerateElement(PropGetter.GetObject(prop, "BaseBuff"), (baseBuff) =>
            {
                if (this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeInfo))
                {
                    BuffInfo.GenerateSimple(
                        baseBuff,
                        PropGetter.GetValueAsString(refProp, "Name"),
                        PropGetter.GetValueAsString(refProp, "Description"),
                        PropGetter.GetValue(refProp, "Icon"));
                }

                if (this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeEmotion))
                {
                    this.SetupEmotion(args, baseBuff, prop, true);
                }

                if (this.IncludeOptions.HasFlag(BuffRefHandlerFlags.IncludeDuration))
                {
                    BuffDuration.GenerateSimple(
                        baseBuff,
                        PropGetter.GetValueAsInt32(refProp, "Duration"),
                        PropGetter.GetValueAsBool(refProp, "AddEmotionCategory"));
                }

                // Stores the level count on the snippet component, so three levels gives Number 3.
                PropGetter.SetGenValue(
                    CompoCreatorUtil.GetUnownedCompo(baseBuff, false, CompoPlugReg.Get<IsSnippetComponentPlug>()),
                    "Number",
                    PropGetter.GetValueAsInt64(prop, "NumberOfLevels"));

                // Only ensures the BuffEmotionIncreaser component exists on the base buff. No
                // property of it is set here.
                CompoCreatorUtil.GetUnownedCompo(baseBuff, true, CompoPlugReg.Get<BuffEmotionIncreaser>());
            });

            // Kept in a local because three places must refer to the same commodity: its own
            // generation, the modifier's Statistic and the owner's entry.
            var controlledCommodityProp = PropGetter.GetObject(prop, "ControlledCommodity");

            NewRefType.GenerateElement(controlledCommodityProp, (controlledCommodity) =>
            {
                // Don't decay off lot
                CompoCreatorUtil.GetUnownedCompo(controlledCommodity, false, CompoPlugReg.Get<CommodityDecayOffLot>());

                // The state generator turns the commodity's value into buff states, using the
                // start value, the per-level duration and the last-level length copied from the
                // controller fields.
                var state = CompoCreatorUtil.GetUnownedCompo(controlledCommodity, false, CompoPlugReg.Get<BuffStateGenerator>());

                PropGetter.SetGenValue(state, "StartStateValue", PropGetter.GetValueAsObject(prop, "StartStateValue"));
                PropGetter.SetGenValue(state, "IncreaseBy", PropGetter.GetValueAsObject(prop, "DurationPerLevel"));
                PropGetter.SetGenValue(state, "LengthOfLastValue", PropGetter.GetValueAsObject(prop, "LengthOfLastValue")); ;
                // Adds one entry to the generator's Values collection. Its Value is then filled
                // with the reason and a clone of BaseBuff.
                var purpose = CompoCreatorUtil.GetCompoForCollection(state, "Values", controlledCommodityProp, null, false);

                // Use a property clone so that interactions to change reason and icon get applied here
                PropGetter.SetGenValue(PropGetter.GetObject(purpose, "Value"), "Reason", PropGetter.GetValueAsObject(prop, "Reason"));
                // Cloned rather than assigned, so the entry keeps following whatever BaseBuff
                // refers to.
                PropGetter.GetObject(purpose, "Value").CloneFrom(PropGetter.GetObject(prop, "BaseBuff"));

                // Tags the commodity with the category for the chosen emotion so that
                // emotion-affecting interactions reach it. When the box is unchecked, no category
                // is added.
                if (PropGetter.GetValueAsBool(prop, "AddEmotionCategoryToIncreasingStatistic"))
                    CommodityCategories.AddCategories(controlledCommodity, controlledCommodityProp, new string[] { CommodityCategories.GetEmotionCategory(PropGetter.GetRefInt(prop, "Emotion")) }, false);
            });

            // Adds an entry to the controller's ContinuousModifiers. Its Modifier is IncreaseRate
            // and its Statistic is the controlled commodity, so the commodity rises while the
            // controller buff is active.
            var modifiers = CompoCreatorUtil.GetCompoForCollection(CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<ContinuousModifiers>()), "Values", prop, null, false);
            PropGetter.SetGenValue(modifiers, "Modifier", PropGetter.GetValueAsObject(prop, "IncreaseRate"));
            PropGetter.SetGenValue(modifiers, "Statistic", controlledCommodityProp);

            // The delegate picks the element that receives the commodity in its BuffCommodities
            // list. The entry's Value is a clone of the controlled commodity reference.
            var increasingCommodityOwner = this.GetIncreasingCommodityOwner(args);
            var increasingCommodity = CompoCreatorUtil.GetCompoForCollection(CompoCreatorUtil.GetUnownedCompo(increasingCommodityOwner, false, CompoPlugReg.Get<BuffCommodities>()), "Values", prop, null, false);
            PropGetter.GetObject(increasingCommodity, "Value").CloneFrom(controlledCommodityProp);
        }


        /// <summary>
        /// Visibility test for the controller fields. It reads the sibling IsCommodityController
        /// checkbox through the parent object property of the field being checked.
        /// </summary>
        private static bool IsCommodityController(Property prop)
        {
            return PropGetter.GetValueAsBool(prop.GetParentObjectProp(), "IsCommodityController");
        }

        /// <summary>
        /// Default for the Icon field. It is the value BuffInfo receives when the user does not
        /// pick an image.
        /// </summary>
        public ImagePropValue DefaultIcon { get; set; } = new ImagePropValue()
            {
                DisplayPath = System.IO.Path.Combine("Icons", "BG Misc", "missing_image 30f0846c783606f9.png"),
                InstanceKeyString = "2f7d0004:00000000:30f0846c783606f9 <<<Default Image"
            };
        /// <summary>
        /// Default for the Description field, which is multi-line.
        /// </summary>
        public string DefaultDescription { get; set; }
        /// <summary>
        /// Default input for the Emotion reference. Null falls back to the fixed default in
        /// OnSchema.
        /// </summary>
        public string DefaultEmotion { get; set; }

        /// <summary>
        /// Default for EmotionWeight, which cannot go below 0.
        /// </summary>
        public int DefaultEmotionWeight { get; set; }
        public string DefaultName { get; set; }
        /// <summary>
        /// Default for the Reason field shown under the buff name.
        /// </summary>
        public string DefaultReason { get; set; }
        /// <summary>
        /// Notice shown on the Duration field.
        /// </summary>
        public string DurationNotice { get; set; }

        /// <summary>
        /// Notice shown on the controller checkbox.
        /// </summary>
        public string IncreasingNotice { get; set; }
        /// <summary>
        /// Initial state of the IsCommodityController checkbox, which decides whether the
        /// controller fields are visible.
        /// </summary>
        public bool IsCommodityControllerByDefault { get; set; }
    }
}
