/*
 * Lets a venue type point at a ZoneDirector element and exports that reference as the venue's
 * "zone_director" tuning value. OnSetup and OnExport share the "Value" key.
 */
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Venues.ZoneDirectors;

namespace StandardContent.Venues.VenueTypes.General
{
    [AcceptedByElement(typeof(VenueType))]
    public class VenueZoneDirector
        : StandardCompoPlug
        , IExportableTuningCompo
    {
        #region Properties

        public override string Label => "Zone Director (Situations)";

        public override string Notice => "This controls the Sims that show up at the venue.";

        #endregion

        #region Methods

        public void OnExport(ExportScriptParams args,
            object parameter)
        {
            args.Tun.Set<TunableBasic>("zone_director", ((ScriptParams)args).Compo.GetObject("Value"));
        }
        protected override void OnSetup(PropSchema schema)
        {
            // Only ZoneDirector elements can be referenced, and the reference is auto-built.
            // Unlike the pie menu parent, no default input is given.
            schema.Add(new RefSchemaItemCreator("Value", typeof(ZoneDirector))
            {
                ShouldAutoBuild = true
            });
        }

        #endregion
    }
}
