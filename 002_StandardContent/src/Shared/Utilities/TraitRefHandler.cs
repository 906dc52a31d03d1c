/*
 * Describes a Trait reference property with two optional groups of fields. IncludeInfo adds name,
 * multi-line description and icon, and IncludeOrigin adds an origin text. OnSchema declares the
 * fields, and OnElementCreateBeforeBuild copies their values under the same keys into TraitInfo
 * and TraitOrigin components on the new element. GenerateLabel uses the trait name when a string
 * is returned and otherwise RefPlug's label.
 */
using System;
using Constructor.HelpPages;
using StandardContent.Traits;
using StandardContent.Traits.General;
using Constructor.Utilities;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;

namespace StandardContent.Shared.Utilities {
    public class TraitRefHandler : RefPropHandler {
        protected override Type PlugOption { get; } = typeof(Trait);

        public bool IncludeInfo { get; set; }
        public bool IncludeOrigin { get; set; }

        public string GenerateLabel(Component component) {
            var prop = component.GetObject(PropId);
            return prop.GetValueAsString("Name") ?? RefPlug.GenerateLabel(prop);
        }

        protected override PropSchemaItemCollection OnSchema() {
            PropSchemaItemCollection col = new PropSchemaItemCollection();
            if (IncludeInfo) {
                col.AddChild("Name", new TextPlug("Name") {CheckVisibility = CommonRefVisActions.MustBeNew});
                col.AddChild("Description", new TextPlug("Description") {CheckVisibility = CommonRefVisActions.MustBeNew, IsMultiLine = true});
                col.AddChild("Icon", new ImagePlug {Label = "Icon", CheckVisibility = CommonRefVisActions.MustBeNew});
            }

            if (IncludeOrigin) {
                // The help text gives the editor user an example of the line shown under the trait
                // name.
                col.AddChild("Origin", new TextPlug("Origin Description") {CheckVisibility = CommonRefVisActions.MustBeNew, HelpInfo = HelpInfo.CreateSimple("The text displayed under the trait name indicating where it came from, for example \"(From Reward Objective)\"")});
            }
            
            return col;
        }

        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element) {
            if (IncludeInfo) {
                // The same three keys declared in OnSchema are read back here, so renaming a key
                // on only one side would leave that value uncopied.
                var nameProp = prop.GetValueAsObject("Name");
                var infoCompo = element.GetUnownedCompo<TraitInfo>(true);
                infoCompo.SetGenValue("Name", nameProp);
                infoCompo.SetGenValue("Description", prop.GetValueAsObject("Description"));
                infoCompo.SetGenValue("Icon", prop.GetValueAsObject("Icon"));
            }

            if (IncludeOrigin) {
                // The origin text goes into its own TraitOrigin component under the key "Value",
                // apart from TraitInfo.
                element.GetUnownedCompo<TraitOrigin>(true).SetGenValue("Value", prop.GetValueAsObject("Origin"));
            }
        }
    }
}
