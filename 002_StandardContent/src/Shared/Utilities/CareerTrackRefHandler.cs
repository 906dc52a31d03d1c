/*
 * Lets a career track reference create a new track in place. It offers name, description, icon and
 * image fields, which are copied into the new track's info component before the track is built. It
 * also supplies a display label for the reference.
 */
using System;
using Constructor.PropertyNodes.Plugs;
using StandardContent.Careers.Tracks;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Careers.Tracks.General;
using Constructor.Elements;
using Constructor.Components;

namespace StandardContent.Shared.Utilities
{
    public class CareerTrackRefHandler : RefPropHandler
    {
        protected override Type PlugOption { get; } = typeof (CareerTrack);
        
        protected override RefSchemaItemCreator.TypeMode ItemMode { get; } = RefSchemaItemCreator.TypeMode.Automatic;

        public Type ObjectivePlugType { get; set; }

        /// <summary>
        /// Uses the referenced object's own Name value when there is one, and falls back to
        /// RefPlug.GenerateLabel when that lookup returns null.
        /// </summary>
        public string GenerateLabel(Component component)
        {
            var refObj = component.GetObject(PropId);

            return refObj.GetValueAsString("Name", false) ?? RefPlug.GenerateLabel(refObj);
        }

        protected override PropSchemaItemCollection OnSchema()
        {
            var coll = new PropSchemaItemCollection();

            // Each field uses the MustBeNew visibility check. The ids here must match the ones
            // read in OnElementCreateBeforeBuild.
            coll.Add(new PropSchemaItem("Name", new TextPlug("Name") { CheckVisibility = CommonRefVisActions.MustBeNew }));
            coll.Add(new PropSchemaItem("Description", new TextPlug("Description") { CheckVisibility = CommonRefVisActions.MustBeNew, IsMultiLine = true }));
            coll.Add(new PropSchemaItem("Icon", new ImagePlug { Label = "Icon", CheckVisibility = CommonRefVisActions.MustBeNew }));
            coll.Add(new PropSchemaItem("Image", new ImagePlug { Label = "Image", CheckVisibility = CommonRefVisActions.MustBeNew }));

            return coll;
        }

        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element)
        {
            // Each value is read with GetValueAsObject and passed to SetGenValue under the same
            // name it has in the schema.
            var info = element.GetUnownedCompo(false, CompoPlugReg.Get<CareerTrackInfo>());
            info.SetGenValue("Name", prop.GetValueAsObject("Name"));
            info.SetGenValue("Description", prop.GetValueAsObject("Description"));
            info.SetGenValue("Icon", prop.GetValueAsObject("Icon"));
            info.SetGenValue("Image", prop.GetValueAsObject("Image"));
        }
    }
}
