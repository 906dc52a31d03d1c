/*
 * Component that attaches an immediate interaction to objects through a generated Python script
 * instead of through tuning. Its schema holds a comma-separated Objects string. On export,
 * BaseExportScript registers the AddInteractionToObjectScript generator with the current
 * PythonScriptManager. It then parses the string into ulong IDs and passes them, with the parent
 * interaction's tuning instance key, to that generator.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using StandardContent.Interactions.Immediate;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Interfaces;
using Constructor.Utilities;
using StandardContent.PythonScripts;
using System.Collections.Generic;

namespace StandardContent.Interactions.Shared
{
    [AcceptedByElement(typeof(ImmediateInteraction))]
    public class AddInteractionToObjects : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The interaction will be added to an object via a script.");
        public override string GroupLabel { get; } = "Accessibility";
        public override string Label { get; } = "Add to Objects (Script)";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The default is one object ID; users may list several, separated by commas.
            schema.Add("Objects", new StringPlug("Object IDs (seperated by commas)")
            {
                DefaultValue = "14965"
            });
        }

        protected class BaseExportScript : ExportScript
        {
            protected override void Run()
            {
                PythonScriptManager.Current.AddGenerator(AddInteractionToObjectScript.I);

                Constructor.Elements.Element interactionElement = Compo.GetParentElement();
                // The cast requires the component to sit on an element whose plug is a TuningPlug,
                // which is where the interaction's instance key comes from.
                Constructor.Elements.TuningPlug plug = (Constructor.Elements.TuningPlug)interactionElement.Plug;

                AddInteractionToObjectScript.I.AddInteraction(this.GetUlongList(), 
                    plug.GetTuningInstanceKey(interactionElement));
            }

            /// <summary>
            /// Splits the Objects value on commas and keeps each piece that ulong.TryParse accepts,
            /// so spaces around IDs are allowed and unparseable pieces are dropped silently;
            /// "14965, 200,abc" gives [14965, 200].
            /// </summary>
            private List<ulong> GetUlongList()
            {
                string[] ids = this.Compo.GetValueAsString("Objects", true).Split(new[] { ',' });
                List<ulong> values = new List<ulong>();
                foreach (string id in ids)
                {
                    ulong value;
                    if (ulong.TryParse(id, out value))
                    {
                        values.Add(value);
                    }
                }
                return values;
            }
        }
    }
}
