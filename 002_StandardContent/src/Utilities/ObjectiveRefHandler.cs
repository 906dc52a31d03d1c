/*
 * Extends RefPropHandler for Objective references. It adds a display text field and an aspiration
 * points field to the reference schema, and when a new Objective element is set up it turns those
 * values into components on that element. GenerateLabel reads the same DisplayText key to label a
 * component. An extra component is attached when the element two Element levels above the running
 * script has an AspirationTrack plug.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.AspirationTracks;
using StandardContent.Objectives;
using StandardContent.Objectives.General;
using StandardContent.Objectives.SpecialCases;
using System;
using System.Collections.Generic;

namespace StandardContent.Utilities
{
    public class ObjectiveRefHandler : RefPropHandler
    {
        public Type ObjectivePlugType { get; set; }
        protected override Type PlugOption { get; } = typeof(Objective);

        /// <summary>
        /// Prefers the entered display text and falls back to the general reference label only when
        /// GetStringValue returns null.
        /// </summary>
        public string GenerateLabel(Component component)
        {
            var prop = component.GetObjectProp(PropertyId);
            return prop.GetStringValue("DisplayText", false) ?? GeneralRefUtil.GenerateLabel(prop);
        }

        protected override IEnumerable<PropSchemaItem> GetAdditionalSchemaItems()
        {
            var items = new List<PropSchemaItem>();

            items.Add(new("DisplayText", new TextPlug()
            {
                Label = "Display Text",
                CheckVisibility = CommonRefVisActions.MustBeNew
            }));

            // Steps by 50 from a floor of 0. SetupNewElement adds no component when the value
            // stays at its default of 0.
            items.Add(new("AspirationPoints", new IntegarPlug()
            {
                Label = "Aspiration Points",
                DefaultValue = 0,
                Minimum = 0,
                CheckVisibility = CommonRefVisActions.MustBeNew,
                Increment = 50
            }));

            return items;
        }


        protected override void SetupNewElement(BuildScript script, ObjectProperty property, Element element)
        {
            // The display text component is created on every new element, whatever DisplayText
            // holds.
            ComponentMethods.GenerateCompo(element, true, CompoPlugReg.Get<ObjectiveDisplayText>()).SetProp("Value", property.GetObjectValue("DisplayText"));

            var aspirationPoints = property.GetInt64Value("AspirationPoints");

            if(aspirationPoints != 0)
            {
                ComponentMethods.GenerateCompo(element, true, CompoPlugReg.Get<ObjectiveSatisfactionPoints>()).SetProp("Value", aspirationPoints.ToString());
            }

            // Climbs from the script's component to its nearest Element, then from that element to
            // its nearest Element. The casts require both nodes to be ProjectNodes, and only the
            // second lookup is null-guarded.
            if (((ProjectNode)((ProjectNode)script.Compo).GetNearestAncestor<Element>(false)).GetNearestAncestor<Element>(false)?.Plug is AspirationTrack)
            {
                ComponentMethods.GenerateCompo(element, true, CompoPlugReg.Get<RelativeToUnlockMoment>());
            }
        }
    }
}
