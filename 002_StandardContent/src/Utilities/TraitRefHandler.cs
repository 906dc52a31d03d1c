/*
 * Handles references whose plug option is the Trait type. The IncludeInfo and IncludeOrigin flags
 * each control both the extra schema fields offered and the components written onto a newly
 * created element, so the two always stay paired. With both flags false, the handler adds no
 * schema items and SetupNewElement adds no components. RewardRefHandler embeds an instance with
 * IncludeOrigin turned on and uses it for its "Trait" child.
 */
using System;
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.Traits;
using StandardContent.Traits.General;

namespace StandardContent.Utilities {
    public class TraitRefHandler : RefPropHandler {
        protected override Type PlugOption { get; } = typeof(Trait);

        /// <summary>
        /// When set, this flag adds Name, Description and Icon fields, whose values populate a
        /// TraitInfo component on new elements.
        /// </summary>
        public bool IncludeInfo { get; set; } = false;

        public bool IncludeOrigin { get; set; } = false;

        /// <summary>
        /// The property's Name string is preferred. A null result falls back to the general
        /// reference label.
        /// </summary>
        public string GenerateLabel(Component component) {
            ObjectProperty prop =
                component.GetObjectProp(PropertyId, true);
            return prop.GetStringValue("Name", false)
                   ?? GeneralRefUtil.GenerateLabel(prop);
        }

        protected override IEnumerable<PropSchemaItem>
            GetAdditionalSchemaItems() {
            var items = new List<PropSchemaItem>();
            // All three info fields use the same CommonRefVisActions.MustBeNew visibility check,
            // as does the Origin field below.
            if (IncludeInfo) {
                items.Add(new PropSchemaItem("Name",
                    new TextPlug {
                        Label = "Name",
                        CheckVisibility = CommonRefVisActions.MustBeNew
                    }));
                items.Add(new PropSchemaItem("Description",
                    new TextPlug {
                        Label = "Description",
                        CheckVisibility = CommonRefVisActions.MustBeNew
                    }));
                items.Add(new PropSchemaItem("Icon",
                    new ImagePlug {
                        Label = "Icon",
                        CheckVisibility = CommonRefVisActions.MustBeNew
                    }));
            }

            // When set, this flag adds an Origin text field whose value becomes the Value of a
            // TraitOrigin component on new elements.
            if (IncludeOrigin) {
                items.Add(new PropSchemaItem("Origin", new TextPlug {
                    Label = "Origin Description",
                    CheckVisibility = CommonRefVisActions.MustBeNew,
                    HelpInfo = HelpInfo.CreateSimple(
                        "The text displayed under the trait name indicating where it came from, for example \"(From Reward Objective)\"")
                }));
            }

            return items;
        }

        protected override void SetupNewElement(BuildScript script,
            ObjectProperty property,
            Element element) {
            // The values are read from the same keys the schema items above declare, so a key
            // rename must change both places.
            if (IncludeInfo) {
                object name =
                    property.GetObjectValue("Name", true);
                Component traitComp = element.GenerateCompo(true,
                    CompoPlugReg.Get<TraitInfo>());
                traitComp.SetProp("Name", name);
                traitComp.SetProp("Description",
                    property.GetObjectValue("Description", true));
                traitComp.SetProp("Icon",
                    property.GetObjectValue("Icon", true));
            }

            // The TraitOrigin component is created and its Value set in one chained call. The
            // component reference is not kept.
            if (IncludeOrigin) {
                element.GenerateCompo(true,
                        CompoPlugReg.Get<TraitOrigin>())
                    .SetProp("Value",
                        property.GetObjectValue("Origin", true));
            }
        }
    }
}
