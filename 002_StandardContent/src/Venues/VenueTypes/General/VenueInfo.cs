/*
 * Exports a venue's name, description, icon and travel-interaction names into both the tuning and
 * the SimData. OnSetup declares five properties, and OnExport reads them back by the same keys.
 * The Name text goes to two tuning fields and its string-table key to two SimData offsets. The
 * description key and the icon TGI each go to one SimData offset.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Scripts;
using System.Collections.Generic;
using Constructor.Utilities;
using Constructor.Tuning;
using Constructor.PropertyNodes.Plugs.Schemas;

namespace StandardContent.Venues.VenueTypes.General
{
    [AcceptedByElement(typeof(VenueType))]
    public class VenueInfo
        : StandardCompoPlug
        , IExportableTuningCompo
    {
        #region Properties

        public override string Label => "Venue Info";

        #endregion

        #region Methods

        public void OnExport(ExportScriptParams args,
            object parameter)
        {
            // Both display_name and display_name_incomplete take the same Name text; this
            // component has no separate incomplete name.
            args.Tun.Set<TunableBasic>("display_name", ((ScriptParams)args).Compo.GetObject("Name"));
            args.Tun.Set<TunableBasic>("display_name_incomplete", ((ScriptParams)args).Compo.GetObject("Name"));

            args.Tun.Set<TunableBasic>("venue_description", ((ScriptParams)args).Compo.GetObject("Description"));

            args.Tun.Set<TunableBasic>("venue_icon", ((ScriptParams)args).Compo.GetObject("Icon"));

            args.Tun.Set<TunableBasic>("travel_interaction_name", ((ScriptParams)args).Compo.GetObject("TravelInteractionName"));

            args.Tun.Set<TunableBasic>("travel_with_interaction_name", ((ScriptParams)args).Compo.GetObject("TravelWithInteractionName"));

            // STBLManager.I.GetKey looks up the string-table key for the text. GetValueOrDefault
            // writes the type's default when no key is found, so a missing entry does not throw
            // here. Offsets mix hex and decimal: 0x10C is 268 and 0x110 is 272, ahead of 368 and
            // 384.
            args.SimDataHandler.Write(0x10C, STBLManager.I.GetKey(((ScriptParams)args).Compo.GetObject("Name")).GetValueOrDefault());

            args.SimDataHandler.Write(0x110, STBLManager.I.GetKey(((ScriptParams)args).Compo.GetObject("Name")).GetValueOrDefault());

            args.SimDataHandler.Write(368, STBLManager.I.GetKey(((ScriptParams)args).Compo.GetObject("Description")).GetValueOrDefault());

            var icon = ((ScriptParams)args).Compo.GetObject("Icon");

            // The icon property's own ImagePlug converts it to a TGI value, which WriteTGI stores
            // at offset 384.
            args.SimDataHandler.WriteTGI(384, icon.GetPlug<ImagePlug>().GetTunableValue(icon));
        }
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Name", new TextPlug("Name"));
            // Multi-line because venue descriptions can run longer than the single-line name.
            schema.Add("Description", new TextPlug("Description")
            {
                IsMultiLine = true
            });
            schema.Add("Icon", new ImagePlug
            {
                Label = "Icon"
            });
            // Both travel names have defaults, so they export even if the user never edits them.
            schema.Add("TravelInteractionName", new TextPlug("Travel Interaction Name")
            {
                DefaultValue = "Visit Custom Venue"
            });
            schema.Add("TravelWithInteractionName", new TextPlug("Travel With Interaction Name")
            {
                DefaultValue = "Visit Custom Venue..."
            });
        }

        #endregion
    }
}
