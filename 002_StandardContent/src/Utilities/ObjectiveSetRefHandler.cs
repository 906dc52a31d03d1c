/*
 * Describes reference properties whose plug option is the ObjectiveSet type. The handler adds a
 * Name text field to the reference schema. When a new element is set up, it gives that element an
 * ObjectiveSetInfo component carrying that Name. GenerateLabel uses the same Name value for the
 * label and falls back to the general reference label when Name is absent.
 */
using System;
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.ObjectiveSets;
using StandardContent.ObjectiveSets.General;

namespace StandardContent.Utilities {
    public class ObjectiveSetRefHandler : RefPropHandler {
        protected override Type PlugOption { get; } =
            typeof(ObjectiveSet);
        public Type ObjectivePlugType { get; set; }

        /// <summary>
        /// Returns the Name string of the referenced property when it is not null, otherwise the
        /// label built by GeneralRefUtil.GenerateLabel.
        /// </summary>
        public string GenerateLabel(Component component) {
            ObjectProperty prop = component.GetObjectProp(PropertyId, true);
            return prop.GetStringValue("Name", false)
                   ?? GeneralRefUtil.GenerateLabel(prop);
        }

        protected override IEnumerable<PropSchemaItem>
            GetAdditionalSchemaItems() {
            var items = new List<PropSchemaItem>();
            items.Add(new PropSchemaItem("Name", new TextPlug {
                Label = "Name",
                CheckVisibility = CommonRefVisActions.MustBeNew
            }));
            return items;
        }

        protected override void SetupNewElement(BuildScript script,
            ObjectProperty property,
            Element element) {
            // The Name entered on the reference is copied onto the new element's ObjectiveSetInfo
            // component, so the label and the generated info share one source.
            Component objComp = element.GenerateCompo(false,
                CompoPlugReg.Get<ObjectiveSetInfo>());
            objComp.SetProp("Name",
                property.GetObjectValue("Name", true));
        }
    }
}
