/*
 * Base for zone director type components, each of which says which tuple, if any, receives
 * situation entries.
 */
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Tuning;

namespace StandardContent.Venues.ZoneDirectors.Types
{
    public abstract class ZoneDirectorTypeBase : StandardCompoPlug
    {
        public abstract TunableTuple GetSituationEntriesTuple(IScriptParams args);
    }
}
