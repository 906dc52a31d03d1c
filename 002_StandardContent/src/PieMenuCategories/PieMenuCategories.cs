/*
 * Defines a pie menu category tuning element and the two components it accepts, an icon and a
 * display name. On export the element opens a SimData handler on its own data file and passes it,
 * with the tuning, to each component's export script. Each script sets a tuning value and writes a
 * field into that shared handler. The element then queues the handler's stream as a resource, so
 * the order is always components first, then queueing.
 */
using Constructor;
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Attributes;

namespace StandardContent.PieMenuCategories
{
    [AcceptedByElement(typeof(PieMenuCategory))]
    public class PieMenuCategoryIcon : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Icon";
        /// <summary>
        /// Stores the chosen image twice: as the "_icon" tuning value and, through the image plug,
        /// as a key written into SimData.
        /// </summary>
        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                Tuning.Set<TunableBasic>("_icon", Compo.GetObject("Value"));

                // The same "Value" object is read again so the image plug can turn it into the
                // value that SimData stores.
                ObjectProp objectProp = Compo.GetObject("Value");

                SimDataHandler.WriteTGI(80, objectProp.GetPlug<ImagePlug>().GetTunableValue(objectProp));
            }
        }
        /// <summary>
        /// Returns a new script on each call; the component and parameter arguments go unused here.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Value", new ImagePlug { Label = "Icon" });
        }
    }

    [AcceptedByElement(typeof(PieMenuCategory))]
    public class PieMenuCategoryName : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Category Name";
        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                Tuning.Set<TunableBasic>("_display_name", Compo.GetObject("Value"));
                // The SimData field holds the text's string table key; when the table returns no
                // key, GetValueOrDefault writes the key type's default instead.
                SimDataHandler.Write(68, STBLManager.I.GetKey(Compo.GetObject("Value")).GetValueOrDefault());
            }
        }
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Value", new TextPlug("Value"));
        }
    }

    /// <summary>
    /// This defines a sub-menu element that appears in a parents pie menu
    /// </summary>
    public class PieMenuCategory : TuningPlug
    {
        public override List<string> PresetDirs { get; } = new List<string>() { "PieMenuCategory" };
        public override string GroupLabel { get; } = "Subordinate Types";
        public override string Label { get; } = "Pie Menu Category";

        /// <summary>
        /// Left empty, so a new category starts with no components.
        /// </summary>
        public override void OnCreate(Element element, bool isGenerated)
        {
        }

        protected override void OnBuild(Element element)
        {
            element.Invoke();
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            // This one handler collects every SimData field the components write during
            // ExportComponents.
            SimDataHandler simDataHandler = new SimDataHandler("SimData/PieMenuCategory.data");

            element.ExportComponents(tuning, simDataHandler);

            // Must run after ExportComponents, or the queued stream would lack the components'
            // fields. The resource is keyed by the tuning's instance key and a 24-bit FNV hash of
            // its instance type.
            ExportManager.Current.QueueTGIResource(simDataHandler.Stream, 1415235194u, tuning.InstanceKey, FNVHasher.FNV24(tuning.InstanceType));
        }

        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;

        protected override TuningTypeInfo GetTuningTypeInfo(Element element) => new TuningTypeInfo()
        {
            Module = "interactions.pie_menu_category",
            Class = "PieMenuCategory",
            InstanceType = "pie_menu_category"
        };
    }
}
