/*
 * Fills an interaction's export tuning with a fixed podium-listening setup, and keeps no state of
 * its own, so every export writes the same values into args.Tun. The same nesting pattern repeats
 * throughout. Get fetches a named child list or tuple. Add appends an entry to a list. Set on a
 * variant picks an option by name and returns an object whose child of that same name is then
 * filled in.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Interactions.Super.Outcomes
{
    /// <summary>
    /// Lets this plug attach to a SuperInteraction element. The class declares no fields, so its
    /// output depends only on the args passed to OnExport.
    /// </summary>
    [AcceptedByElement(typeof(SuperInteraction), 0)]
    public class PodiumListenInteraction : StandardCompoPlug, IExportableTuningCompo
    {
        /// <summary>
        /// No help content is supplied. The two labels below are the only descriptive text this
        /// component carries.
        /// </summary>
        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;
        public override string GroupLabel { get; } = "■ Super Interaction Types";
        public override string Label { get; } = "Podium Listen Interaction";

        /// <summary>
        /// The parameter argument is never read. Everything written comes from literals, so the
        /// result depends only on which tuning object args.Tun exposes.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter)
        {
            // The _constraints list gets four entries. Each holds its own inner constraints list
            // with one HUMAN-keyed variant: cone, facing, line_of_sight and posture, in that
            // order.
            var TunableList7 = args.Tun.Get<TunableList>("_constraints");
            var TunableTuple8 = TunableList7.Add<TunableTuple>();
            var TunableList9 = TunableTuple8.Get<TunableList>("constraints");
            var TunableTuple20 = TunableList9.Add<TunableTuple>();
            TunableTuple20.Set<TunableEnum>("key", "HUMAN");
            var TunableTuple12 = TunableTuple20.Set<TunableVariant>("value", "cone");
            var TunableTuple13 = TunableTuple12.Get<TunableTuple>("cone");
            // The cone allows any distance from 0 to 10. Within that, 0.4 to 0.6 is the ideal
            // radius band, paired with an ideal angle of 0.5.
            TunableTuple13.Set<TunableBasic>("ideal_angle", "0.5");
            TunableTuple13.Set<TunableBasic>("ideal_radius_max", "0.6");
            TunableTuple13.Set<TunableBasic>("ideal_radius_min", "0.4");
            TunableTuple13.Set<TunableBasic>("max_radius", "10");
            TunableTuple13.Set<TunableBasic>("min_radius", "0");
            var TunableTuple11 = TunableList7.Add<TunableTuple>();
            var TunableList22 = TunableTuple11.Get<TunableList>("constraints");
            var TunableTuple16 = TunableList22.Add<TunableTuple>();
            TunableTuple16.Set<TunableEnum>("key", "HUMAN");
            // The facing and line_of_sight options are selected without filling any of their
            // fields.
            TunableTuple16.Set<TunableVariant>("value", "facing");
            var TunableTuple10 = TunableList7.Add<TunableTuple>();
            var TunableList11 = TunableTuple10.Get<TunableList>("constraints");
            var TunableTuple22 = TunableList11.Add<TunableTuple>();
            TunableTuple22.Set<TunableEnum>("key", "HUMAN");
            TunableTuple22.Set<TunableVariant>("value", "line_of_sight");
            var TunableTuple13_6 = TunableList7.Add<TunableTuple>();
            var TunableList21 = TunableTuple13_6.Get<TunableList>("constraints");
            var TunableTuple25 = TunableList21.Add<TunableTuple>();
            TunableTuple25.Set<TunableEnum>("key", "HUMAN");
            // The posture constraint's manifest gets one entry whose posture_type is switched to
            // enabled with the literal numeric value written below.
            var TunableTuple13_7 = TunableTuple25.Set<TunableVariant>("value", "posture");
            var TunableTuple17 = TunableTuple13_7.Get<TunableTuple>("posture");
            var TunableList20 = TunableTuple17.Get<TunableList>("posture_manifest_tuning");
            var TunableTuple16_6 = TunableList20.Add<TunableTuple>();
            var TunableTuple28 = TunableTuple16_6.Set<TunableVariant>("posture_type", "enabled");
            TunableTuple28.Set<TunableBasic>("enabled", "15535");
            // Adds one entry to _static_commodities, whose static_commodity field is set to the
            // literal text below.
            var TunableTuple19 = args.Tun.Get<TunableList>("_static_commodities").Add<TunableTuple>();
            TunableTuple19.Set<TunableBasic>("static_commodity", "STATIC COMMODITY HERE");
            // The interaction icon is taken from the Object participant. The route balloon further
            // down uses the same participant choice for its icon.
            var TunableTuple15 = args.Tun.Set<TunableVariant>("_icon", "participant");
            var TunableTuple26 = TunableTuple15.Get<TunableTuple>("participant");
            var TunableList17 = TunableTuple26.Get<TunableList>("participant_type");
            TunableList17.Add<TunableEnum>("Object");
            // The following plain flags make the interaction saveable, allow autonomous use and
            // forwarding, and set its attention cost to 0.75.
            args.Tun.Set<TunableVariant>("_saveable", "enabled");
            args.Tun.Set<TunableBasic>("allow_autonomous", "True");
            args.Tun.Set<TunableBasic>("allow_forward", "True");
            args.Tun.Set<TunableBasic>("attention_cost", "0.75");
            // The content uses the flexible_length option with one conditional action, referenced
            // through a numeric list id rather than inline. start_autonomous_inertial is turned
            // off.
            var TunableTuple19_7 = args.Tun.Set<TunableVariant>("basic_content", "flexible_length");
            var TunableTuple16_7 = TunableTuple19_7.Get<TunableTuple>("flexible_length");
            var TunableList13 = TunableTuple16_7.Get<TunableList>("conditional_actions");
            var TunableVariant32 = TunableList13.Add<TunableVariant>("list_reference");
            TunableVariant32.Set<TunableBasic>("list_reference", "40705");
            TunableTuple16_7.Set<TunableBasic>("start_autonomous_inertial", "False");
            args.Tun.Set<TunableVariant>("basic_focus", "tunable_focus");
            args.Tun.Set<TunableBasic>("force_exit_on_inertia", "False");
            // Two category tags are appended, marking this as both a super interaction and a
            // member of the all-interactions category.
            var TunableList13_5 = args.Tun.Get<TunableList>("interaction_category_tags");
            TunableList13_5.Add<TunableEnum>("Interaction_Super");
            TunableList13_5.Add<TunableEnum>("Interaction_All");
            var TunableTuple17_9 = args.Tun.Get<TunableTuple>("posture_preferences");
            TunableTuple17_9.Set<TunableBasic>("apply_penalties", "True");
            TunableTuple17_9.Set<TunableBasic>("prefer_surface", "True");
            // Two seating kinds are given the same weight of 50, so neither dining nor desk
            // seating is ranked above the other.
            var TunableTuple18 = args.Tun.Set<TunableVariant>("posture_target_preference", "enabled");
            var TunableList16 = TunableTuple18.Get<TunableList>("enabled");
            var TunableTuple20_8 = TunableList16.Add<TunableTuple>();
            TunableTuple20_8.Set<TunableEnum>("key", "SEATING_DINING");
            TunableTuple20_8.Set<TunableBasic>("value", "50");
            var TunableTuple17_8 = TunableList16.Add<TunableTuple>();
            TunableTuple17_8.Set<TunableEnum>("key", "SEATING_DESK");
            TunableTuple17_8.Set<TunableBasic>("value", "50");
            args.Tun.Set<TunableBasic>("pie_menu_priority", "5");
            // When routing starts, a balloon showing the Object participant's icon appears over
            // the Actor, which is the target set below.
            var TunableTuple14 = args.Tun.Set<TunableVariant>("route_start_balloon", "enabled");
            var TunableTuple21 = TunableTuple14.Get<TunableTuple>("enabled");
            var TunableTuple22_7 = TunableTuple21.Get<TunableTuple>("balloon");
            var TunableList18 = TunableTuple22_7.Get<TunableList>("balloon_choices");
            var TunableTuple17_7 = TunableList18.Add<TunableTuple>();
            var TunableTuple20_7 = TunableTuple17_7.Set<TunableVariant>("item", "balloon_icon");
            var TunableTuple14_6 = TunableTuple20_7.Get<TunableTuple>("balloon_icon");
            var TunableTuple12_3 = TunableTuple14_6.Set<TunableVariant>("icon", "participant");
            var TunableTuple19_6 = TunableTuple12_3.Get<TunableTuple>("participant");
            var TunableList11_6 = TunableTuple19_6.Get<TunableList>("participant_type");
            TunableList11_6.Add<TunableEnum>("Object");
            var TunableList12 = TunableTuple22_7.Get<TunableList>("balloon_target");
            TunableList12.Add<TunableEnum>("Actor");
            args.Tun.Set<TunableEnum>("scoring_priority", "NORMAL");
            args.Tun.Set<TunableBasic>("subaction_selection_weight", "3");
            // Compatibility is literal with default inclusion exclude_all, and nothing is added as
            // an exception afterwards.
            var TunableTuple11_4 = args.Tun.Set<TunableVariant>("super_affordance_compatibility", "literal");
            var TunableTuple11_5 = TunableTuple11_4.Get<TunableTuple>("literal");
            TunableTuple11_5.Set<TunableVariant>("default_inclusion", "exclude_all");
            args.Tun.Set<TunableEnum>("target_type", "OBJECT");
            // A global buff test is added whose blacklist holds a single numeric buff id.
            var TunableVariant19 = args.Tun.Get<TunableList>("test_globals").Add<TunableVariant>("buff");
            var TunableTuple22_6 = TunableVariant19.Get<TunableTuple>("buff");
            var TunableList16_5 = TunableTuple22_6.Get<TunableList>("blacklist");
            TunableList16_5.Add<TunableBasic>("26171");
            // Sets a time overhead of 30 and, last, turns off basic object reservation.
            args.Tun.Set<TunableBasic>("time_overhead", "30");
            args.Tun.Set<TunableVariant>("basic_reserve_object", "disabled");
        }
    }
}
