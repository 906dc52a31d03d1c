/*
 * Lets a screen slam reference create a new screen slam, with title, text and icon fields that can
 * each be turned off by a flag.
 */
using System;
using Constructor.PropertyNodes.Plugs;
using StandardContent.ScreenSlams;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Utilities;
using Constructor.Elements;
using Constructor.Components;

namespace StandardContent.Shared.Utilities
{
    public class ScreenSlamRefHandler : RefPropHandler
    {
        /// <summary>
        /// Each flag is read by both OnSchema and OnElementCreateBeforeBuild. Set the flags before
        /// the schema is built so that the fields copied match the fields offered.
        /// </summary>
        public bool ShowTitle { get; set; } = true;

        public bool ShowText { get; set; } = true;

        public bool ShowIcon { get; set; } = true;

        protected override Type PlugOption { get; } = typeof(ScreenSlam);

        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element)
        {
            // A field whose flag is off is skipped here, just as it is in OnSchema.
            var info = element.GetUnownedCompo(false, CompoPlugReg.Get<ScreenSlamInfo>());

            if(ShowTitle)
                info.SetGenValue("Title", prop.GetObject("Title"));

            if(ShowText)
                info.SetGenValue("Text", prop.GetObject("Text"));

            if(ShowIcon)
                info.SetGenValue("Icon", prop.GetObject("Icon"));
        }

        protected override PropSchemaItemCollection OnSchema()
        {
            var coll = new PropSchemaItemCollection();

            if(ShowTitle)
                coll.AddChild("Title", new TextPlug("Title"));

            if(ShowText)
                coll.AddChild("Text", new TextPlug("Text"));

            if(ShowIcon)
                coll.AddChild("Icon", new ImagePlug());

            return coll;
        }
    }
}
