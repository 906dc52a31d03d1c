/*
 * Writes a complete tuning for a funny social interaction. The nested export script's Run first
 * lets the base script tune, then fills static commodities, basic extras, a content score, a
 * test-based outcome block, the sub-action weight, and autonomous and global tests, and registers
 * a snippet last. The outer class adds three editor fields, two animation references and an IsJoke
 * flag, which the export script reads back through Compo. LootValue adds five boolean flags whose
 * names are the keys the outcome methods pass to TuneLootList. Every write is a string key or
 * numeric id handed to helper utilities, so names on both sides must match exactly.
 */
namespace StandardContent.Interactions.Social.Templates {
    using System;
    using System.Collections.Generic;
    using Constructor;
    using Constructor.Attributes;
    using StandardContent.Interactions.Animations;
    using Constructor.Components;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using StandardContent.Shared.Utilities;
    using Constructor.Utilities;
    using StandardContent.Interactions.Social.Templates.Bases;

    /// <summary>
    /// Template class: OnSetup builds the editor schema, GetExportScript hands out the nested
    /// script that turns that schema into tuning, and LootType points loot entries at the nested
    /// LootValue class.
    /// </summary>
    [AcceptedByElement(typeof(SocialInteraction), 0)]
    public class FunnySocialInteraction : SocialOutcome {

        #region ExportScript - Interaction Logic
        /// <summary>
        /// Export script returned fresh by GetExportScript. All of its state comes from the
        /// inherited Tuning tree and Compo, so the methods below write into those and return
        /// nothing.
        /// </summary>
        protected class BaseExportScript : SocialExportScript {

            /// <summary>
            /// The order of calls here is the order in which nodes are created. base.Run goes first
            /// so the inherited setup exists before any of these methods edit the tree, and
            /// AddToSnippet goes last so it runs after every tuning write. Each Tune call below
            /// asks Tuning for a different key.
            /// </summary>
            protected override void Run() {
                base.Run();
                TuneStaticCommodities();
                TuneBasicExtras();
                TuneContentScore();
                TuneOutcome();
                // Values are passed to Set as strings, here "2" for the sub-action's base_weight,
                // just as base_score and base_value are set elsewhere in this script.
                Tuning.Get<TunableTuple>("sub_action").Set("base_weight", "2");
                TuneAutonomyTestConditions();
                TuneTestConditions();
                // Runs after all other tuning, so the snippet entry is added only once the
                // interaction is fully built. The two ids are passed as they stand.
                AddToSnippet(24509, 163704);
            }

            /// <summary>
            /// Extends the inherited tag list. IsJoke is the BooleanPlug added in the outer
            /// OnSetup, which defaults to false, so Interaction_Joke is added only when that box is
            /// turned on in the editor.
            /// </summary>
            protected override void TuneExtraCategoryTags(TunableList list) {
                base.TuneExtraCategoryTags(list);
                if (Compo.GetValueAsBool("IsJoke")) {
                    list.Add("Interaction_Joke");
                }
            }

            /// <summary>
            /// Builds test_autonomous as a list of inner lists. Each Add&lt;TunableList&gt;()
            /// starts a new inner group, and the helpers write into whichever inner list they are
            /// given. Four groups result: {31100, 34737}, {buff whitelist 136654}, {126907, 34737}
            /// and {buff whitelist 134572, 34737}. When editing, keep a test in the same inner list
            /// as its partners, because passing it a different Add result moves it into another
            /// group.
            /// </summary>
            protected void TuneAutonomyTestConditions() {
                TunableList autSituationsTunables = Tuning.Get<TunableList>("test_autonomous");
                TunableList autSituationTunables = autSituationsTunables.Add<TunableList>();
                TestConTuningUtil.TuneTestSetRef(autSituationTunables, 31100);
                TestConTuningUtil.TuneTestSetRef(autSituationTunables, 34737);
                // This group is created inline and holds only the buff whitelist. No test set ref
                // joins it.
                TestConTuningUtil.TuneBuffWhitelistTest(autSituationsTunables.Add<TunableList>(), new string[] { "136654" });
                TunableList autSituationTunables2 = autSituationsTunables.Add<TunableList>();
                TestConTuningUtil.TuneTestSetRef(autSituationTunables2, 126907);
                TestConTuningUtil.TuneTestSetRef(autSituationTunables2, 34737);
                TunableList autSituationTunables3 = autSituationsTunables.Add<TunableList>();
                // Buff 134572 also receives the content score value of 10 in
                // TuneContentScoreForBuffs.
                TestConTuningUtil.TuneBuffWhitelistTest(autSituationTunables3, new string[] { "134572" });
                TestConTuningUtil.TuneTestSetRef(autSituationTunables3, 34737);
            }

            /// <summary>
            /// Appends extras to basic_extras in call order: four loot entries and two broadcaster
            /// entries that share one id.
            /// </summary>
            protected void TuneBasicExtras() {
                TunableList extrasList = Tuning.Get<TunableList>("basic_extras");
                InteractionTuningUtil.TuneBasicExtrasLoot(extrasList, 162659);
                // This is the only loot entry that passes the extra true argument to the helper.
                InteractionTuningUtil.TuneBasicExtrasLoot(extrasList, 165621, true);
                InteractionTuningUtil.TuneBasicExtrasBroadcaster(extrasList, 125441);
                // Same broadcaster id as the line above, added a second time with the TargetSim
                // participant, so two separate entries result.
                InteractionTuningUtil.TuneBasicExtrasBroadcaster(extrasList, 125441, "TargetSim");
                InteractionTuningUtil.TuneBasicExtrasLoot(extrasList, 195995);
                InteractionTuningUtil.TuneBasicExtrasLoot(extrasList, 199466);
            }

            /// <summary>
            /// Switches content_score to its enabled variant and fills it. The tuple that
            /// SetVariant returns is the one every preference method below writes into, so all five
            /// methods share it alongside base_score.
            /// </summary>
            protected void TuneContentScore() {
                TunableTuple contentScoreTuple = Tuning.SetVariant<TunableTuple>("content_score", variantToEnable: "enabled");
                contentScoreTuple.Set("base_score", "1");
                // The front page cooldown gets 60, 60 and -4 as the helper's three arguments, in
                // the order the helper defines.
                InteractionTuningUtil.TuneFrontPageCooldown(contentScoreTuple, 60, 60, -4);
                TuneContentScoreForBuffs(contentScoreTuple);
                TuneContentScoreForMood(contentScoreTuple);
                TuneContentScoreForRelationships(contentScoreTuple);
                TuneContentScoreForSocialContext(contentScoreTuple);
                TuneContentScoreForTraits(contentScoreTuple);
            }

            /// <summary>
            /// Switches outcome to its test_based variant, then fills one fallback outcome and four
            /// tested outcomes. All five outcomes read BalloonCategory and an animation ref from
            /// Compo, so those schema items must exist at export time. Animation, event and loot
            /// settings are written separately for each outcome, not shared between them.
            /// </summary>
            protected void TuneOutcome() {
                TunableTuple outcomeTuningTuple = Tuning.SetVariant<TunableTuple>("outcome", variantToEnable: "test_based");

                //Fallback - automatically run if no test works
                TunableTuple fallbackOutcomeResultTuple = outcomeTuningTuple.Get<TunableList>("fallback_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");
                // The fallback uses SuccessAnimation and the same eleven loot ids as the extreme
                // success outcome, but filters loot by the SomewhatSuccess flag, which LootValue
                // defaults to true.
                InteractionTuningUtil.TuneSimpleAnimation(fallbackOutcomeResultTuple, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"));
                // All five outcomes built here add this same event name to their events_to_send
                // list.
                fallbackOutcomeResultTuple.Get<TunableList>("events_to_send").Add("actorCareer_PrePerformance_Funny");
                // The final string names the LootValue flag used to filter loot. It must match a
                // key added in LootValue.OnSetup exactly.
                InteractionTuningUtil.TuneLootList(fallbackOutcomeResultTuple, Compo, new string[] { "10954", "39109", "36121", "11036", "31828", "11080", "24121", "23800", "37839", "104567", "165502" }, "SomewhatSuccess");
            
            
                //Tested Outcomes
                TunableList outcomesList = outcomeTuningTuple.Get<TunableList>("tested_outcomes");
                // Tested outcomes are appended in this order, so index 0 of outcomesList is
                // extreme success and index 3 is the social failure.
                TuneOutcome1ExtremeSuccess(outcomesList);
                TuneOutcome2SomewhatFailure(outcomesList);
                TuneOutcome3ExtremeFailure(outcomesList);
                TuneOutcome4SocialFailure(outcomesList);
            }

            /// <summary>
            /// Appends three static commodity entries, each an id paired with its number (4, 2 and
            /// 100).
            /// </summary>
            protected void TuneStaticCommodities() {
                TunableList staticCommoditiesList = Tuning.Get<TunableList>("_static_commodities");
                InteractionTuningUtil.TuneStaticCommodity(staticCommoditiesList, 137859, 4);
                InteractionTuningUtil.TuneStaticCommodity(staticCommoditiesList, 120613, 2);
                InteractionTuningUtil.TuneStaticCommodity(staticCommoditiesList, 134723, 100);
            }

            /// <summary>
            /// This resource id is kept as a string, while PieMenuCategory below is a ulong.
            /// </summary>
            public override string AvailabilityScoreResource {
                get;
            } = "24571";

            /// <summary>
            /// A fixed tag set used for every export. Interaction_Joke is not listed here;
            /// TuneExtraCategoryTags adds it only when IsJoke is set.
            /// </summary>
            public override IEnumerable<string> CategoryTags {
                get;
            } = new[] {
                "Interaction_Chat",
                "Interaction_Funny",
                "Interaction_Mixer",
                "Interaction_All",
                "Interaction_SocialAll",
                "Interaction_SocialMixer",
                "Interaction_Social_Contagious",
                "Interaction_Skill_Child_Social",
                "Interaction_Party"
            };

            public override ulong PieMenuCategory {
                get; 
            } = 15508;

            public override string QueueIcon {
                get;
            } = "2f7d0004:00000000:4b90d2a210f78639";

            /// <summary>
            /// A single buff preference: 134572 with a value of 10. The same buff is whitelisted in
            /// the fourth autonomous test group.
            /// </summary>
            private void TuneContentScoreForBuffs(TunableTuple tuple) {
                InteractionTuningUtil.TuneContentScoreValue(tuple.Get<TunableList>("buff_preference"), 134572, 10);
            }

            /// <summary>
            /// Fills mood_preference with fifteen entries, ids 14632 through 14646. Calls without a
            /// third argument use the helper's default score. 14632 is set to 0 explicitly, and
            /// 14635 is the only negative entry, at -5.
            /// </summary>
            private void TuneContentScoreForMood(TunableTuple tuple) {
                TunableList moodScores = tuple.Get<TunableList>("mood_preference");
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14632, 0);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14633, 1);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14634, 1);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14635, -5);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14636, 2);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14637);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14638, 2);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14639, 1);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14640, 4);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14641, 1);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14642, 5);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14643);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14644, 3);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14645);
                InteractionTuningUtil.TuneContentScoreValue(moodScores, 14646);
            }

            /// <summary>
            /// Fills relationship_bit_preference. Most ids get 1, and 15794, 15795, 15797 to 15800
            /// and 75294 get 3. The ids are not in numeric order, so search for an id before adding
            /// it to avoid a second entry for the same bit.
            /// </summary>
            private void TuneContentScoreForRelationships(TunableTuple tuple) {
                TunableList relScoresList = tuple.Get<TunableList>("relationship_bit_preference");
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 10150, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15792, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15794, 3);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15795, 3);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15796, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15797, 3);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15798, 3);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15799, 3);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15800, 3);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15802, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15811, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15812, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15814, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15815, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15816, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15817, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15822, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15825, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15828, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15829, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15830, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15831, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15832, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15833, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15834, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15835, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15836, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15837, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15838, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15839, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15840, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15841, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15842, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 15843, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161909, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161910, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161911, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161922, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161923, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161924, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161930, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161931, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161932, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161933, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161934, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161935, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161968, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161969, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161970, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161971, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161972, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161973, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161974, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161975, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161976, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161977, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161978, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161979, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161980, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161981, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161982, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 161983, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 162482, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 26560, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 34619, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 75294, 3);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 77585, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 77633, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 77634, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 77647, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 77648, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 8802, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 8805, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 8807, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 8808, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 8809, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 8812, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 8824, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 8826, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 8829, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 99429, 1);
                InteractionTuningUtil.TuneContentScoreValue(relScoresList, 9989, 1);
            }

            /// <summary>
            /// Fills social_context_preference. Values range from 1 up to 13 for 24079, with 24077
            /// at 10, 24085 at 7, 24032 at 5, and 24086 and 24087 at 3.
            /// </summary>
            private void TuneContentScoreForSocialContext(TunableTuple tuple) {
                TunableList contextScores = tuple.Get<TunableList>("social_context_preference");
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 111600, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 111601, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 111602, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24032, 5);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24076, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24077, 10);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24078, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24079, 13);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24080, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24081, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24082, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24083, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24085, 7);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24086, 3);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24087, 3);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24088, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24089, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextScores, 24090, 1);
            }

            /// <summary>
            /// Fills trait_preference. Every trait scores 1 except 16836, 16857 and 9332, which
            /// score -4, and 9337, which scores 4.
            /// </summary>
            private void TuneContentScoreForTraits(TunableTuple tuple) {
                TunableList traitScores = tuple.Get<TunableList>("trait_preference");
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 102336, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 124879, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 125437, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 126088, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 131783, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 132589, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 132627, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 157978, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 157979, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16823, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16824, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16826, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16830, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16832, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16833, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16836, -4);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16838, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16841, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16843, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16844, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16845, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16848, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16850, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16857, -4);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16858, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 16860, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 27176, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 27419, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 27454, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 27913, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 27914, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 27915, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 27916, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 27917, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 27918, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 29571, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 34316, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 34317, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 34318, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 34319, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 34320, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 9322, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 9332, -4);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 9337, 4);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 9599, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 9602, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 9604, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 9617, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitScores, 9620, 1);
            }

            /// <summary>
            /// Adds one tested outcome: a potential outcome with SuccessAnimation and loot filtered
            /// by ExtremeSuccess, guarded by a score test on 24570 with the value 40. No comparison
            /// string is passed, so the helper's default comparison applies, while both score-based
            /// failure outcomes pass LESS_OR_EQUAL. outcome_result is not set here, unlike the
            /// three failure outcomes.
            /// </summary>
            private void TuneOutcome1ExtremeSuccess(TunableList outcomesList) {
                TunableTuple outcomeTuple = outcomesList.Add<TunableTuple>();
                TunableTuple potentialOutcomeTuple = outcomeTuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(potentialOutcomeTuple, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"));
                potentialOutcomeTuple.Get<TunableList>("events_to_send").Add("actorCareer_PrePerformance_Funny");
                InteractionTuningUtil.TuneLootList(potentialOutcomeTuple, Compo, new string[] { "10954", "39109", "36121", "11036", "31828", "11080", "24121", "23800", "37839", "104567", "165502" }, "ExtremeSuccess");
                TestConTuningUtil.TuneTestBasedScore(outcomeTuple.Get<TunableList>("tests").Add<TunableList>(), 24570, 40);
            }

            /// <summary>
            /// Same shape as the extreme success outcome, but with FailureAnimation, a different
            /// ten-id loot list filtered by SomewhatFailure, outcome_result set to FAILURE, and a
            /// score test of 24570 less than or equal to 5.
            /// </summary>
            private void TuneOutcome2SomewhatFailure(TunableList outcomesList) {
                TunableTuple outcomeTuple = outcomesList.Add<TunableTuple>();
                TunableTuple potentialOutcomeTuple = outcomeTuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(potentialOutcomeTuple, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));
                potentialOutcomeTuple.Get<TunableList>("events_to_send").Add("actorCareer_PrePerformance_Funny");
                InteractionTuningUtil.TuneLootList(potentialOutcomeTuple, Compo, new string[] { "10954", "39109", "36121", "24122", "31828", "37832", "38109", "38110", "11042", "104567" }, "SomewhatFailure");
                potentialOutcomeTuple.Set<TunableEnum>("outcome_result", "FAILURE");
                // The thresholds overlap. A score of -10 satisfies both this test (at most 5) and
                // the next outcome's test (at most -5), while a score of 3 satisfies only this
                // one. Changing either number changes how the two failure bands overlap.
                TestConTuningUtil.TuneTestBasedScore(outcomeTuple.Get<TunableList>("tests").Add<TunableList>(), 24570, 5, "LESS_OR_EQUAL");
            }
            private void TuneOutcome3ExtremeFailure(TunableList outcomesList) {
                TunableTuple outcomeTuple = outcomesList.Add<TunableTuple>();
                TunableTuple potentialOutcomeTuple = outcomeTuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(potentialOutcomeTuple, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));
                potentialOutcomeTuple.Get<TunableList>("events_to_send").Add("actorCareer_PrePerformance_Funny");
                // Uses the same ten loot ids as the somewhat failure outcome; only the
                // ExtremeFailure flag differs, and LootValue defaults that flag to false.
                InteractionTuningUtil.TuneLootList(potentialOutcomeTuple, Compo, new string[] { "10954", "39109", "36121", "24122", "31828", "37832", "38109", "38110", "11042", "104567" }, "ExtremeFailure");
                potentialOutcomeTuple.Set<TunableEnum>("outcome_result", "FAILURE");
                TestConTuningUtil.TuneTestBasedScore(outcomeTuple.Get<TunableList>("tests").Add<TunableList>(), 24570, -5, "LESS_OR_EQUAL");
            }
            /// <summary>
            /// potentialOutcomeTuple is kept in its own variable because this outcome, unlike the
            /// others, writes weight on the potential outcome entry itself and not on its inner
            /// outcome tuple.
            /// </summary>
            private void TuneOutcome4SocialFailure(TunableList outcomesList) {
                TunableTuple outcomeTuple = outcomesList.Add<TunableTuple>();
                TunableTuple potentialOutcomeTuple = outcomeTuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
                TunableTuple potentialOutcomeResultTuple = potentialOutcomeTuple.Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(potentialOutcomeResultTuple, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));
                potentialOutcomeResultTuple.Get<TunableList>("events_to_send").Add("actorCareer_PrePerformance_Funny");
                // The shortest loot list here, six ids, filtered by the BoredomFailure flag.
                InteractionTuningUtil.TuneLootList(potentialOutcomeResultTuple, Compo, new string[] { "36121", "10954", "23796", "31828", "11042", "104567" }, "BoredomFailure");
                potentialOutcomeResultTuple.Set<TunableEnum>("outcome_result", "FAILURE");
                // base_value 999 is set only on this potential outcome; the other three tested
                // outcomes leave weight untouched.
                potentialOutcomeTuple.Get<TunableTuple>("weight").Set("base_value", "999");
                // Enables the response variant, switches it to individual, and takes its
                // animations list so the actor and the listeners each get their own reaction
                // animation below.
                TunableList reactionAnimationList = potentialOutcomeResultTuple.Get<TunableVariant>("response").SetVariant<TunableTuple>("enabled", variantToEnable: "individual").Get<TunableList>("animations");
                InteractionTuningUtil.TuneReactionAnimation(reactionAnimationList, 28356, "Actor");
                InteractionTuningUtil.TuneReactionAnimation(reactionAnimationList, 28354, "Listeners");
                // Unlike the other three tested outcomes, this one is gated by a test set ref
                // (31850) instead of a score test.
                TestConTuningUtil.TuneTestSetRef(outcomeTuple.Get<TunableList>("tests").Add<TunableList>(), 31850);
            }

            /// <summary>
            /// Appends global tests to test_globals in call order: target blacklists for one buff
            /// and one trait, a test set ref, an interaction test on the actor, age tests for the
            /// actor and the target, and then the inherited TuneMetStatus.
            /// </summary>
            private void TuneTestConditions() {
                TunableList testConditionsList = Tuning.Get<TunableList>("test_globals");
                //Target Blacklist
                TestConTuningUtil.TuneBuffBlacklistTest(testConditionsList, new string[] { "99711" }, "TargetSim");
                TestConTuningUtil.TuneTraitBlacklistTest(testConditionsList, new string[] { "133798" }, "TargetSim");
                TestConTuningUtil.TuneTestSetRef(testConditionsList, 98923);
                //Actor and Target Conditions
                TestConTuningUtil.TuneInteractionTest(testConditionsList, new string[] { "106223" }, true, "Actor");
                // No participant argument is passed, so the helper's default participant is used.
                // The next call repeats the same five ages for TargetSim.
                TestConTuningUtil.TuneSimInfoTest(testConditionsList, new string[] {
                    "CHILD",
                    "TEEN",
                    "YOUNGADULT",
                    "ADULT",
                    "ELDER"
                });
                TestConTuningUtil.TuneSimInfoTest(testConditionsList, new string[] {
                    "CHILD",
                    "TEEN",
                    "YOUNGADULT",
                    "ADULT",
                    "ELDER"
                }, "TargetSim");
                // Inherited helper, called last so its entries follow the tests above in the same
                // list.
                TuneMetStatus(testConditionsList);
            }
        }
        #endregion

        #region Schema - UI
        /// <summary>
        /// Adds editor fields on top of the base schema. The keys SuccessAnimation,
        /// FailureAnimation and IsJoke are the names the export script reads through Compo, so
        /// renaming one here means renaming every lookup of it as well.
        /// </summary>
        protected override void OnSetup(PropSchema schema) {
            base.OnSetup(schema);
            // The default is typed input text holding an id and a label, and the picker draws on
            // the Animation preset directory.
            schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation)) {
                Label = "Success Animation",
                DefaultType = RefTypes.Input,
                DefaultInput = "11845 <<< Tell Joke Success",
                PresetDir = nameof(Animation)
            });
            schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation)) {
                Label = "Failure Animation",
                DefaultType = RefTypes.Input,
                DefaultInput = "11844 <<< Tell Joke Failure",
                PresetDir = nameof(Animation)
            });
            // Defaults to false, so an export adds no Interaction_Joke tag unless this box is
            // checked.
            schema.Add("IsJoke", new BooleanPlug("Count Towards \"Tell Joke\" Goals", false));
        }
        #endregion

        /// <summary>
        /// Returns a new script on each call and ignores both component and parameter.
        /// </summary>
        public override ExportScript GetExportScript(Component component, object parameter = null) {
            return new BaseExportScript();
        }

        public override string Label {
            get;
        } = "Funny Interaction";

        /// <summary>
        /// Lists the two animation ref keys from OnSetup; IsJoke is not among them.
        /// </summary>
        protected override IEnumerable<string> ExtraPropsToBuildDeprecated {
            get;
        } = new[] {
            "SuccessAnimation",
            "FailureAnimation"
        };

        /// <summary>
        /// Points loot entries at the nested LootValue, whose flag names the outcomes pass to
        /// TuneLootList.
        /// </summary>
        public override Type LootType {
            get;
        } = typeof(LootValue);

        /// <summary>
        /// Loot entry schema with five booleans, one for each key the outcome methods pass. Both
        /// success flags default to true and the three failure flags to false, so a new loot entry
        /// is on for the two success keys and off for the failure keys until edited.
        /// </summary>
        public class LootValue : SocialLootValue {

            protected override void OnSetup(PropSchema schema) {
                base.OnSetup(schema);
                schema.Add("ExtremeSuccess", new BooleanPlug("Run if the interaction is very successful", true));
                schema.Add("SomewhatSuccess", new BooleanPlug("Run if the interaction is somewhat successful", true));
                schema.Add("SomewhatFailure", new BooleanPlug("Run if the interaction somewhat fails", false));
                schema.Add("ExtremeFailure", new BooleanPlug("Run if the interaction badly fails", false));
                schema.Add("BoredomFailure", new BooleanPlug("Run if the interaction fails due to a negative social context (worst type of failure)", false));
            }
        }
    }
}
