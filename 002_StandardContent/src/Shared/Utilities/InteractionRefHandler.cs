/*
 * Lets an interaction reference create a new interaction, named by a field on the reference.
 */
using System;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Interactions.Shared;
using Constructor.Elements;
using Constructor.Components;

namespace StandardContent.Shared.Utilities
{
    public class InteractionRefHandler : RefPropHandler
    {
        /// <summary>
        /// InteractionPlug is read on every access, so it must be set before the base class asks
        /// for the plug type.
        /// </summary>
        protected override Type PlugOption => InteractionPlug;

        public Type InteractionPlug { get; set; }

        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element)
        {
            // Passes the Name prop object itself, not its value, as the generated Name.
            element.GetUnownedCompo(false, CompoPlugReg.Get<InteractionName>()).SetGenValue("Name", prop.GetObject("Name"));
        }

        protected override PropSchemaItemCollection OnSchema()
        {
            var coll = new PropSchemaItemCollection();

            coll.AddChild("Name", new TextPlug("Name") { CheckVisibility = CommonRefVisActions.MustBeNew });

            return coll;
        }
    }
}
