/*
 * Career event component that restricts where the event can take place. It exports required_zone
 * as a random_lot with a single weight term, built from a list of venue references that can be
 * batch-added from the Venue preset directory.
 */
namespace StandardContent.Careers.Events.General
{
    using System.Collections.Generic;
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.HelpPages;
    using Constructor.Interfaces;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.Lists;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using Constructor.Utilities;

    [AcceptedByElement(typeof(CareerEvent))]
    public class CareerEventVenues : StandardCompoPlug, IExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Venues";

        public override string Label { get; } = "Allowed Venue Types";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Chooses the random_lot branch of required_zone and adds exactly one weight term, no
            // matter how many venues are listed.
            var tuning = args.Tun.Set<TunableVariant>("required_zone", "random_lot");
            var randomLot = tuning.Get<TunableTuple>("random_lot");
            var randomWeightTerms = randomLot.Get<TunableList>("random_weight_terms");
            var weightTerm = randomWeightTerms.Add<TunableTuple>();
            // Sets negate to True on the venue_type test, and pairs it with the forbid weight set
            // last.
            weightTerm.Set<TunableBasic>("negate", "True");
            var testTun = weightTerm.Set<TunableVariant>("test", "venue_type");
            var venueTypeTun = testTun.Get<TunableTuple>("venue_type");
            // Every listed venue goes into one compatible_venues list inside a single test, rather
            // than one term per venue.
            venueTypeTun.ListReferenceExportStrings("compatible_venues", args.Compo.GetCollection("Values"));
            weightTerm.Set<TunableVariant>("weight", "forbid");
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Rows can be added in bulk from the Venue preset directory. Each row's reference is
            // also limited to that directory through its PresetDir.
            schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions
            {
                BatchAddPresetDirectories = new List<string>
                {
                    "Venue"
                }
            }));
        }

        public class Value : ListValueComponentPlug
        {
            protected override void OnSetup(PropSchema schema)
            {
                // Unlike the loot references, no element type is given here; the only restriction
                // on what can be chosen is the Venue preset directory.
                schema.Add(new RefSchemaItemCreator("Value")
                {
                    PresetDir = "Venue"
                });
            }
        }
    }
}
