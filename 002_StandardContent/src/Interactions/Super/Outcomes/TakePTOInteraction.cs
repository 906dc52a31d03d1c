/*
 * Builds the tuning for a paid-time-off interaction. OnSetup exposes Career and Balloon Icon to
 * the user and hides an auto-built Loot reference. On export, GetExportScript returns a new
 * BaseExportScript, and its Run writes a fixed interaction template into the tuning. Run fills the
 * Career, BalloonIcon and Loot values into that template at several points. It also registers the
 * interaction with the AddPhoneInteractionScript generator. The component's parent element must
 * carry a TuningPlug.
 */
using Constructor.Utilities;

namespace StandardContent.Interactions.Super.Outcomes
{
    using Constructor.Components;
    using Constructor.Elements;
    using Constructor.HelpPages;
    using Constructor.Interfaces;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.Tuning;
    using StandardContent.Actions.Loot;
    using StandardContent.PythonScripts;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;

    public class TakePTOInteraction : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will take paid time off from the specified career.");

        public override string Label { get; } = "Take Paid Time Off Interaction";

        public ExportScript GetExportScript(Component component, object parameter)
        {
            // A fresh script is built for each export. It reaches the component's values only
            // through Compo, so no state carries over between exports.
            return new BaseExportScript();
        }

        /// <summary>
        /// Career is a career reference and Loot a loot reference; both are auto-built, and Loot is
        /// hidden, so users set only Career and the icon.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            // Three career tests in test_globals read this value: specific_career, time_until_work
            // and pto_amount.
            schema.Add(new RefSchemaItemCreator("Career", typeof(StandardContent.Careers.Base.Career))
            {
                Label = "Career",
                ShouldAutoBuild = true
            });
            // Run reads BalloonIcon twice: as the balloon category shown during the looping
            // animation and as the resource key of the outcome notification's icon.
            schema.Add("BalloonIcon", new ImagePlug
            {
                Label = "Balloon Icon"
            }, null);
            // Run puts this loot reference first in the outcome's loot_list, ahead of the fixed
            // loot entry.
            schema.Add(new RefSchemaItemCreator("Loot", typeof(Loot))
            {
                Label = "Loot",
                IsHidden = true,
                ShouldAutoBuild = true
            });
        }

        public class BaseExportScript : ExportScript
        {
            protected override void Run()
            {
                // Selecting a variant branch with Set returns the variant. The next call fills the
                // child that has the same name as the chosen branch, here "enabled".
                Tuning.Set<TunableVariant>("_affordance_key_override_for_autonomy", "enabled", default(bool?)).Set<TunableBasic>("enabled", "Phone_Fun", default(bool?));
                // This adds one constraint group holding a single circle constraint. The later
                // radius and require_los calls act on the circle tuple, not on the list.
                var tunableTuple = ((TuningPart)Tuning.Get<TunableList>("_constraints").Add<TunableTuple>(null).Get<TunableList>("constraints").Add<TunableTuple>(null).Set<TunableVariant>("value", "circle", default(bool?)).Get<TunableTuple>("circle"));
                tunableTuple.Set<TunableBasic>("radius", "3", default(bool?));
                tunableTuple.Set<TunableBasic>("require_los", "False", default(bool?));
                Tuning.Set<TunableVariant>("_icon", "resource_key", default(bool?)).Get<TunableTuple>("resource_key").Set<TunableBasic>("key", "2f7d0004:00000000:6189ced9570b8609", default(bool?));
                Tuning.Set<TunableBasic>("attention_cost", "1.24", default(bool?));
                // The flexible_length tuple stays in a variable because both conditional_actions
                // and the looping content hang from it. start_autonomous_inertial is also set on
                // it further down.
                var tunableTuple2 = (TuningPart)Tuning.Set<TunableVariant>("basic_content", "flexible_length", default(bool?)).Get<TunableTuple>("flexible_length");
                var tunableTuple3 = ((TuningPart)tunableTuple2).Get<TunableList>("conditional_actions");
                // The first conditional action is a list_reference entry. A literal entry follows
                // it.
                tunableTuple3.Add<TunableVariant>("list_reference").Set<TunableBasic>("list_reference", "40705", default(bool?));
                var tunableTuple4 = tunableTuple3.Add<TunableVariant>("literal").Get<TunableTuple>("literal");
                // The time_based condition sits inside the literal's conditions list.
                // interaction_action is set on the literal tuple instead, so it covers the
                // condition as a whole.
                var tunableTuple5 = ((TuningPart)((TuningPart)tunableTuple4).Get<TunableList>("conditions").Add<TunableVariant>("time_based")).Get<TunableTuple>("time_based");
                // With min_time 5 and max_time 7, the condition's window runs from 5 to 7.
                tunableTuple5.Set<TunableBasic>("max_time", "7", default(bool?));
                tunableTuple5.Set<TunableBasic>("min_time", "5", default(bool?));
                tunableTuple4.Set<TunableEnum>("interaction_action", "EXIT_NATURALLY", default(bool?));
                // Choosing looping_content supplies the animation_ref tuple, which holds the
                // factory and its overrides.
                var tunableTupleAnimation = ((TuningPart)((TuningPart)tunableTuple2).Set<TunableVariant>("content", "looping_content", default(bool?)).Get<TunableTuple>("looping_content")).Get<TunableTuple>("animation_ref");
                tunableTupleAnimation.Set<TunableBasic>("factory", "11702", default(bool?));
                var tunableTuple6 = tunableTupleAnimation.Get<TunableTuple>("overrides");
                // One balloon entry is created. Its only balloon choice uses the user's
                // BalloonIcon as the category, it appears after a delay of 2 and it targets the
                // Actor.
                var tunableList = tunableTuple6.Set<TunableVariant>("balloons", "enabled", default(bool?)).Get<TunableList>("enabled").Add<TunableTuple>(null);
                tunableList.Get<TunableList>("balloon_choices").Add<TunableTuple>(null).Set<TunableVariant>("item", "balloon_category", default(bool?)).Set<TunableBasic>("balloon_category", PropGetter.GetObject(Compo, "BalloonIcon"));
                tunableList.Set<TunableBasic>("balloon_delay", "2", default(bool?));
                tunableList.Get<TunableList>("balloon_target").Add<TunableEnum>("Actor");
                // One prop keyed "cellphone" is declared. Its value tuple names a definition and
                // the two object states that are overridden.
                var tunableList2 = ((TuningPart)tunableTuple6).Get<TunableList>("props");
                var tunableTupleProps = tunableList2.Add<TunableTuple>(null);
                tunableTupleProps.Set<TunableBasic>("key", "cellphone");
                var tunableTuplePropsValue = tunableTupleProps.Get<TunableTuple>("value");
                tunableTuplePropsValue.Set<TunableBasic>("definition", "145433");
                tunableTuplePropsValue.Set<TunableBasic>("from_actor", "x");
                var tunableListPropsStates = tunableTuplePropsValue.Get<TunableList>("states_to_override");
                tunableListPropsStates.Add<TunableBasic>("149289");
                tunableListPropsStates.Add<TunableBasic>("149290");
                tunableTuple2.Set<TunableBasic>("start_autonomous_inertial", "False", default(bool?));
                // basic_extras gets three entries in order: two loot extras that both run
                // at_beginning, then a buff extra.
                var tunableList3 = ((TuningPart)Tuning).Get<TunableList>("basic_extras");
                var tunableTupleExtras = tunableList3.Add<TunableVariant>("loot").Get<TunableTuple>("loot");
                tunableTupleExtras.Get<TunableList>("loot_list").Add<TunableBasic>("149368");
                tunableTupleExtras.Set<TunableVariant>("timing", "at_beginning", default(bool?));
                var tunableTupleExtras2 = tunableList3.Add<TunableVariant>("loot").Get<TunableTuple>("loot");
                tunableTupleExtras2.Get<TunableList>("loot_list").Add<TunableBasic>("163544");
                tunableTupleExtras2.Set<TunableVariant>("timing", "at_beginning", default(bool?));
                var tunableTupleExtras3 = tunableList3.Add<TunableVariant>("buff").Get<TunableTuple>("buff");
                tunableTupleExtras3.Get<TunableTuple>("buff_type").Set<TunableBasic>("buff_type", "163474", default(bool?));
                // tests is a list of lists. The inner list made here is one test group, and the
                // buff whitelist test goes inside it.
                var tunableTupleExtras4 = tunableTupleExtras3.Get<TunableList>("tests").Add<TunableList>(null).Add<TunableVariant>("buff").Get<TunableTuple>("buff");
                tunableTupleExtras4.Set<TunableVariant>("whitelist", "enabled", default(bool?)).Get<TunableList>("enabled").Add<TunableBasic>("161757");
                // A testable display-name override keeps the name (new_display_name disabled) but
                // replaces the pie menu icon and sets a parent name.
                var tunableTupleOverrideable = ((TuningPart)((TuningPart)((TuningPart)Tuning).Set<TunableVariant>("display_name_overrides", "testable", default(bool?))).Get<TunableTuple>("testable")).Get<TunableList>("overrides").Add<TunableTuple>(null);
                tunableTupleOverrideable.Set<TunableVariant>("new_display_name", "disabled", default(bool?));
                tunableTupleOverrideable.Set<TunableVariant>("new_pie_menu_icon", "enabled", default(bool?)).Set<TunableVariant>("enabled", "resource_key", default(bool?)).Get<TunableTuple>("resource_key").Set<TunableBasic>("key", "2f7d0004:00000000:1bcafb280c1f78cd", default(bool?));
                tunableTupleOverrideable.Set<TunableVariant>("parent_name", "enabled", default(bool?)).Set<TunableBasic>("enabled", "0xB882229F", default(bool?));
                // This gate uses the same buff whitelist value as the buff extra's test, so the
                // override and the buff extra share a condition.
                var tunableTupleOverrideable2 = tunableTupleOverrideable.Get<TunableList>("test").Add<TunableList>(null).Add<TunableVariant>("buff").Get<TunableTuple>("buff");
                tunableTupleOverrideable2.Set<TunableVariant>("whitelist", "enabled", default(bool?)).Get<TunableList>("enabled").Add<TunableBasic>("161757");
                // The single outcome's actions tuple carries both the notification and the
                // loot_list filled below.
                var tunableTupleOutcome = ((TuningPart)((TuningPart)Tuning).Set<TunableVariant>("outcome", "single", default(bool?))).Get<TunableTuple>("single").Get<TunableTuple>("actions");
                // The dialog is chosen as single, then literal, to reach the tuple that holds
                // icon, secondary icon and text.
                var tunableTupleOutcomeAction = ((TuningPart)((TuningPart)((TuningPart)tunableTupleOutcome.Get<TunableList>("basic_extras").Add<TunableVariant>("notification").Get<TunableTuple>("notification")).Set<TunableVariant>("dialog", "single", default(bool?))).Set<TunableVariant>("single", "literal", default(bool?))).Get<TunableTuple>("literal");
                // The notification icon uses the BalloonIcon value as its resource key. The
                // secondary icon comes from a participant.
                tunableTupleOutcomeAction.Set<TunableVariant>("icon", "enabled", default(bool?)).Set<TunableVariant>("enabled", "resource_key", default(bool?)).Get<TunableTuple>("resource_key").Set<TunableBasic>("key", PropGetter.GetObject(Compo, "BalloonIcon"));
                tunableTupleOutcomeAction.Set<TunableVariant>("secondary_icon", "enabled", default(bool?)).Set<TunableVariant>("enabled", "participant", default(bool?));
                tunableTupleOutcomeAction.Set<TunableVariant>("text", "single", default(bool?)).Set<TunableBasic>("single", "0x7D0457C4", default(bool?));
                var tunableListOutcome = tunableTupleOutcome.Get<TunableList>("loot_list");
                // AddItemFromProperty adds the hidden Loot reference first. The fixed loot entry
                // is appended after it.
                tunableListOutcome.AddItemFromProperty<TunableBasic>(PropGetter.GetObject(Compo, "Loot"));
                tunableListOutcome.Add<TunableBasic>("111106");
                Tuning.Get<TunableTuple>("progress_bar_enabled").Set<TunableBasic>("bar_enabled", "False", default(bool?));
                Tuning.Set<TunableEnum>("scoring_priority", "NORMAL", default(bool?));
                Tuning.Set<TunableBasic>("subaction_selection_weight", "1", default(bool?));
                Tuning.Set<TunableVariant>("super_affordance_compatibility", "reference", default(bool?)).Set<TunableBasic>("reference", "76447", default(bool?));
                // The target is the actor itself, so an EffectEntireGroup-style group target does
                // not apply here.
                Tuning.Set<TunableEnum>("target_type", "ACTOR", default(bool?));
                // This autonomy test group holds one location test.
                var tunableTupleTestsLocations = ((TuningPart)Tuning).Get<TunableList>("test_autonomous").Add<TunableList>(null).Add<TunableVariant>("location").Get<TunableTuple>("location");
                var tunableTupleTestsLocationsValue = ((TuningPart)((TuningPart)tunableTupleTestsLocations).Get<TunableTuple>("location_tests")).Set<TunableVariant>("is_venue_type", "enabled", default(bool?)).Get<TunableTuple>("enabled");
                // With negate True, the venue-type check is inverted, so the test passes when the
                // venue is not of venue_type.
                tunableTupleTestsLocationsValue.Set<TunableBasic>("negate", "True", default(bool?));
                tunableTupleTestsLocationsValue.Set<TunableBasic>("venue_type", "111611", default(bool?));
                // The global tests are written in this order: the TuneNewPhoneTest entry, then the
                // specific-career, time_until_work and time_off career tests, a test set reference
                // and finally the pto_amount test.
                var tunableListTestGlobals = Tuning.Get<TunableList>("test_globals");
                TuneNewPhoneTest(tunableListTestGlobals);
                var tunableTupleTests2 = tunableListTestGlobals.Add<TunableVariant>("career_test").Get<TunableTuple>("career_test");
                tunableTupleTests2.Set<TunableVariant>("test_type", "career_reference").Get<TunableTuple>("career_reference").Set<TunableVariant>("career", "specific_career").Set<TunableBasic>("specific_career", PropGetter.GetObject(Compo, "Career"));
                var tunableTupleTests3 = tunableListTestGlobals.Add<TunableVariant>("career_test").Get<TunableTuple>("career_test");
                tunableTupleTests3.Set<TunableVariant>("test_type", "time_until_work").Get<TunableTuple>("time_until_work").Set<TunableBasic>("career", PropGetter.GetObject(Compo, "Career"));
                var tunableTupleTests4 = tunableListTestGlobals.Add<TunableVariant>("career_test").Get<TunableTuple>("career_test");
                // negate False keeps the time_off test's plain result.
                tunableTupleTests4.Set<TunableBasic>("negate", "False", default(bool?));
                tunableTupleTests4.Set<TunableVariant>("test_type", "time_off", default(bool?));
                tunableListTestGlobals.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "111347", default(bool?));
                var tunableTupleTests7 = tunableListTestGlobals.Add<TunableVariant>("career_test").Get<TunableTuple>("career_test");
                var tunableTupleTests8 = tunableTupleTests7.Set<TunableVariant>("test_type", "pto_amount", default(bool?)).Get<TunableTuple>("pto_amount");
                tunableTupleTests8.Set<TunableBasic>("career", PropGetter.GetObject(Compo, "Career"));
                // required_pto_available is 1, so the pto_amount test asks for at least one unit
                // of PTO for the chosen career.
                tunableTupleTests8.Get<TunableTuple>("required_pto_available").Set<TunableBasic>("value", "1", default(bool?));
                // The tooltip is set on the outer career_test tuple, not on pto_amount.
                tunableTupleTests7.Set<TunableVariant>("tooltip", "enabled", default(bool?)).Set<TunableBasic>("enabled", "0xB9CD9707", default(bool?));
                Tuning.Set<TunableBasic>("time_overhead", "30", default(bool?));
                // The generator is registered with the current PythonScriptManager. The next lines
                // then pass it this interaction's tuning instance key.
                PythonScriptManager.Current.AddGenerator(AddPhoneInteractionScript.I);
                var element = Compo.GetParentElement();
                // The cast throws InvalidCastException if the parent element's plug is not a
                // TuningPlug.
                var plug = (TuningPlug)element.Plug;
                AddPhoneInteractionScript.I.AddInteraction(plug.GetTuningInstanceKey(element));
                Tuning.Set<TunableBasic>("category", "193209", default(bool?));
            }
            /// <summary>
            /// Run calls this before it adds the career tests to the same test_globals list.
            /// </summary>
            private void TuneNewPhoneTest(TunableList tunableList24)
            {
                tunableList24.Set<TunableVariant>("", "test_set_reference", default(bool?)).Set<TunableBasic>("test_set_reference", "237832", default(bool?));
            }
        }
    }
}
