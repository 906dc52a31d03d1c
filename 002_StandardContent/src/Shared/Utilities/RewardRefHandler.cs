/*
 * Lets a user define a reward inline through a reference property, then turns the entered values
 * into reward components on the element being built. OnSchema adds editor fields according to the
 * Include flags. OnElementCreateBeforeBuild reads those same property keys ("Name", "Trait",
 * "MinMoney", "Instance", "NotificationText" and so on), so both steps must see the same flag
 * settings. Trait rewards go through a nested TraitRefHandler, whose build callback SetupTrait
 * fills in trait info. Money goes through TuneMoneyReward, which chooses between a fixed amount, a
 * random range, or an entry inside a RandomReward list.
 */
using System;
using Constructor;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts.StandardMethods;
using Constructor.Utilities;
using StandardContent.Actions.Rewards;
using StandardContent.Actions.Rewards.General;
using StandardContent.Actions.Rewards.Types;
using StandardContent.Traits.General;
using StandardContent.Traits.TraitTypes;

namespace StandardContent.Shared.Utilities
{
    public class RewardRefHandler
        : RefPropHandler
    {
        public ImagePropValue AutoIcon { get; set; }
        public string AutoName { get; set; }
        public string AutoNotificationTitle { get; set; }
        /// <summary>
        /// When true, money components are placed in the "Values" collection of a RandomReward
        /// component instead of directly on the element.
        /// </summary>
        public bool ChanceOfNoMoney { get; set; }
        public bool IncludeInfo { get; set; } = true;
        public bool IncludeNotification { get; set; } = true;
        public bool IncludeRewardMoney { get; set; }
        public bool IncludeRewardObject { get; set; }
        public bool IncludeRewardTrait { get; set; }
        public bool IsHouseholdReward { get; set; }
        public bool IsOptionalHouseholdReward { get; set; }
        public int MoneyMaxValue { get; set; }
        public int MoneyMinValue { get; set; } = -1;
        protected override Type PlugOption { get; } = typeof(Reward);
        /// <summary>
        /// PropId "Trait" is the key that OnElementCreateBeforeBuild later reads back with
        /// PropGetter.GetObject(prop, "Trait").
        /// </summary>
        protected TraitRefHandler TraitRefHandler { get; } = new TraitRefHandler
        {
            PropId = "Trait",
            PropLabel = "Reward Trait",
            DefaultRefType = RefTypes.New,
            IncludeOrigin = true
        };

        /// <summary>
        /// The fields each flag asks for; they show only while a new reward is defined. A
        /// MoneyMinValue of -1 leaves the money fields at zero, which pays no money.
        /// </summary>
        protected override PropSchemaItemCollection OnSchema()
        {
            var schema = new PropSchemaItemCollection();
            if (IncludeInfo)
            {
                schema.AddChild("Name", new TextPlug("Name") { CheckVisibility = CommonRefVisActions.MustBeNew });
                schema.AddChild("Description", new TextPlug("Description") { CheckVisibility = CommonRefVisActions.MustBeNew, IsMultiLine = true });
                schema.AddChild("Icon", new ImagePlug { Label = "Icon", CheckVisibility = CommonRefVisActions.MustBeNew });
            }

            // The trait handler's own schema item is appended as built, so it is not given the
            // MustBeNew visibility check here.
            if (IncludeRewardTrait)
                schema.Add(TraitRefHandler.OnSetupSchema());

            if (IncludeRewardMoney)
            {
                // The default is clamped at zero, so a MoneyMinValue of 50 shows 50 and the -1
                // sentinel shows 0.
                schema.AddChild("MinMoney", new IntegarPlug { Label = "Money", DefaultValue = Math.Max(MoneyMinValue, 0), Minimum = 0, CheckVisibility = CommonRefVisActions.MustBeNew });
                schema.AddChild("MaxMoney", new IntegarPlug { Label = "Money Maximum (0 = fixed amount)", DefaultValue = MoneyMaxValue, Minimum = 0, CheckVisibility = CommonRefVisActions.MustBeNew });
            }

            if (IncludeRewardObject)
                schema.AddChild("Instance", new StringPlug("Object Instance ID (Hex)") { CheckVisibility = CommonRefVisActions.MustBeNew });

            if (IncludeNotification)
            {
                schema.AddChild("NotificationTitle", new TextPlug("Notification Title") { CheckVisibility = CommonRefVisActions.MustBeNew });
                schema.AddChild("NotificationText", new TextPlug("Notification Text") { CheckVisibility = CommonRefVisActions.MustBeNew, IsMultiLine = true });
            }

            return schema;
        }

        /// <summary>
        /// Uses the user-entered "Name" of the reference when it is non-null and otherwise falls
        /// back to RefPlug's generated label. AutoName is not consulted here.
        /// </summary>
        public string GenerateLabel(Component component)
        {
            var reference = PropGetter.GetObject(component, PropId);
            var name = PropGetter.GetValueAsString(reference, "Name");
            return name ?? RefPlug.GenerateLabel(reference);
        }

        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element)
        {
            // SetupTrait is passed as the callback, so the trait's info and gameplay components
            // land on the element being built here.
            if (IncludeRewardTrait)
                TraitRefHandler.OnBuild(args, SetupTrait, prop);

            // An AutoIcon alone is enough to create the RewardInfo component, even when no info
            // fields were shown.
            if (IncludeInfo || AutoIcon != null)
            {
                var info = CompoCreatorUtil.GetUnownedCompo(element, canBeDisabled: true, plug: CompoPlugReg.Get<RewardInfo>());

                // AutoName overrides the user's name even when IncludeInfo is true. If IncludeInfo
                // is false and only AutoIcon opened this block, Name is set to AutoName, which may
                // be null.
                if (IncludeInfo && AutoName == null)
                    PropGetter.SetGenValue(info, "Name", PropGetter.GetValueAsObject(prop, "Name"));
                else
                    PropGetter.SetGenValue(info, "Name", AutoName);
                if (IncludeInfo)
                    PropGetter.SetGenValue(info, "Description", PropGetter.GetValueAsObject(prop, "Description"));
                // When IncludeInfo is false this block was entered only because AutoIcon is
                // non-null, so the else branch writes that icon.
                if (IncludeInfo && AutoIcon == null)
                    PropGetter.SetGenValue(info, "Icon", PropGetter.GetValueAsObject(prop, "Icon"));
                else
                    PropGetter.SetGenValue(info, "Icon", AutoIcon);
            }

            // Runs only when the trait reference resolves to an element. The TraitReward is owned
            // by the "Trait" prop, and the trait object is cloned into its "Value".
            if (IncludeRewardTrait && RefPlug.GetReferencedElement(PropGetter.GetObject(prop, "Trait")) != null)
            {
                var compo = CompoCreatorUtil.GetOwnedCompo(element, PropGetter.GetObject(prop, "Trait"), CompoPlugReg.Get<TraitReward>());
                PropertyMethods.CloneProp(PropGetter.GetObject(prop, "Trait"), compo, "Value");
            }

            if (IncludeRewardMoney)
                TuneMoneyReward(prop, element);

            if (IncludeRewardObject)
            {
                // The ObjectReward is owned by the "Instance" prop. The instance string is written
                // only when it is non-empty; otherwise the component keeps whatever "Instance"
                // value it already has.
                var compo = CompoCreatorUtil.GetOwnedCompo(element, PropGetter.GetObject(prop, "Instance"), CompoPlugReg.Get<ObjectReward>());
                var value = PropGetter.GetValueAsString(prop, "Instance");
                if (!string.IsNullOrEmpty(value))
                    PropGetter.SetGenValue(compo, "Instance", value);

            }

            // A notification is created only when there is text; a title or icon alone adds
            // nothing.
            if (IncludeNotification && !string.IsNullOrEmpty(PropGetter.GetValueAsString(prop, "NotificationText")))
            {
                var component = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<RewardNotification>());
                PropGetter.SetGenValue(component, "Text", PropGetter.GetValueAsObject(prop, "NotificationText"));

                // A non-null AutoNotificationTitle always wins. Otherwise the user's title is
                // copied only when it is non-empty.
                if (AutoNotificationTitle == null)
                {
                    if (!string.IsNullOrEmpty(PropGetter.GetValueAsString(prop, "NotificationTitle")))
                        PropGetter.SetGenValue(component, "Title", PropGetter.GetValueAsObject(prop, "NotificationTitle"));
                }
                else
                    PropGetter.SetGenValue(component, "Title", AutoNotificationTitle);

                // The icon choice follows the same rule as the RewardInfo icon: AutoIcon first,
                // then the user's "Icon" value.
                if (AutoIcon == null)
                    PropGetter.SetGenValue(component, "PrimaryIconKey", PropGetter.GetValueAsObject(prop, "Icon"));
                else
                    PropGetter.SetGenValue(component, "PrimaryIconKey", AutoIcon);

                // Household rewards leave the secondary icon participant unset, while other
                // rewards point it at "Actor".
                if (!IsHouseholdReward)
                    PropGetter.SetGenValue(component, "SecondaryIconParticipant", "Actor");
            }

            // The optional flag goes in as can-be-disabled, so an optional household reward is one
            // that the user may switch off.
            if (IsHouseholdReward)
                CompoCreatorUtil.GetUnownedCompo(element, IsOptionalHouseholdReward, CompoPlugReg.Get<HouseholdReward>());
        }

        /// <summary>
        /// Called back by TraitRefHandler.OnBuild. It reads the trait object from "Value" on the
        /// property's parent component and copies its name, description and icon into a TraitInfo.
        /// It also adds a GameplayTrait, and both components can be disabled.
        /// </summary>
        private void SetupTrait(Property property, Element element)
        {
            var value = PropGetter.GetObject(property.GetParentCompo(), "Value");
            var info = CompoCreatorUtil.GetUnownedCompo(element, canBeDisabled: true, plug: CompoPlugReg.Get<TraitInfo>());
            PropGetter.SetGenValue(info, "Name", PropGetter.GetValueAsObject(value, "Name"));
            PropGetter.SetGenValue(info, "Description", PropGetter.GetValueAsObject(value, "Description"));
            PropGetter.SetGenValue(info, "Icon", PropGetter.GetValueAsObject(value, "Icon"));

            CompoCreatorUtil.GetUnownedCompo(element, canBeDisabled: true, plug: CompoPlugReg.Get<GameplayTrait>());
        }

        private void TuneMoneyReward(ObjectProp property, Element element)
        {
            // This path returns, so the checks below do not run after it.
            if (ChanceOfNoMoney)
            {
                TuneMoneyWithChanceOfNone(property, element);
                return;
            }

            // A minimum of 0 means no money component is added. For example, Min 100 with Max 0
            // gives a MoneyReward of 100, and Min 100 with Max 250 gives a RandomMoneyReward from
            // 100 to 250. Max is not compared with Min here.
            var minValue = PropGetter.GetValueAsInt64(property, "MinMoney");
            if (minValue == 0) 
                return;

            var maxValue = PropGetter.GetValueAsInt64(property, "MaxMoney");
            if (maxValue != 0)
            {
                // In both branches the money component is owned by the "MinMoney" prop.
                var moneyReward = CompoCreatorUtil.GetOwnedCompo(element, PropGetter.GetObject(property, "MinMoney"), CompoPlugReg.Get<RandomMoneyReward>());
                PropGetter.SetGenValue(moneyReward, "LowerBound", minValue);
                PropGetter.SetGenValue(moneyReward, "UpperBound", maxValue);
            }
            else
            {
                var moneyReward = CompoCreatorUtil.GetOwnedCompo(element, PropGetter.GetObject(property, "MinMoney"), CompoPlugReg.Get<MoneyReward>());
                PropGetter.SetGenValue(moneyReward, "Value", minValue);
            }
        }

        private void TuneMoneyWithChanceOfNone(ObjectProp property, Element element)
        {
            // The RandomReward is fetched before the zero check, so it is requested even when
            // MinMoney is 0. The money entries below are then added to its "Values" collection.
            var list = PropGetter.GetCollection(CompoCreatorUtil.GetOwnedCompo(element, PropGetter.GetObject(property, "MinMoney"), CompoPlugReg.Get<RandomReward>()), "Values");
            var minMoney = PropGetter.GetValueAsInt64(property, "MinMoney");
            if (minMoney == 0)
                return;

            var maxMoney = PropGetter.GetValueAsInt64(property, "MaxMoney");
            if (maxMoney != 0)
            {
                var moneyReward = CompoCreatorUtil.GetOwnedCompo(list, PropGetter.GetObject(property, "MinMoney"), CompoPlugReg.Get<RandomMoneyReward>());
                PropGetter.SetGenValue(moneyReward, "LowerBound", minMoney);
                PropGetter.SetGenValue(moneyReward, "UpperBound", maxMoney);
            }
            else
            {
                // Unlike the range branch, the fixed-amount entry is owned by the whole property
                // rather than by the "MinMoney" prop.
                var moneyReward = CompoCreatorUtil.GetOwnedCompo(list, property, CompoPlugReg.Get<MoneyReward>());
                PropGetter.SetGenValue(moneyReward, "Value", minMoney);
            }
        }
    }
}
