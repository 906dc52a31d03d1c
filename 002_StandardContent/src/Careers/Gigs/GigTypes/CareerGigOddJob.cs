/*
 * Builds the tuning data for an odd-job career gig and declares the editable properties that feed
 * it. OnSetup registers named properties. OnExport walks args.Tun and writes a fixed tree of
 * variants, lists and tuples, mixing literal values with notification texts, recommended skill,
 * tip data and an optional description from a sibling CareerGigInfo component. OnBuild generates a
 * hidden drama node element, links it back to the gig's parent element and copies Bucket and Level
 * into it. The three methods share nothing but property names matched as strings, so a renamed
 * property must be renamed in every place that reads it.
 */
using Constructor.Scripts;
using Constructor.Components;
using Constructor.Attributes;
using Constructor.Tuning;
using StandardContent.Careers.Gigs.DramaNode;
using Constructor.Interfaces;
using Constructor.Utilities;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.HelpPages;
using Constructor.Registry;

namespace StandardContent.Careers.Gigs.GigTypes
{
    /// <summary>
    /// The attribute ties this plug to CareerGig elements. The class both exports tuning through
    /// IExportableTuningCompo and defines its own schema and build step through the
    /// StandardCompoPlug overrides below. Property names are plain strings in OnSetup, in the
    /// PropGetter reads of OnExport and in the copies of OnBuild, so a spelling mismatch between
    /// them fails silently.
    /// </summary>
    [AcceptedByElement(typeof(CareerGig), 0)]
    public class CareerGigOddJob : StandardCompoPlug, IExportableTuningCompo
    {
        /// <summary>
        /// Writes the whole gig tuning into args.Tun in one straight pass and takes user-facing
        /// values from args.Compo by property name. Only two parts are conditional:
        /// customer_description depends on a sibling CareerGigInfo component, and
        /// recommended_skill_tuning depends on RecommendedSkillLevel being non-zero. Each Add call
        /// appends a new entry, so the order of the statements is the order of the entries in every
        /// written list.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter)
        {
            // The career reference and the hex strings in this method are fixed literals. They are
            // the same for every odd job exported through this plug, and no schema property can
            // change them.
            args.Tun.Set<TunableBasic>("career", "207004", null);
            // Optional fields are written in two steps: Set on the variant selects its "enabled"
            // branch, then a value is set under that same branch name. Most optional fields below
            // repeat this pattern.
            TunableVariant disabled_tooltip_var = args.Tun.Set<TunableVariant>("disabled_tooltip", "enabled", null);
            disabled_tooltip_var.Set<TunableBasic>("enabled", "0xAEADE0DC", null);
            TunableVariant end_of_gig_demotion_text_var = args.Tun.Set<TunableVariant>("end_of_gig_demotion_text", "enabled", null);
            end_of_gig_demotion_text_var.Set<TunableBasic>("enabled", "0xEDBB855", null);
            // end_of_gig_notifications is a keyed list with one tuple per outcome, in the order
            // CANCELED, CRITICAL_FAILURE, FAILURE, GREAT_SUCCESS, SUCCESS. Each value tuple holds
            // a text variant on its "single" branch and a title variant on its "enabled" branch.
            TunableVariant end_of_gig_notifications_var = args.Tun.Set<TunableVariant>("end_of_gig_notifications", "enabled", null);
            TunableList end_of_gig_notifications_var_ListA_enabled = end_of_gig_notifications_var.Get<TunableList>("enabled");
            TunableTuple tp37 = end_of_gig_notifications_var_ListA_enabled.Add<TunableTuple>();
            // CANCELED differs from the four outcomes after it: its text is a fixed hex string,
            // not a schema property, so no notification field in OnSetup changes it.
            tp37.Set<TunableEnum>("key", "CANCELED");
            TunableTuple tt38 = tp37.Get<TunableTuple>("value");
            TunableVariant cancele_var = tt38.Set<TunableVariant>("text", "single");
            cancele_var.Set<TunableBasic>("single", "0xDA20A06E");
            // Every notification title in this list is a fixed hex string, so only the body text
            // of the four non-cancel outcomes can be edited.
            TunableVariant tv40 = tt38.Set<TunableVariant>("title", "enabled");
            tv40.Set<TunableBasic>("enabled", "0x7EEE1376");
            TunableTuple tp41 = end_of_gig_notifications_var_ListA_enabled.Add<TunableTuple>();
            tp41.Set<TunableEnum>("key", "CRITICAL_FAILURE");
            TunableTuple tt42 = tp41.Get<TunableTuple>("value");
            TunableVariant crite_var = tt42.Set<TunableVariant>("text", "single");
            // The text comes from the CriticalFailureNotification property, whose default in
            // OnSetup ends with the {7.String} token. Every property read in this file passes true
            // as the third argument to GetObject.
            crite_var.Set<TunableBasic>("single", PropGetter.GetObject(args.Compo, "CriticalFailureNotification", true));
            TunableVariant tv44 = tt42.Set<TunableVariant>("title", "enabled");
            tv44.Set<TunableBasic>("enabled", "0x561A7D3E");
            TunableTuple tp45 = end_of_gig_notifications_var_ListA_enabled.Add<TunableTuple>();
            tp45.Set<TunableEnum>("key", "FAILURE");
            TunableTuple tt46 = tp45.Get<TunableTuple>("value");
            TunableVariant failur_var = tt46.Set<TunableVariant>("text", "single");
            // Same shape as the CRITICAL_FAILURE entry, but it reads FailureNotification. The
            // GREAT_SUCCESS and SUCCESS tuples below read GreatSuccessNotification and
            // SuccessNotification, and each is paired with its own fixed title string.
            failur_var.Set<TunableBasic>("single", PropGetter.GetObject(args.Compo, "FailureNotification", true));
            TunableVariant tv48 = tt46.Set<TunableVariant>("title", "enabled");
            tv48.Set<TunableBasic>("enabled", "0xCBD2A3C1");
            TunableTuple tp49 = end_of_gig_notifications_var_ListA_enabled.Add<TunableTuple>();
            tp49.Set<TunableEnum>("key", "GREAT_SUCCESS");
            TunableTuple tt50 = tp49.Get<TunableTuple>("value");
            TunableVariant great__var = tt50.Set<TunableVariant>("text", "single");
            great__var.Set<TunableBasic>("single", PropGetter.GetObject(args.Compo, "GreatSuccessNotification", true));
            TunableVariant tv52 = tt50.Set<TunableVariant>("title", "enabled");
            tv52.Set<TunableBasic>("enabled", "0x9BE93F48");
            TunableTuple tp53 = end_of_gig_notifications_var_ListA_enabled.Add<TunableTuple>();
            tp53.Set<TunableEnum>("key", "SUCCESS");
            TunableTuple tt54 = tp53.Get<TunableTuple>("value");
            TunableVariant succes_var2 = tt54.Set<TunableVariant>("text", "single");
            succes_var2.Set<TunableBasic>("single", PropGetter.GetObject(args.Compo, "SuccessNotification", true));
            TunableVariant tv56 = tt54.Set<TunableVariant>("title", "enabled");
            tv56.Set<TunableBasic>("enabled", "0xE27D01CF");
            // The promotion text, like the demotion text above, uses a fixed string on the enabled
            // branch and has no matching schema property.
            TunableVariant end_of_gig_promotion_text_var = args.Tun.Set<TunableVariant>("end_of_gig_promotion_text", "enabled", null);
            end_of_gig_promotion_text_var.Set<TunableBasic>("enabled", "0xF6482723");
            args.Tun.Set<TunableBasic>("gig_picker_localization_format", "0x888647E2", null);
            // gig_prep_time is written as 0 days and 0 hours, so no preparation span is tuned
            // ahead of the gig.
            TunableTuple tt_gig_prep_time = args.Tun.Get<TunableTuple>("gig_prep_time");
            tt_gig_prep_time.Set<TunableBasic>("days", "0", null);
            tt_gig_prep_time.Set<TunableBasic>("hours", "0", null);
            // gig_time gets thirteen schedule entries of the same shape: all seven day keys set to
            // True, duration 4, and a start_time hour. The hours are written in the order 8, 10,
            // 12, 14, 16, 18, then 9, 11, 13, 15, 17, 19, 20. The list therefore holds every whole
            // start hour from 8 to 20 exactly once, but not in numeric order.
            TunableTuple tt_gig_time = args.Tun.Get<TunableTuple>("gig_time");
            TunableList tt_gig_time_ListA_schedule_entries = tt_gig_time.Get<TunableList>("schedule_entries");
            TunableTuple tp71 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available = tp71.Get<TunableTuple>("days_available");
            // Day keys carry their index prefix, "0 SUNDAY" through "6 SATURDAY", and are matched
            // as plain strings. Changing the days of one entry means editing all seven Set calls
            // in that entry's block.
            tt_days_available.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available.Set<TunableBasic>("6 SATURDAY", "True", null);
            // Only the hour field of start_time is written. The first entry, for example, gets
            // duration 4 and start hour 8, and any other start_time fields keep whatever the tuple
            // holds when no value is set.
            tp71.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time79 = tp71.Get<TunableTuple>("start_time");
            tt_start_time79.Set<TunableBasic>("hour", "8", null);
            TunableTuple tp81 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available84 = tp81.Get<TunableTuple>("days_available");
            tt_days_available84.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available84.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available84.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available84.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available84.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available84.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available84.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp81.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time94 = tp81.Get<TunableTuple>("start_time");
            tt_start_time94.Set<TunableBasic>("hour", "10", null);
            TunableTuple tp103 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available106 = tp103.Get<TunableTuple>("days_available");
            tt_days_available106.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available106.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available106.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available106.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available106.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available106.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available106.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp103.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time116 = tp103.Get<TunableTuple>("start_time");
            tt_start_time116.Set<TunableBasic>("hour", "12", null);
            TunableTuple tp125 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available128 = tp125.Get<TunableTuple>("days_available");
            tt_days_available128.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available128.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available128.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available128.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available128.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available128.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available128.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp125.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time138 = tp125.Get<TunableTuple>("start_time");
            tt_start_time138.Set<TunableBasic>("hour", "14", null);
            TunableTuple tp147 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available150 = tp147.Get<TunableTuple>("days_available");
            tt_days_available150.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available150.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available150.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available150.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available150.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available150.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available150.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp147.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time160 = tp147.Get<TunableTuple>("start_time");
            tt_start_time160.Set<TunableBasic>("hour", "16", null);
            TunableTuple tp169 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available172 = tp169.Get<TunableTuple>("days_available");
            tt_days_available172.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available172.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available172.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available172.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available172.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available172.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available172.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp169.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time182 = tp169.Get<TunableTuple>("start_time");
            tt_start_time182.Set<TunableBasic>("hour", "18", null);
            // The odd start hours begin here, with 9 first. To add a slot, copy a whole block,
            // including its seven day keys, and append it with another Add on the schedule list.
            TunableTuple tp191 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available194 = tp191.Get<TunableTuple>("days_available");
            tt_days_available194.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available194.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available194.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available194.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available194.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available194.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available194.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp191.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time204 = tp191.Get<TunableTuple>("start_time");
            tt_start_time204.Set<TunableBasic>("hour", "9", null);
            TunableTuple tp213 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available216 = tp213.Get<TunableTuple>("days_available");
            tt_days_available216.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available216.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available216.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available216.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available216.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available216.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available216.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp213.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time226 = tp213.Get<TunableTuple>("start_time");
            tt_start_time226.Set<TunableBasic>("hour", "11", null);
            TunableTuple tp235 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available238 = tp235.Get<TunableTuple>("days_available");
            tt_days_available238.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available238.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available238.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available238.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available238.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available238.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available238.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp235.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time248 = tp235.Get<TunableTuple>("start_time");
            tt_start_time248.Set<TunableBasic>("hour", "13", null);
            TunableTuple tp257 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available260 = tp257.Get<TunableTuple>("days_available");
            tt_days_available260.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available260.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available260.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available260.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available260.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available260.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available260.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp257.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time270 = tp257.Get<TunableTuple>("start_time");
            tt_start_time270.Set<TunableBasic>("hour", "15", null);
            TunableTuple tp279 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available282 = tp279.Get<TunableTuple>("days_available");
            tt_days_available282.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available282.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available282.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available282.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available282.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available282.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available282.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp279.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time292 = tp279.Get<TunableTuple>("start_time");
            tt_start_time292.Set<TunableBasic>("hour", "17", null);
            TunableTuple tp301 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available304 = tp301.Get<TunableTuple>("days_available");
            tt_days_available304.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available304.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available304.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available304.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available304.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available304.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available304.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp301.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time314 = tp301.Get<TunableTuple>("start_time");
            tt_start_time314.Set<TunableBasic>("hour", "19", null);
            // This last entry starts at hour 20, the latest start hour in the list. It keeps the
            // same duration of 4 as every other entry.
            TunableTuple tp323 = tt_gig_time_ListA_schedule_entries.Add<TunableTuple>();
            TunableTuple tt_days_available326 = tp323.Get<TunableTuple>("days_available");
            tt_days_available326.Set<TunableBasic>("0 SUNDAY", "True", null);
            tt_days_available326.Set<TunableBasic>("1 MONDAY", "True", null);
            tt_days_available326.Set<TunableBasic>("2 TUESDAY", "True", null);
            tt_days_available326.Set<TunableBasic>("3 WEDNESDAY", "True", null);
            tt_days_available326.Set<TunableBasic>("4 THURSDAY", "True", null);
            tt_days_available326.Set<TunableBasic>("5 FRIDAY", "True", null);
            tt_days_available326.Set<TunableBasic>("6 SATURDAY", "True", null);
            tp323.Set<TunableBasic>("duration", "4", null);
            TunableTuple tt_start_time336 = tp323.Get<TunableTuple>("start_time");
            tt_start_time336.Set<TunableBasic>("hour", "20", null);
            // initial_result_based_career_performance maps each outcome to a fixed number:
            // CRITICAL_FAILURE 1, FAILURE 6, GREAT_SUCCESS 31, SUCCESS 16. The keys follow the
            // alphabetical order used by every outcome-keyed list in this method. Unlike
            // result_based_career_performance further down, none of these values is negative.
            TunableVariant initi_var2 = args.Tun.Set<TunableVariant>("initial_result_based_career_performance", "enabled", null);
            TunableList initi_var2_ListA_enabled = initi_var2.Get<TunableList>("enabled");
            TunableTuple tp347 = initi_var2_ListA_enabled.Add<TunableTuple>();
            tp347.Set<TunableEnum>("key", "CRITICAL_FAILURE");
            tp347.Set<TunableBasic>("value", "1", null);
            TunableTuple tp349 = initi_var2_ListA_enabled.Add<TunableTuple>();
            tp349.Set<TunableEnum>("key", "FAILURE");
            tp349.Set<TunableBasic>("value", "6", null);
            TunableTuple tp351 = initi_var2_ListA_enabled.Add<TunableTuple>();
            tp351.Set<TunableEnum>("key", "GREAT_SUCCESS");
            tp351.Set<TunableBasic>("value", "31", null);
            TunableTuple tp353 = initi_var2_ListA_enabled.Add<TunableTuple>();
            tp353.Set<TunableEnum>("key", "SUCCESS");
            tp353.Set<TunableBasic>("value", "16", null);
            // negative_mood_tuning stores failure_chance as the text "33.33". It also stores a
            // whitelist of sixteen numeric references, which are written as literal strings, one
            // Add each, in the order shown.
            TunableTuple tt_negati_mood_tuning_Y355 = args.Tun.Get<TunableTuple>("negative_mood_tuning");
            tt_negati_mood_tuning_Y355.Set<TunableBasic>("failure_chance", "33.33", null);
            // The chain selects the "enabled" branch of the whitelist variant inside
            // negative_mood_test and returns that branch's list, so the Add calls that follow fill
            // the branch directly.
            TunableList negati_var_ListA_whitelist = tt_negati_mood_tuning_Y355.Get<TunableTuple>("negative_mood_test").Set<TunableVariant>("whitelist", "enabled").Get<TunableList>("enabled");
            negati_var_ListA_whitelist.Add<TunableBasic>("12831");
            negati_var_ListA_whitelist.Add<TunableBasic>("12840");
            negati_var_ListA_whitelist.Add<TunableBasic>("12827");
            negati_var_ListA_whitelist.Add<TunableBasic>("27321");
            negati_var_ListA_whitelist.Add<TunableBasic>("27323");
            negati_var_ListA_whitelist.Add<TunableBasic>("27320");
            negati_var_ListA_whitelist.Add<TunableBasic>("12829");
            negati_var_ListA_whitelist.Add<TunableBasic>("12832");
            negati_var_ListA_whitelist.Add<TunableBasic>("27155");
            negati_var_ListA_whitelist.Add<TunableBasic>("27154");
            negati_var_ListA_whitelist.Add<TunableBasic>("12853");
            negati_var_ListA_whitelist.Add<TunableBasic>("12847");
            negati_var_ListA_whitelist.Add<TunableBasic>("12858");
            negati_var_ListA_whitelist.Add<TunableBasic>("12856");
            negati_var_ListA_whitelist.Add<TunableBasic>("12857");
            negati_var_ListA_whitelist.Add<TunableBasic>("12855");
            // Everything written through ttEnabled367 goes into the "enabled" tuple of
            // odd_job_tuning: the customer description, the gratuity bullet text, the two gratuity
            // tables and the description flag.
            TunableTuple ttEnabled367 = args.Tun.Set<TunableVariant>("odd_job_tuning", "enabled")
                    .Get<TunableTuple>("enabled");
            // GetSibling looks up a CareerGigInfo component beside this one. When none is found,
            // compo361 is null and customer_description is not written at all, but
            // use_customer_description_as_gig_description further down is still set to True.
            Component compo361 = args.Compo.GetSibling(true, CompoPlugReg.Get<CareerGigInfo>());
            if (compo361 != null)
            {
                ttEnabled367.Set<TunableBasic>("customer_description", PropGetter.GetObject(compo361, "Description", true));
            }
            // The gratuity bullet text is a fixed hex string on the enabled branch. No schema
            // property changes it.
            TunableVariant gig_gr_var2 = ttEnabled367.Set<TunableVariant>("gig_gratuity_bullet_point_text", "enabled", null);
            gig_gr_var2.Set<TunableBasic>("enabled", "0xFFBFD13", null);
            // In result_based_gig_gratuity_chance_multipliers, CRITICAL_FAILURE and FAILURE get
            // base_value 0. GREAT_SUCCESS is added with its key and no value fields. SUCCESS gets
            // base_value 0.25 plus four multipliers chosen by relationship score.
            TunableList result_var5 = ttEnabled367.Get<TunableList>("result_based_gig_gratuity_chance_multipliers");
            TunableTuple tp379 = result_var5.Add<TunableTuple>();
            tp379.Set<TunableEnum>("key", "CRITICAL_FAILURE");
            tp379.Get<TunableTuple>("value").Set<TunableBasic>("base_value", "0", null);
            TunableTuple tp381 = result_var5.Add<TunableTuple>();
            tp381.Set<TunableEnum>("key", "FAILURE");
            tp381.Get<TunableTuple>("value").Set<TunableBasic>("base_value", "0", null);
            TunableTuple tp383 = result_var5.Add<TunableTuple>();
            tp383.Set<TunableEnum>("key", "GREAT_SUCCESS");
            TunableTuple tp385 = result_var5.Add<TunableTuple>();
            tp385.Set<TunableEnum>("key", "SUCCESS");
            TunableTuple tt_value386 = tp385.Get<TunableTuple>("value");
            tt_value386.Set<TunableBasic>("base_value", "0.25", null);
            // The SUCCESS multipliers depend on relationship score intervals that form four bands:
            // 40 and above gives 2, 0 to 39 gives 1.33, -49 to -1 gives 0.5, and -50 and below
            // gives 0. For whole-number scores the bands meet without gaps or overlap. A score of
            // 25, for example, matches only the 0 to 39 band and so the 1.33 entry.
            TunableList result_var2 = tt_value386.Get<TunableList>("multipliers");
            TunableTuple tp388 = result_var2.Add<TunableTuple>();
            tp388.Set<TunableBasic>("multiplier", "2", null);
            // Each multiplier's tests list gets one inner list holding one relationship variant.
            // This chain builds that nesting and returns the relationship tuple, where the score
            // interval and track are then set.
            TunableTuple tt_relati394 = tp388.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var = tt_relati394.Get<TunableTuple>("relationship_score_interval");
            // The top band writes only lower_bound, so the interval stays open above 40.
            relati_var.Set<TunableBasic>("lower_bound", "40", null);
            tt_relati394.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp399 = result_var2.Add<TunableTuple>();
            tp399.Set<TunableBasic>("multiplier", "1.33", null);
            TunableTuple tt_relati405 = tp399.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var2 = tt_relati405.Get<TunableTuple>("relationship_score_interval");
            // The second band closes both ends, 0 to 39, so it starts exactly one below the lower
            // bound of the top band.
            relati_var2.Set<TunableBasic>("lower_bound", "0", null);
            relati_var2.Set<TunableBasic>("upper_bound", "39", null);
            tt_relati405.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp410 = result_var2.Add<TunableTuple>();
            tp410.Set<TunableBasic>("multiplier", "0.5", null);
            TunableTuple tt_relati416 = tp410.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var3 = tt_relati416.Get<TunableTuple>("relationship_score_interval");
            // The third band runs from -49 to -1 and ends one below the second band's lower bound
            // of 0.
            relati_var3.Set<TunableBasic>("lower_bound", "-49", null);
            relati_var3.Set<TunableBasic>("upper_bound", "-1", null);
            tt_relati416.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp421 = result_var2.Add<TunableTuple>();
            tp421.Set<TunableBasic>("multiplier", "0", null);
            TunableTuple tt_relati427 = tp421.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            // The bottom band writes only upper_bound -50, so the interval stays open below it.
            // Its multiplier of 0 is the smallest in this set.
            TunableTuple relati_var4 = tt_relati427.Get<TunableTuple>("relationship_score_interval");
            relati_var4.Set<TunableBasic>("upper_bound", "-50", null);
            // result_based_gig_gratuity_multipliers has entries for GREAT_SUCCESS and SUCCESS
            // only, with base values 0.1 and 0.05. Each gets four career_level tests with
            // multipliers 2, 3, 4 and 5. The pairing of level reference to multiplier is the same
            // in both: 209809 with 2, 209810 with 3, 209807 with 4, 209808 with 5.
            TunableList result_var3 = ttEnabled367.Get<TunableList>("result_based_gig_gratuity_multipliers");
            TunableTuple tp428 = result_var3.Add<TunableTuple>();
            tp428.Set<TunableEnum>("key", "GREAT_SUCCESS");
            TunableTuple tt_value429 = tp428.Get<TunableTuple>("value");
            tt_value429.Set<TunableBasic>("base_value", "0.1", null);
            TunableList result_var6 = tt_value429.Get<TunableList>("multipliers");
            TunableTuple tp430 = result_var6.Add<TunableTuple>();
            tp430.Set<TunableBasic>("multiplier", "2", null);
            // The chain goes from tests to an inner list, to a career_test variant, to test_type
            // set to "career_level", and returns the career_level tuple. The next line stores the
            // level reference in it. The four blocks in each table differ only in multiplier and
            // reference.
            TunableTuple tt_level445 = tp430.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("career_test")
                    .Get<TunableTuple>("career_test")
                    .Set<TunableVariant>("test_type", "career_level")
                    .Get<TunableTuple>("career_level");
            tt_level445.Set<TunableBasic>("career_level", "209809", null);
            TunableTuple tp446 = result_var6.Add<TunableTuple>();
            tp446.Set<TunableBasic>("multiplier", "3", null);
            TunableTuple tt_level462 = tp446.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("career_test")
                    .Get<TunableTuple>("career_test")
                    .Set<TunableVariant>("test_type", "career_level")
                    .Get<TunableTuple>("career_level");
            tt_level462.Set<TunableBasic>("career_level", "209810", null);
            TunableTuple tp463 = result_var6.Add<TunableTuple>();
            tp463.Set<TunableBasic>("multiplier", "4", null);
            TunableTuple tt_level479 = tp463.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("career_test")
                    .Get<TunableTuple>("career_test")
                    .Set<TunableVariant>("test_type", "career_level")
                    .Get<TunableTuple>("career_level");
            tt_level479.Set<TunableBasic>("career_level", "209807", null);
            TunableTuple tp480 = result_var6.Add<TunableTuple>();
            tp480.Set<TunableBasic>("multiplier", "5", null);
            TunableTuple tt_level496 = tp480.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("career_test")
                    .Get<TunableTuple>("career_test")
                    .Set<TunableVariant>("test_type", "career_level")
                    .Get<TunableTuple>("career_level");
            tt_level496.Set<TunableBasic>("career_level", "209808", null);
            // SUCCESS repeats the GREAT_SUCCESS shape with half its base value, 0.05 instead of
            // 0.1. Its references and multipliers are the same as above, so changing one table
            // without the other makes the two differ.
            TunableTuple tp497 = result_var3.Add<TunableTuple>();
            tp497.Set<TunableEnum>("key", "SUCCESS");
            TunableTuple tt_value498 = tp497.Get<TunableTuple>("value");
            tt_value498.Set<TunableBasic>("base_value", "0.05", null);
            TunableList result_var4 = tt_value498.Get<TunableList>("multipliers");
            TunableTuple tp500 = result_var4.Add<TunableTuple>();
            tp500.Set<TunableBasic>("multiplier", "2", null);
            TunableTuple tt_level505 = tp500.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("career_test")
                    .Get<TunableTuple>("career_test")
                    .Set<TunableVariant>("test_type", "career_level")
                    .Get<TunableTuple>("career_level");
            tt_level505.Set<TunableBasic>("career_level", "209809", null);
            TunableTuple tp506 = result_var4.Add<TunableTuple>();
            tp506.Set<TunableBasic>("multiplier", "3", null);
            TunableTuple tt_level512 = tp506.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("career_test")
                    .Get<TunableTuple>("career_test")
                    .Set<TunableVariant>("test_type", "career_level")
                    .Get<TunableTuple>("career_level");
            tt_level512.Set<TunableBasic>("career_level", "209810", null);
            TunableTuple tp513 = result_var4.Add<TunableTuple>();
            tp513.Set<TunableBasic>("multiplier", "4", null);
            TunableTuple tt_level519 = tp513.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("career_test")
                    .Get<TunableTuple>("career_test")
                    .Set<TunableVariant>("test_type", "career_level")
                    .Get<TunableTuple>("career_level");
            tt_level519.Set<TunableBasic>("career_level", "209807", null);
            TunableTuple tp520 = result_var4.Add<TunableTuple>();
            tp520.Set<TunableBasic>("multiplier", "5", null);
            TunableTuple tt_level526 = tp520.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("career_test")
                    .Get<TunableTuple>("career_test")
                    .Set<TunableVariant>("test_type", "career_level")
                    .Get<TunableTuple>("career_level");
            tt_level526.Set<TunableBasic>("career_level", "209808", null);
            // This flag is written whether or not a CareerGigInfo sibling supplied
            // customer_description above.
            ttEnabled367.Set<TunableBasic>("use_customer_description_as_gig_description", "True", null);
            // RecommendedSkillLevel is read as an Int32. The schema gives it default 1 and minimum
            // 0, so 0 is the one allowed value that skips this block. With the default 1, the
            // block is written and the skill interval becomes 1 to 1.
            int nums364 = PropGetter.GetValueAsInt32(args.Compo, "RecommendedSkillLevel");
            if (nums364 != 0)
            {
                // This block writes fixed values, 10 for critical_failure_skill_level_delta and 40
                // for both chance multipliers, plus a skill test. Only the skill and the level
                // come from properties.
                TunableTuple ttEnabled541 = args.Tun.Set<TunableVariant>("recommended_skill_tuning", "enabled")
                        .Get<TunableTuple>("enabled");
                ttEnabled541.Set<TunableBasic>("critical_failure_skill_level_delta", "10", null);
                ttEnabled541.Set<TunableBasic>("failure_chance_multiplier", "40", null);
                ttEnabled541.Set<TunableBasic>("great_success_chance_multiplier", "40", null);
                TunableTuple tt_recomm546 = ttEnabled541.Get<TunableTuple>("recommended_skill_test");
                // The skill comes from the RecommendedSkill reference property. It is written only
                // inside this branch, so with level 0 the chosen skill is not exported.
                tt_recomm546.Set<TunableBasic>("skill", PropGetter.GetObject(args.Compo, "RecommendedSkill", true));
                // skill_range uses its "interval" branch, and both bounds are set to the same
                // level, so the test names exactly one level. A RecommendedSkillLevel of 3, for
                // example, gives the interval 3 to 3.
                TunableTuple ttInterval549 = tt_recomm546.Set<TunableVariant>("skill_range", "interval")
                        .Get<TunableTuple>("interval");
                TunableTuple tt_skill550 = ttInterval549.Get<TunableTuple>("skill_interval");
                tt_skill550.Set<TunableBasic>("lower_bound", nums364.ToString(), null);
                tt_skill550.Set<TunableBasic>("upper_bound", nums364.ToString(), null);
            }
            // result_based_career_performance gives each outcome a base value: CRITICAL_FAILURE
            // -10, FAILURE -5, GREAT_SUCCESS 10, SUCCESS 5. Each failure value is the negation of
            // its success counterpart.
            TunableList result_var7 = args.Tun.Set<TunableVariant>("result_based_career_performance", "enabled", null)
                    .Get<TunableList>("enabled");
            TunableTuple tp566 = result_var7.Add<TunableTuple>();
            tp566.Set<TunableEnum>("key", "CRITICAL_FAILURE");
            tp566.Set<TunableBasic>("value", "-10", null);
            TunableTuple tp568 = result_var7.Add<TunableTuple>();
            tp568.Set<TunableEnum>("key", "FAILURE");
            tp568.Set<TunableBasic>("value", "-5", null);
            TunableTuple tp570 = result_var7.Add<TunableTuple>();
            tp570.Set<TunableEnum>("key", "GREAT_SUCCESS");
            tp570.Set<TunableBasic>("value", "10", null);
            TunableTuple tp572 = result_var7.Add<TunableTuple>();
            tp572.Set<TunableEnum>("key", "SUCCESS");
            tp572.Set<TunableBasic>("value", "5", null);
            // result_based_career_performance_multiplier pairs each outcome with multipliers
            // chosen by the same four relationship bands used for gratuity. For the two failure
            // outcomes the multiplier rises as the score falls: 0.5 at 40 and above, 0.75 for 0 to
            // 39, 1.25 for -49 to -1, 1.5 at -50 and below. For example, a score of -10 selects
            // 1.25 for FAILURE and 0.75 for SUCCESS.
            TunableList ttEnabled574 = args.Tun.Set<TunableVariant>("result_based_career_performance_multiplier", "enabled")
                    .Get<TunableList>("enabled");
            TunableTuple tp575 = ttEnabled574.Add<TunableTuple>();
            tp575.Set<TunableEnum>("key", "CRITICAL_FAILURE");
            TunableList tt_multip580 = tp575.Get<TunableTuple>("value").Get<TunableList>("multipliers");
            TunableTuple tp581 = tt_multip580.Add<TunableTuple>();
            tp581.Set<TunableBasic>("multiplier", "0.5", null);
            TunableTuple tt_relati587 = tp581.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            // The top band sets lower_bound directly on the interval tuple returned by Get,
            // without a local variable, and leaves the upper end open.
            tt_relati587.Get<TunableTuple>("relationship_score_interval")
                    .Set<TunableBasic>("lower_bound", "40", null);
            tt_relati587.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp588 = tt_multip580.Add<TunableTuple>();
            tp588.Set<TunableBasic>("multiplier", "0.75", null);
            TunableTuple tt_relati594 = tp588.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var7 = tt_relati594.Get<TunableTuple>("relationship_score_interval");
            relati_var7.Set<TunableBasic>("lower_bound", "0", null);
            relati_var7.Set<TunableBasic>("upper_bound", "39", null);
            tt_relati594.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp595 = tt_multip580.Add<TunableTuple>();
            tp595.Set<TunableBasic>("multiplier", "1.25", null);
            TunableTuple tt_relati601 = tp595.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var8 = tt_relati601.Get<TunableTuple>("relationship_score_interval");
            relati_var8.Set<TunableBasic>("lower_bound", "-49", null);
            relati_var8.Set<TunableBasic>("upper_bound", "-1", null);
            tt_relati601.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp602 = tt_multip580.Add<TunableTuple>();
            tp602.Set<TunableBasic>("multiplier", "1.5", null);
            TunableTuple tt_relati608 = tp602.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var9 = tt_relati608.Get<TunableTuple>("relationship_score_interval");
            relati_var9.Set<TunableBasic>("upper_bound", "-50", null);
            // FAILURE repeats the CRITICAL_FAILURE multiplier set band for band, so the two
            // failure outcomes are scaled the same for any score.
            TunableTuple tp609 = ttEnabled574.Add<TunableTuple>();
            tp609.Set<TunableEnum>("key", "FAILURE");
            TunableList tt_multip614 = tp609.Get<TunableTuple>("value").Get<TunableList>("multipliers");
            TunableTuple tp615 = tt_multip614.Add<TunableTuple>();
            tp615.Set<TunableBasic>("multiplier", "0.5", null);
            TunableTuple tt_relati621 = tp615.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            tt_relati621.Get<TunableTuple>("relationship_score_interval")
                    .Set<TunableBasic>("lower_bound", "40", null);
            tt_relati621.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp622 = tt_multip614.Add<TunableTuple>();
            tp622.Set<TunableBasic>("multiplier", "0.75", null);
            TunableTuple tt_relati628 = tp622.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var10 = tt_relati628.Get<TunableTuple>("relationship_score_interval");
            relati_var10.Set<TunableBasic>("lower_bound", "0", null);
            relati_var10.Set<TunableBasic>("upper_bound", "39", null);
            tt_relati628.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp629 = tt_multip614.Add<TunableTuple>();
            tp629.Set<TunableBasic>("multiplier", "1.25", null);
            TunableTuple tt_relati635 = tp629.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var11 = tt_relati635.Get<TunableTuple>("relationship_score_interval");
            relati_var11.Set<TunableBasic>("lower_bound", "-49", null);
            relati_var11.Set<TunableBasic>("upper_bound", "-1", null);
            tt_relati635.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp636 = tt_multip614.Add<TunableTuple>();
            tp636.Set<TunableBasic>("multiplier", "1.5", null);
            TunableTuple tt_relati642 = tp636.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var12 = tt_relati642.Get<TunableTuple>("relationship_score_interval");
            relati_var12.Set<TunableBasic>("upper_bound", "-50", null);
            // GREAT_SUCCESS starts the mirrored set: 1.5 at 40 and above, 1.25 for 0 to 39, 0.75
            // for -49 to -1, 0.5 at -50 and below. SUCCESS below repeats it exactly. A score of
            // 50, for example, selects 1.5 here but 0.5 for the failure outcomes.
            TunableTuple tp643 = ttEnabled574.Add<TunableTuple>();
            tp643.Set<TunableEnum>("key", "GREAT_SUCCESS");
            TunableList tt_multip648 = tp643.Get<TunableTuple>("value").Get<TunableList>("multipliers");
            TunableTuple tp649 = tt_multip648.Add<TunableTuple>();
            tp649.Set<TunableBasic>("multiplier", "1.5", null);
            TunableTuple tt_relati655 = tp649.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            tt_relati655.Get<TunableTuple>("relationship_score_interval")
                    .Set<TunableBasic>("lower_bound", "40", null);
            tt_relati655.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp656 = tt_multip648.Add<TunableTuple>();
            tp656.Set<TunableBasic>("multiplier", "1.25", null);
            TunableTuple tt_relati662 = tp656.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var13 = tt_relati662.Get<TunableTuple>("relationship_score_interval");
            relati_var13.Set<TunableBasic>("lower_bound", "0", null);
            relati_var13.Set<TunableBasic>("upper_bound", "39", null);
            tt_relati662.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp663 = tt_multip648.Add<TunableTuple>();
            tp663.Set<TunableBasic>("multiplier", "0.75", null);
            TunableTuple tt_relati669 = tp663.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var14 = tt_relati669.Get<TunableTuple>("relationship_score_interval");
            relati_var14.Set<TunableBasic>("lower_bound", "-49", null);
            relati_var14.Set<TunableBasic>("upper_bound", "-1", null);
            tt_relati669.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp670 = tt_multip648.Add<TunableTuple>();
            tp670.Set<TunableBasic>("multiplier", "0.5", null);
            TunableTuple tt_relati676 = tp670.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var15 = tt_relati676.Get<TunableTuple>("relationship_score_interval");
            relati_var15.Set<TunableBasic>("upper_bound", "-50", null);
            TunableTuple tp677 = ttEnabled574.Add<TunableTuple>();
            tp677.Set<TunableEnum>("key", "SUCCESS");
            TunableList tt_multip682 = tp677.Get<TunableTuple>("value").Get<TunableList>("multipliers");
            TunableTuple tp683 = tt_multip682.Add<TunableTuple>();
            tp683.Set<TunableBasic>("multiplier", "1.5", null);
            TunableTuple tt_relati689 = tp683.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            tt_relati689.Get<TunableTuple>("relationship_score_interval")
                    .Set<TunableBasic>("lower_bound", "40", null);
            tt_relati689.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp690 = tt_multip682.Add<TunableTuple>();
            tp690.Set<TunableBasic>("multiplier", "1.25", null);
            TunableTuple tt_relati696 = tp690.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var16 = tt_relati696.Get<TunableTuple>("relationship_score_interval");
            relati_var16.Set<TunableBasic>("lower_bound", "0", null);
            relati_var16.Set<TunableBasic>("upper_bound", "39", null);
            tt_relati696.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp697 = tt_multip682.Add<TunableTuple>();
            tp697.Set<TunableBasic>("multiplier", "0.75", null);
            TunableTuple tt_relati703 = tp697.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var17 = tt_relati703.Get<TunableTuple>("relationship_score_interval");
            relati_var17.Set<TunableBasic>("lower_bound", "-49", null);
            relati_var17.Set<TunableBasic>("upper_bound", "-1", null);
            tt_relati703.Set<TunableBasic>("track", "16650", null);
            TunableTuple tp704 = tt_multip682.Add<TunableTuple>();
            tp704.Set<TunableBasic>("multiplier", "0.5", null);
            TunableTuple tt_relati710 = tp704.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
            TunableTuple relati_var18 = tt_relati710.Get<TunableTuple>("relationship_score_interval");
            relati_var18.Set<TunableBasic>("upper_bound", "-50", null);
            // result_based_gig_pay_multipliers sets base_value 0 for CRITICAL_FAILURE and 0.2 for
            // FAILURE. The GREAT_SUCCESS and SUCCESS entries are appended with only their keys, so
            // no value fields are written for them.
            TunableList ttEnabled711 = args.Tun.Set<TunableVariant>("result_based_gig_pay_multipliers", "enabled")
                    .Get<TunableList>("enabled");
            TunableTuple tp712 = ttEnabled711.Add<TunableTuple>();
            tp712.Set<TunableEnum>("key", "CRITICAL_FAILURE");
            tp712.Get<TunableTuple>("value").Set<TunableBasic>("base_value", "0", null);
            TunableTuple tp715 = ttEnabled711.Add<TunableTuple>();
            tp715.Set<TunableEnum>("key", "FAILURE");
            tp715.Get<TunableTuple>("value").Set<TunableBasic>("base_value", "0.2", null);
            ttEnabled711.Add<TunableTuple>()
                    .Set<TunableEnum>("key", "GREAT_SUCCESS");
            ttEnabled711.Add<TunableTuple>()
                    .Set<TunableEnum>("key", "SUCCESS");
            // result_based_loots has entries for CRITICAL_FAILURE and GREAT_SUCCESS only, each
            // holding one literal reference. FAILURE and SUCCESS have no entry in this list.
            TunableList ttEnabled722 = args.Tun.Set<TunableVariant>("result_based_loots", "enabled")
                    .Get<TunableList>("enabled");
            TunableTuple tp723 = ttEnabled722.Add<TunableTuple>();
            tp723.Set<TunableEnum>("key", "CRITICAL_FAILURE");
            tp723.Get<TunableList>("value")
                    .Add<TunableBasic>("211558");
            TunableTuple tp726 = ttEnabled722.Add<TunableTuple>();
            tp726.Set<TunableEnum>("key", "GREAT_SUCCESS");
            tp726.Get<TunableList>("value")
                    .Add<TunableBasic>("211560");
            // The tip's icon and text come from the TipIcon and TipText properties, and its title
            // is a fixed string. The whole tip block is written whether or not a recommended skill
            // was exported above.
            TunableTuple ttEnabled730 = args.Tun.Set<TunableVariant>("tip", "enabled")
                    .Get<TunableTuple>("enabled");
            ttEnabled730.Set<TunableVariant>("tip_icon", "enabled")
                    .Set<TunableBasic>("enabled", PropGetter.GetObject(args.Compo, "TipIcon", true));
            // TipText defaults to "None" in OnSetup, and that text is written as-is unless an
            // editor changes it.
            ttEnabled730.Set<TunableBasic>("tip_text", PropGetter.GetObject(args.Compo, "TipText", true));
            ttEnabled730.Set<TunableBasic>("tip_title", "0xA54212EC", null);
        }
        /// <summary>
        /// Registers the editable properties that OnExport and OnBuild read back by name: four
        /// notification texts, the recommended skill and its level, the tip text and icon, a hidden
        /// DramaNode reference, and the Bucket and Level values passed to the drama node.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            // The notification defaults use numbered tokens such as {0.SimFirstName} and
            // {7.String}. The Notice tells editors to use index 6 for tokens of the Sim giving the
            // job, and only this property carries that Notice. IsMultiLine allows the line breaks
            // used in the defaults.
            schema.Add("GreatSuccessNotification",
                new TextPlug("Great Success Notification")
                {
                    DefaultValue = "{0.SimFirstName} did a great job.\n\n<b>Outcome:</b>\n{7.String}",
                    Notice = "Note: Use the number 6 for the Sim giving the job's tokens, for example {6.SimFirstName}",
                    IsMultiLine = true
                });

            // The SUCCESS default keeps the outcome token layout of the great-success text and
            // changes only the opening sentence.
            schema.Add("SuccessNotification",
                new TextPlug("Success Notification")
                {
                    DefaultValue = "{0.SimFirstName} did a good job.\n\n<b>Outcome:</b>\n{7.String}",
                    IsMultiLine = true
                });

            schema.Add("FailureNotification",
                new TextPlug("Failure Notification")
                {
                    DefaultValue = "{0.SimFirstName} did a poor job.\n\n<b>Outcome:</b>\n{7.String}",
                    IsMultiLine = true
                });

            schema.Add("CriticalFailureNotification",
                new TextPlug("Critical Failure Notification")
                {
                    DefaultValue = "{0.SimFirstName} did a terrible job.\n\n<b>Outcome:</b>\n{7.String}",
                    IsMultiLine = true
                });

            // RecommendedSkill is a reference picked from the Skill preset directory, with Input
            // as its default type. OnExport writes it into recommended_skill_test only when
            // RecommendedSkillLevel is non-zero.
            schema.Add(new RefSchemaItemCreator("RecommendedSkill")
            {
                Label = "Recommended Skill",
                PresetDir = "Skill",
                DefaultType = RefTypes.Input
            });

            // Minimum 0 lets editors pick zero, which makes OnExport leave out
            // recommended_skill_tuning entirely. The default of 1 keeps that block in.
            schema.Add("RecommendedSkillLevel",
                new IntegarPlug()
                {
                    DefaultValue = 1,
                    Minimum = 0,
                    Label = "Recommended Skill Level"
                });

            // TipText is exported as tip_text every time, whether or not a recommended skill is
            // set.
            schema.Add("TipText",
                new TextPlug("Tip Text")
                {
                    DefaultValue = "None",
                    HelpInfo = HelpInfo.CreateSimple("This is the text that will display for the recommended skill, ex \"Bartending Level 2\"")
                });

            // No default is assigned to TipIcon here. OnExport passes whatever GetObject returns
            // straight into the enabled branch of tip_icon.
            schema.Add("TipIcon",
                new ImagePlug()
                {
                    Label = "Tip Icon",
                    HelpInfo = HelpInfo.CreateSimple("The icon displayed next to the tip. This is usually the icon associated with the recommended skill.")
                });

            // The DramaNode reference is typed to CareerGigPickerDramaNode and hidden from
            // editors. OnBuild fills it through GenerateElement, not through user input.
            schema.Add(new RefSchemaItemCreator("DramaNode", typeof(CareerGigPickerDramaNode))
            {
                IsHidden = true
            });

            // Bucket options come from the CareerGigOddJobBuckets enum. OnExport never reads
            // Bucket or Level; both reach only the drama node, through OnBuild.
            schema.Add("Bucket", OptionPlug.CreateFromEnum("Bucket", typeof(CareerGigOddJobBuckets)));

            // Level defaults to 0 with minimum 0. OnBuild copies it to the drama node's Level
            // property.
            schema.Add("Level",
                new IntegarPlug()
                {
                    Label = "Minimum Level Required",
                    DefaultValue = 0,
                    Minimum = 0
                });
        }
        /// <summary>
        /// Generates the element behind the hidden DramaNode property and configures it in the
        /// callback. The callback gets the CareerGigPickerDramaNodeCompo for that element through
        /// GetUnownedCompo, points its CareerGig reference at this component's parent element, and
        /// copies Bucket and Level as they stand when OnBuild runs.
        /// </summary>
        protected override void OnBuild(Component compo, object parameter)
        {
            compo.GenerateElement("DramaNode", (element, prop) =>
                {
                    Component s = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<CareerGigPickerDramaNodeCompo>());
                    // SetGenElement links the drama node's CareerGig reference to
                    // compo.GetParentElement(), the gig element this plug is attached to. That
                    // makes the generated drama node refer back to the same gig.
                    ExistingRefType.SetGenElement(PropGetter.GetObject(s, "CareerGig", true), compo.GetParentElement());
                    // Bucket and Level pass through GetObject and SetGenValue unchanged, so the
                    // property names on the drama node component must match these strings too.
                    PropGetter.SetGenValue(s, "Bucket", PropGetter.GetObject(compo, "Bucket", true));
                    PropGetter.SetGenValue(s, "Level", PropGetter.GetObject(compo, "Level", true));
                });
        }
        /// <summary>
        /// No help page is attached. GroupLabel and Label below are the fixed strings used to group
        /// and name this plug.
        /// </summary>
        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;
        public override string GroupLabel { get; } = "Gig Types";
        public override string Label { get; } = "Career Gig Odd Job";
    }
}
