/*
 * Adds club-gathering tuning to a venue type. It marks the venue as allowed for clubs, turns on an
 * automatic gathering schedule with three fixed entries, and fills the gathering text variations
 * from a list the user edits. OnSetup declares a "Text" list whose items are the nested Value
 * plug, each holding one text property. OnExport walks that list and copies each item's "Value"
 * into the variations. The schedule is hard-coded: only the text list comes from the component's
 * properties.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts;
using Constructor.Components.Templates;
using Constructor.Utilities;

using Constructor.Tuning;
using Constructor.PropertyNodes.Plugs.Schemas;

namespace StandardContent.Venues.VenueTypes.General
{
    [AcceptedByElement(typeof(VenueType))]
    public class VenueClubGatheringInfo
        : StandardCompoPlug
        , IExportableTuningCompo
    {
        #region Properties

        public override string Label => "Club Gathering Info";

        #endregion

        #region Methods

        public void OnExport(ExportScriptParams args,
            object parameter)
        {
            args.Tun.Set<TunableBasic>("allowed_for_clubs", "True");

            // Setting the variant to "enabled" returns the variant itself. Its "enabled" tuple is
            // then read to reach the schedule_entries list that all three entries are added to.
            var gatherSieScheduleEnabled = args.Tun.Set<TunableVariant>("club_gathering_auto_spawn_schedule", "enabled");

            var gatherScheduleEntries = gatherSieScheduleEnabled.Get<TunableTuple>("enabled").Get<TunableList>("schedule_entries");

            // First schedule entry: all seven days, duration 4, and no start_time set here, so the
            // start hour is whatever the tuning leaves by default.
            var monSelected = gatherScheduleEntries.Add<TunableTuple>();
            var monSelectedData = monSelected.Get<TunableTuple>("club_gathering_data").Get<TunableList>("ideal_club_gatherings");

            // Each entry gets the same three ideal-gathering pairs, with x and y equal: (1,1),
            // (2,2), (3,3).
            var monIdeal0 = monSelectedData.Add<TunableTuple>();
            monIdeal0.Set<TunableBasic>("x", "1");
            monIdeal0.Set<TunableBasic>("y", "1");

            var monIdeal1 = monSelectedData.Add<TunableTuple>();
            monIdeal1.Set<TunableBasic>("x", "2");
            monIdeal1.Set<TunableBasic>("y", "2");

            var monIdeal2 = monSelectedData.Add<TunableTuple>();
            monIdeal2.Set<TunableBasic>("x", "3");
            monIdeal2.Set<TunableBasic>("y", "3");

            // Day keys use the "index NAME" form, 0 SUNDAY to 6 SATURDAY. Every one is set to
            // True, so this entry is available on all days.
            var tueSelectedDays = monSelected.Get<TunableTuple>("days_available");
            tueSelectedDays.Set<TunableBasic>("0 SUNDAY", "True");
            tueSelectedDays.Set<TunableBasic>("1 MONDAY", "True");
            tueSelectedDays.Set<TunableBasic>("2 TUESDAY", "True");
            tueSelectedDays.Set<TunableBasic>("3 WEDNESDAY", "True");
            tueSelectedDays.Set<TunableBasic>("4 THURSDAY", "True");
            tueSelectedDays.Set<TunableBasic>("5 FRIDAY", "True");
            tueSelectedDays.Set<TunableBasic>("6 SATURDAY", "True");

            monSelected.Set<TunableBasic>("duration", "4");

            // Second entry, built the same way as the first but with duration 7 and a start_time
            // hour of 13.
            var friSelected = gatherScheduleEntries.Add<TunableTuple>();
            var friSelectedData = friSelected.Get<TunableTuple>("club_gathering_data").Get<TunableList>("ideal_club_gatherings");

            var friIdeal0 = friSelectedData.Add<TunableTuple>();
            friIdeal0.Set<TunableBasic>("x", "1");
            friIdeal0.Set<TunableBasic>("y", "1");

            var friIdeal1 = friSelectedData.Add<TunableTuple>();
            friIdeal1.Set<TunableBasic>("x", "2");
            friIdeal1.Set<TunableBasic>("y", "2");

            var friIdeal2 = friSelectedData.Add<TunableTuple>();
            friIdeal2.Set<TunableBasic>("x", "3");
            friIdeal2.Set<TunableBasic>("y", "3");

            var friSelectedDays = friSelected.Get<TunableTuple>("days_available");
            friSelectedDays.Set<TunableBasic>("0 SUNDAY", "True");
            friSelectedDays.Set<TunableBasic>("1 MONDAY", "True");
            friSelectedDays.Set<TunableBasic>("2 TUESDAY", "True");
            friSelectedDays.Set<TunableBasic>("3 WEDNESDAY", "True");
            friSelectedDays.Set<TunableBasic>("4 THURSDAY", "True");
            friSelectedDays.Set<TunableBasic>("5 FRIDAY", "True");
            friSelectedDays.Set<TunableBasic>("6 SATURDAY", "True");

            friSelected.Set<TunableBasic>("duration", "7");
            friSelected.Get<TunableTuple>("start_time").Set<TunableBasic>("hour", "13");

            // Third entry, the same pattern again, with duration 11 and a start_time hour of 20.
            var satSelected = gatherScheduleEntries.Add<TunableTuple>();
            var satSelectedData = satSelected.Get<TunableTuple>("club_gathering_data").Get<TunableList>("ideal_club_gatherings");

            var satIdeal0 = satSelectedData.Add<TunableTuple>();
            satIdeal0.Set<TunableBasic>("x", "1");
            satIdeal0.Set<TunableBasic>("y", "1");

            var satIdeal1 = satSelectedData.Add<TunableTuple>();
            satIdeal1.Set<TunableBasic>("x", "2");
            satIdeal1.Set<TunableBasic>("y", "2");

            var satIdeal2 = satSelectedData.Add<TunableTuple>();
            satIdeal2.Set<TunableBasic>("x", "3");
            satIdeal2.Set<TunableBasic>("y", "3");

            var satSelectedDays = satSelected.Get<TunableTuple>("days_available");
            satSelectedDays.Set<TunableBasic>("0 SUNDAY", "True");
            satSelectedDays.Set<TunableBasic>("1 MONDAY", "True");
            satSelectedDays.Set<TunableBasic>("2 TUESDAY", "True");
            satSelectedDays.Set<TunableBasic>("3 WEDNESDAY", "True");
            satSelectedDays.Set<TunableBasic>("4 THURSDAY", "True");
            satSelectedDays.Set<TunableBasic>("5 FRIDAY", "True");
            satSelectedDays.Set<TunableBasic>("6 SATURDAY", "True");

            satSelected.Set<TunableBasic>("duration", "11");
            satSelected.Get<TunableTuple>("start_time").Set<TunableBasic>("hour", "20");

            // Chooses "enabled" on club_gathering_text, then "variation" on the inner variant, to
            // reach the variations list that receives the user's texts.
            var gatherTextCollection = args.Tun.Set<TunableVariant>("club_gathering_text", "enabled")
                .Set<TunableVariant>("enabled", "variation")
                .Get<TunableTuple>("variation")
                .Get<TunableList>("variations");
            // The cast to ScriptParams gives access to Compo. Items are added in collection order,
            // and an empty "Text" list leaves variations with no entries.
            foreach (var item in ((ScriptParams)args).Compo.GetComposInCollection("Text"))
            {
                gatherTextCollection.AddItemFromProperty<TunableBasic>(item.GetObject("Value"));
            }
        }
        protected override void OnSetup(PropSchema schema)
        {
            // The list is auto-built and holds Value items; OnExport reads it back by the same
            // "Text" key.
            schema.Add("Text", ListPlug.Create(typeof(Value), new ListPlugBuildOptions
            {
                ShouldAutoBuild = true
            }));
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// One entry of the "Text" list, holding a single message string.
        /// </summary>
        public class Value
            : ListValueComponentPlug
        {
            #region Methods

            /// <summary>
            /// The row label is the item's own text, so the list shows the messages themselves.
            /// </summary>
            protected override string GenerateLabel(Component component)
            {
                return PropGetter.GetValueAsString(component, "Value");
            }
            protected override void OnSetup(PropSchema schema)
            {
                // New items start with this message, which is exported as-is unless the user edits
                // it.
                schema.Add("Value", new TextPlug("Value")
                {
                    DefaultValue = "Hey, wanna hang out?"
                });
            }

            #endregion
        }

        #endregion
    }
}
