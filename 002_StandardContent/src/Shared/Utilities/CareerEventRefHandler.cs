/*
 * Lets a career event reference create a new event in place. The new event's career link and
 * career level limits are filled in from fields shown on the reference.
 */
using System;
using Constructor.PropertyNodes.Plugs;
using StandardContent.Careers.Events;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Careers.Events.General;
using Constructor.Elements;
using Constructor.Components;
using StandardContent.Careers.Events.TestConditions;

namespace StandardContent.Shared.Utilities
{
    public class CareerEventRefHandler : RefPropHandler
    { 
        protected override Type PlugOption { get; } = typeof (CareerEvent);

        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element)
        {
            // The new event's Career is set to the element that owns this reference, which ties
            // the event to the career being edited.
            var eventInfo = element.GetUnownedCompo(false, CompoPlugReg.Get<CareerEventInfo>());
            eventInfo.IsGeneratorExpanded = true;
            eventInfo.GetObject("Career").SetGenElement(prop.GetParentElement());

            // The minimum and maximum levels entered on the reference are copied onto the event's
            // test conditions component.
            var testCondition = element.GetUnownedCompo(true, CompoPlugReg.Get<CareerEventTestConditions>());
            testCondition.SetGenValue("MinCareerLevel", prop.GetValueAsObject("MinCareerLevel"));
            testCondition.SetGenValue("MaxCareerLevel", prop.GetValueAsObject("MaxCareerLevel"));
        }

        protected override PropSchemaItemCollection OnSchema()
        {
            var coll = new PropSchemaItemCollection();

            // Both fields use the MustBeNew visibility check and default to 0. As the label
            // states, 0 for the maximum means no upper limit.
            coll.AddChild("MinCareerLevel", new IntegarPlug { Label = "Minimum Career Level", DefaultValue = 0, CheckVisibility = CommonRefVisActions.MustBeNew });
            coll.AddChild("MaxCareerLevel", new IntegarPlug { Label = "Maximum Career Level (0 = No Restriction)", DefaultValue = 0, CheckVisibility = CommonRefVisActions.MustBeNew });

            return coll;
        }
    }
}
