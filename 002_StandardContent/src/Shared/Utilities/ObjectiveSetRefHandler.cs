/*
 * Describes an ObjectiveSet reference property whose optional fields (name, a nested single
 * objective, description and icon) are switched on by the Show flags. OnSchema builds the field
 * list, and OnElementCreateBeforeBuild writes the values into ObjectiveSetInfo and
 * ObjectiveSetObjectives components on the new element. The nested objective is handled by one
 * shared static ObjectiveRefHandler under the prop id "Objective", and both its schema entry and
 * its build step are delegated to that handler.
 */
using System;
using StandardContent.Aspirations.Objectives;
using StandardContent.Aspirations.Objectives.SpecialCases;
using StandardContent.Aspirations.ObjectiveSets;
using StandardContent.Aspirations.ObjectiveSets.General;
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
    public class ObjectiveSetRefHandler : RefPropHandler {

        /// <summary>
        /// When PlugTypeOverride is set it replaces ObjectiveSet as the plug type. It is read on
        /// every access, so a later change takes effect.
        /// </summary>
        protected override Type PlugOption => PlugTypeOverride ?? typeof(ObjectiveSet);
        public Type PlugTypeOverride { get; set; }
        /// <summary>
        /// This handler is static and shared by every ObjectiveSetRefHandler. It hides aspiration
        /// points, so the nested objective schema has no AspirationPoints field.
        /// </summary>
        public static ObjectiveRefHandler ObjectiveRefHandler { get; } = new ObjectiveRefHandler() { PropId = "Objective", PropLabel = "Single Objective", ShowAspirationPoints = false, Notice = "Click \"Open Element: Single Objective\" and add components to define the goal to complete." };
        public bool ShowSingleObjective { get; set; }
        public bool ShowName { get; set; }
        public bool ShowDisplayInfo { get; set; }
  
        public string GenerateLabel(Component component) {
            var prop = component.GetObject(PropId);
            // When no Name string is returned, the label falls back to RefPlug's generated label.
            return prop.GetValueAsString("Name", false) ?? RefPlug.GenerateLabel(prop);
        }

        protected override PropSchemaItemCollection OnSchema() {
            var col = new PropSchemaItemCollection();
            if (ShowName) {
                col.AddChild("Name", new TextPlug("Name") {CheckVisibility = CommonRefVisActions.MustBeNew});
            }

            if (ShowSingleObjective) {
                // Reuses the nested handler's schema entry and gives it the same MustBeNew
                // visibility check that the other fields here use.
                var plugProp = ObjectiveRefHandler.OnSetupSchema();
                plugProp.Plug.CheckVisibility = CommonRefVisActions.MustBeNew;
                col.Add(plugProp);
            }

            if (ShowDisplayInfo) {
                col.AddChild("Description", new TextPlug("Description") {CheckVisibility = CommonRefVisActions.MustBeNew});
                col.AddChild("Icon", new ImagePlug() {CheckVisibility = CommonRefVisActions.MustBeNew});
            }
            
            return col;
        }

        protected override void OnElementCreateBeforeBuild(IScriptParams args, ObjectProp prop, Element element) {

            // Description and Icon are written only inside this branch, so they reach
            // ObjectiveSetInfo only when ShowName is also set.
            if (ShowName) {
                var infoCompo = element.GetUnownedCompo<ObjectiveSetInfo>();
                infoCompo.SetGenValue("Name", prop.GetValueAsObject("Name"));
                if (ShowDisplayInfo) {
                    infoCompo.SetGenValue("Description", prop.GetValueAsObject("Description"));
                    infoCompo.SetGenValue("Icon", prop.GetValueAsObject("Icon"));
                }
            }
            if (ShowSingleObjective) {
                Component addObjCompo = element.GetUnownedCompo<ObjectiveSetObjectives>();
                // The objective prop is read from args.Compo under this handler's PropId, not
                // taken from the prop parameter.
                ObjectProp objectiveProp = args.Compo.GetObject(PropId);
                // The nested build runs first, with null as its second argument, and only then is
                // the "Objective" entry read and added to the Values collection of
                // ObjectiveSetObjectives.
                ObjectiveRefHandler.OnBuild(args, null, objectiveProp);
                addObjCompo.AddToCollection("Values", objectiveProp, objectiveProp.GetObject("Objective"));
            }
        }


    }
}
