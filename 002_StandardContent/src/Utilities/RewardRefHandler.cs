/*
 * Builds the components of a new reward element from a reward reference property, driven by
 * boolean flags set on the handler. SetupNewElement runs its steps in a fixed order: an optional
 * trait sub-build through an embedded TraitRefHandler, then RewardInfo, then TraitReward, then
 * ObjectReward, then RewardNotification, and finally HouseholdReward. The Auto* properties, when
 * not null, replace the matching values read from the property, so every reward built by one
 * handler shares them. SetupTrait is handed to the embedded handler as the callback that fills in
 * the trait element it creates.
 */
using System;
using Constructor.Components;
using Constructor.Elements;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.Reward;
using StandardContent.Reward.General;
using StandardContent.Reward.Types;
using StandardContent.Traits.General;
using StandardContent.Traits.TraitTypes;

namespace StandardContent.Utilities {
    public class RewardRefHandler : RefPropHandler {
        protected override Type PlugOption { get; } =
            typeof(Reward.Reward);

        /// <summary>
        /// This handler works on the reward property's "Trait" child. Its reference type defaults
        /// to none, and IncludeOrigin is on, so any new trait built through it also gets an Origin
        /// field and a TraitOrigin component.
        /// </summary>
        protected TraitRefHandler TraitRefHandler { get; } =
            new TraitRefHandler {
                PropertyId = "Trait",
                PropertyLabel = "Reward Trait",
                DefaultReferenceType = RefTypes.None,
                IncludeOrigin = true
            };

        public bool IncludeInfo { get; set; } = true;

        public bool IncludeNotification { get; set; } = true;

        /// <summary>
        /// Each Auto value, when not null, takes priority over the user's value. For example, with
        /// AutoName "Bonus" the RewardInfo Name is "Bonus" whatever the property's Name holds.
        /// AutoIcon feeds both the info Icon and the notification icon.
        /// </summary>
        public ImagePropertyValue AutoIcon { get; set; }
        public string AutoName { get; set; }
        public string AutoNotificationTitle { get; set; }
        public bool IncludeRewardObject { get; set; }
        public bool IncludeRewardTrait { get; set; }
        public bool IsHouseholdReward { get; set; }
        public bool IsOptionalHouseholdReward { get; set; }

        public string GenerateLabel(Component component) {
            ObjectProperty prop =
                component.GetObjectProp(PropertyId, true);
            return prop.GetStringValue("Name", false)
                   ?? GeneralRefUtil.GenerateLabel(prop);
        }

        protected override void SetupNewElement(BuildScript script,
            ObjectProperty property,
            Element element) {
            // The trait sub-build runs first, so SetupTrait's components are created before this
            // element's own components. It happens only when IncludeRewardTrait is set.
            if (IncludeRewardTrait) {
                TraitRefHandler.HelpBuildScript(script,
                    SetupTrait,
                    property);
            }

            if (IncludeInfo) {
                Component compo = element.GenerateCompo(true,
                    CompoPlugReg.Get<RewardInfo>());
                // A null AutoName means the Name comes from the property. Any non-null AutoName,
                // even an empty one, is used as it stands.
                if (AutoName == null) {
                    compo.SetProp("Name",
                        property.GetObjectValue("Name", true));
                }
                else {
                    compo.SetProp("Name", AutoName);
                }

                compo.SetProp("Description",
                    property.GetObjectValue("Description", true));
                if (AutoIcon == null) {
                    compo.SetProp("Icon",
                        property.GetObjectValue("Icon", true));
                }
                else {
                    compo.SetProp("Icon", AutoIcon);
                }
            }

            // Both conditions must hold. If IncludeRewardTrait is true but the Trait child
            // references no element, no TraitReward is added. When it is added, the whole Trait
            // property is cloned into its "Value".
            if (IncludeRewardTrait
                && GeneratedElementGetter.GetReferencedElement(
                    property.GetObjectProp("Trait", true)) != null) {
                Component traitComp = element.GenerateCompo(property, false,
                    CompoPlugReg.Get<TraitReward>());
                CompoCloner.CloneProp(property.GetObjectProp("Trait", true),
                    traitComp, "Value");
            }

            if (IncludeRewardObject) {
                Component rewCompo = element.GenerateCompo(property, false,
                    CompoPlugReg.Get<ObjectReward>());
                string instance = property.GetStringValue("Instance", true);
                // A null or empty Instance leaves the ObjectReward's Instance unset rather than
                // writing an empty string.
                if (!string.IsNullOrEmpty(instance)) {
                    rewCompo.SetProp("Instance", instance);
                }
            }

            if (IncludeNotification) {
                // No notification component is created at all unless NotificationText is
                // non-empty. IncludeNotification alone is not enough.
                if (!string.IsNullOrEmpty(property.GetStringValue(
                    "NotificationText",
                    true))) {
                    Component rewNotifComp =
                        element.GenerateCompo(false,
                            CompoPlugReg.Get<RewardNotification>());
                    rewNotifComp.SetProp("Text",
                        property.GetObjectValue("NotificationText", true));
                    // Title precedence runs as follows. A non-null AutoNotificationTitle wins.
                    // Otherwise the property's NotificationTitle is used only when non-empty. If
                    // neither applies, Title is never set.
                    if (AutoNotificationTitle == null) {
                        if (!string.IsNullOrEmpty(property.GetStringValue(
                            "NotificationTitle",
                            true))) {
                            rewNotifComp.SetProp("Title",
                                property.GetObjectValue("NotificationTitle",
                                    true));
                        }
                    }
                    else {
                        rewNotifComp.SetProp("Title",
                            AutoNotificationTitle);
                    }

                    if (AutoIcon == null) {
                        rewNotifComp.SetProp("PrimaryIconKey",
                            property.GetObjectValue("Icon", true));
                    }
                    else {
                        rewNotifComp.SetProp("PrimaryIconKey",
                            AutoIcon);
                    }

                    // The "Actor" secondary icon participant is set only for rewards that are not
                    // household rewards.
                    if (!IsHouseholdReward) {
                        rewNotifComp.SetProp("SecondaryIconParticipant",
                            "Actor");
                    }
                }
            }

            // IsOptionalHouseholdReward is passed as the first GenerateCompo argument, so it only
            // matters when IsHouseholdReward is true.
            if (IsHouseholdReward) {
                element.GenerateCompo(IsOptionalHouseholdReward,
                    CompoPlugReg.Get<HouseholdReward>());
            }
        }

        /// <summary>
        /// Reads Name, Description and Icon from the "Value" object property of the nearest
        /// ancestor Component of the given property, not from the property itself. It then adds
        /// TraitInfo and GameplayTrait components to the new trait element.
        /// </summary>
        private void SetupTrait(Property property, Element element) {
            ObjectProperty traitValueProp =
                property.GetNearestAncestor<Component>(false)
                    .GetObjectProp("Value", true);
            Component traitComp = element.GenerateCompo(true,
                CompoPlugReg.Get<TraitInfo>());
            traitComp.SetProp("Name",
                traitValueProp.GetObjectValue("Name", true));
            traitComp.SetProp("Description",
                traitValueProp.GetObjectValue("Description", true));
            traitComp.SetProp("Icon",
                traitValueProp.GetObjectValue("Icon", true));
            element.GenerateCompo(true, CompoPlugReg.Get<GameplayTrait>());
        }
    }
}
