/*
 * Situation-schedule component for a zone director, whose entries go into a tuple chosen by
 * whichever zone director type component sits on the same element.
 */
using Constructor.Attributes;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.Immediate;
using StandardContent.Shared;
using StandardContent.Venues.ZoneDirectors.Types;
using System.Linq;

namespace StandardContent.Venues.ZoneDirectors.General
{
    [AcceptedByElement(typeof(ZoneDirector))]
    public class ZoneDirectorDesiredSituations : SituationSchedule
    {
        public override string GroupLabel { get; } = "General";

        protected override TunableTuple GetMainTuple(IScriptParams args)
        {
            // Takes the first component on the parent element that implements ZoneDirectorTypeBase
            // and lets its plug supply the tuple; with the simple scheduling type this is null.
            return ((ZoneDirectorTypeBase)CompoFinderUtil.GetComposThatImplement<ZoneDirectorTypeBase>(args.Compo.GetParentElement(), true).FirstOrDefault().Plug).GetSituationEntriesTuple(args);
        }
    }
}
