/*
 * Describes an Objective reference property. OnSchema declares a display text field and, when
 * ShowAspirationPoints is set, an aspiration point field. OnElementCreateBeforeBuild copies those
 * values into components on the new element. GenerateLabel reads the same prop under PropId to
 * build a label. The keys "DisplayText" and "AspirationPoints" must match between the schema and
 * the reads.
 */
using System;
using Constructor.Utilities;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using StandardContent.Aspirations.Objectives;
using StandardContent.Aspirations.Objectives.General;
using StandardContent.Aspirations.Objectives.SpecialCases;
using StandardContent.Aspirations.Tracks;

namespace StandardContent.Shared.Utilities {
    public class ObjectiveRefHandler : RefPropHandler {

        protected override Type PlugOption { get; } = typeof(Objective);
        public Type ObjectivePlugType { get; set; }
        public bool ShowAspirationPoints { get; set; } = true;

        public string GenerateLabel(Component component) {
            var prop = component.GetObject(PropId);
            // When no DisplayText string comes back, the label falls back to RefPlug's generated
            // label.
            return prop.GetValueAsString("DisplayText") ?? RefPlug.GenerateLabel(prop);
        }

        protected override PropSchemaItemCollection OnSchema() {
            var col = new PropSchemaItemCollection();
            col.AddChild("DisplayText", new TextPlug("Display Text") {CheckVisibility = CommonRefVisActions.MustBeNew});
            if (ShowAspirationPoints) {
                // The default of 0 matters, because OnElementCreateBeforeBuild treats 0 as no
                // points and then adds no satisfaction component.
                col.AddChild("AspirationPoints", new IntegarPlug() {Label = "Aspiration Points", DefaultValue = 0, Minimum = 0, CheckVisibility = CommonRefVisActions.MustBeNew, Increment = 50});
            }
            return col;
        }

        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element) {

            // The display text component is added in every case, and the raw DisplayText object is
            // passed as its Value.
            element.GetUnownedCompo<ObjectiveDisplayText>(true).SetGenValue("Value", prop.GetValueAsObject("DisplayText"));
            long val = prop.GetValueAsInt64("AspirationPoints");
            // A value of 150 is stored as the string "150", while 0 adds no
            // ObjectiveSatisfactionPoints component.
            if (val != 0) {
                element.GetUnownedCompo<ObjectiveSatisfactionPoints>(true).SetGenValue("Value", val.ToString());
            }

            // Looks two element levels up from the component that holds the reference. If that
            // grandparent's plug is an AspirationTrack, the objective gets a
            // RelativeToUnlockMoment component, and a null grandparent skips this step.
            if (args.Compo.GetParentElement().GetParentElement()?.Plug is AspirationTrack) {
                element.GetUnownedCompo<RelativeToUnlockMoment>(true);
            }
        }


    }
}
