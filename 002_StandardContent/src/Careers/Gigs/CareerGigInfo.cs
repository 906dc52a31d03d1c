/*
 * Holds a gig's Name, Description and Icon, and can only be attached to CareerGig elements. On
 * export it fills the tuning's display data with these three values. Each value goes in as the
 * enabled branch of its own variant.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Careers.Gigs
{
    /// <summary>
    /// The general gig info compound for this tuning plug.
    /// </summary>
    [AcceptedByElement(typeof(CareerGig))]
    public class CareerGigInfo : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Career Gig Info";

        public override string GroupLabel { get; } = "■ General";

        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Sets _display_data to its "enabled" branch and takes that tuple, so the three fields
            // below are written inside it rather than at the top level.
            var display_data = args.Tun.Set<TunableVariant>("_display_data", "enabled").Get<TunableTuple>("enabled");
            // Each display field is itself a variant switched to "enabled", whose basic value is
            // the matching component property.
            display_data.Set<TunableVariant>("instance_display_description", "enabled").Set<TunableBasic>("enabled", args.Compo.GetObject("Description", true));
            display_data.Set<TunableVariant>("instance_display_icon", "enabled").Set<TunableBasic>("enabled", args.Compo.GetObject("Icon", true));
            display_data.Set<TunableVariant>("instance_display_name", "enabled").Set<TunableBasic>("enabled", args.Compo.GetObject("Name", true));
        }

        protected override void OnSetup(PropSchema schema)
        {
            // These keys must match the names OnExport reads. "Name" is also the key
            // CareerGig.OnCreate fills with the element label.
            schema.Add("Name", new TextPlug("Name"));
            schema.Add("Description", new TextPlug("Description"));
            schema.Add("Icon", new ImagePlug());
        }
    }
}
