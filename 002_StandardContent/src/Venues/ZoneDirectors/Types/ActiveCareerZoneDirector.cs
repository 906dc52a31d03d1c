/*
 * Zone director type for active careers. It adds a Career reference property, whose notice says it
 * feeds coworker tooltips, and hands situation-schedule components the desired_situations tuple of
 * the tuning being exported.
 */
using Constructor.Attributes;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Venues.ZoneDirectors.Types
{
    [AcceptedByElement(typeof(ZoneDirector))]
    public class ActiveCareerZoneDirector : ZoneDirectorTypeBase
    {
        public override string Label { get; } = "Active Career Zone Director";
        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;
        public override string GroupLabel { get; } = "■ Types (Only One Allowed)";

        public override TunableTuple GetSituationEntriesTuple(IScriptParams args)
        {
            // The cast treats the params as export params, since only they carry the tuning that
            // holds desired_situations.
            return ((ExportScriptParams)args).Tun.Get<TunableTuple>("desired_situations");
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Career", typeof(StandardContent.Careers.Base.Career))
            {
                Mode = RefSchemaItemCreator.TypeMode.NoNewElements,
                Notice = "This will be used for coworker tooltips.",
                DefaultType = RefTypes.Input
            });
        }
    }
}
