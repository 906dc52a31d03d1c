/*
 * Builds a romance-style social interaction template: a schema the editor shows, a loot-value
 * schema of per-outcome switches, and an export script that writes the interaction's tuning tree.
 * The template adds two animation references to its schema; the export script reads them back by
 * key from the component and uses them as success or failure animations in each outcome.
 * RomanceSocialInteraction.LootType points at the nested LootValue, whose boolean keys are the
 * same strings the outcome methods pass to TuneLootList. BaseExportScript.Run fills the tuning in
 * a fixed order. Each list is appended to, so calling a helper twice would duplicate entries.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Animations;
using StandardContent.SocialInteractions.Templates.Bases;
using StandardContent.Utilities;
using System.Collections.Generic;
using System;

namespace StandardContent.SocialInteractions.Templates
{
    /// <summary>
    /// The attribute ties this template to SocialInteraction elements. The second argument is
    /// passed through as it stands.
    /// </summary>
    [AcceptedByElement(typeof(SocialInteraction), 0)]
    public class RomanceSocialInteraction : SocialTemplate
    {
        #region Properties

        public override string Label { get; } = "Romantic Interaction";

        /// <summary>
        /// Links the template to the nested LootValue class, so the eight outcome switches it
        /// declares are the loot options for this interaction.
        /// </summary>
        public override Type LootType { get; } = typeof(LootValue);

        /// <summary>
        /// These names must equal the keys added in SetupSchema and the keys later read with
        /// GetReferenceUInt64Value in the outcome methods. Renaming one without the others leaves
        /// the reads pointing at a key that does not exist.
        /// </summary>
        protected override IEnumerable<string> ExtraPropsToBuild { get; } = new string[]
        {
            "SuccessAnimation",
            "FailureAnimation",
        };

        #endregion Properties

        #region Schema

        /// <summary>
        /// Calls the base schema first so the shared social properties exist before the two
        /// animation references are appended after them.
        /// </summary>
        protected override void SetupSchema(PropSchema schema)
        {
            base.SetupSchema(schema);

            // The success reference defaults to a custom input rather than a preset. Outcomes 1
            // and 6 and the fallback outcome read it as "SuccessAnimation".
            schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation))
            {
                Label = "Success Animation",
                DefaultType = RefTypes.Custom,
                DefaultInput = "12004 <<< Flirty Compliment Success",
                PresetDir = "Animation",
            });

            // The failure reference is read as "FailureAnimation" by outcomes 2, 3, 4, 5 and 7, so
            // one choice here drives every failure branch.
            schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation))
            {
                Label = "Failure Animation",
                DefaultType = RefTypes.Custom,
                DefaultInput = "12003 <<< Flirty Compliment Failure",
                PresetDir = "Animation",
            });
        }

        /// <summary>
        /// Ignores both the component and the parameter and returns a fresh script on every call.
        /// The script reaches the component later through its own Compo member.
        /// </summary>
        public override ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        #endregion Schema

        #region LootValue

        /// <summary>
        /// Holds the per-outcome loot switches. Each key here is the last argument of one
        /// TuneLootList call in the export script, so a key and its call must be renamed together.
        /// </summary>
        public class LootValue : SocialLootValue
        {
            #region Schema

            /// <summary>
            /// Three success switches default to true and five failure switches default to false. A
            /// new loot entry therefore runs on success outcomes unless the user turns it off.
            /// </summary>
            protected override void SetupSchema(PropSchema schema)
            {
                base.SetupSchema(schema);

                // Consulted by TuneOutcome1ExtremeSuccess, whose score test needs a total of at
                // least 50.
                schema.Add("ExtremeSuccess", BooleanPlug.CreateSimple("Run if the interaction is very successful", true));

                // Also consulted by the fallback outcome in TuneOutcome, which runs when no tested
                // outcome applies.
                schema.Add("SomewhatSuccess", BooleanPlug.CreateSimple("Run if the interaction is somewhat successful", true));

                schema.Add("UnflirtySuccess", BooleanPlug.CreateSimple("Run if the interaction succeeds when one of the Sims is (equivelent of somewhat succeeding)", true));

                // Consulted by TuneOutcome2SomewhatFailure, which needs a score of at most 0.
                schema.Add("SomewhatFailure", BooleanPlug.CreateSimple("Run if the interaction somewhat fails", false));

                // Consulted by TuneOutcome3ExtremeFailure. Its threshold of -15 lies inside the
                // somewhat-failure range, so a score of -20 passes both score tests.
                schema.Add("ExtremeFailure", BooleanPlug.CreateSimple("Run if the interaction badly fails", false));

                schema.Add("UnflirtyFailure", BooleanPlug.CreateSimple("Run if the interaction fails when one of the Sims is (equivelent of badly failing)", false));

                // Consulted by TuneOutcome4SocialFailure, the outcome with the largest weight,
                // 999.
                schema.Add("BoredomFailure", BooleanPlug.CreateSimple("Run if the interaction fails due to a negative social context (worst type of failure)", false));

                // Consulted by TuneOutcome5FlowerArrangingFailure, which is gated on a TargetSim
                // buff test instead of a score threshold.
                schema.Add("FlowerArrangingFailure", BooleanPlug.CreateSimple("Run if the interaction fails due to the target being faithful to another Sim as a result of the Flower Arranging skill", false));
            }

            #endregion Schema
        }

        #endregion LootValue

        #region ExportScript

        /// <summary>
        /// Writes the interaction's tuning through a sequence of helpers. Each helper fetches its
        /// own node from Tuning, so they share no local state, only the tuning tree and the
        /// component.
        /// </summary>
        public class BaseExportScript : SocialExportScript
        {
            #region Overrides

            /// <summary>
            /// Order matters for list-valued nodes, because each helper appends and entries keep
            /// the order in which they were added.
            /// </summary>
            protected override void Run()
            {
                // Runs the base social export before anything here, so the values below are
                // written on top of what the base script set.
                base.Run();

                // Fills "_static_commodities" before the extras and scoring sections. This is a
                // separate list from the ones those sections touch.
                TuneStaticCommodities();

                TuneBasicExtras();

                TuneContentScore();

                // 14643 is also added as a mood test in the autonomy tests and scored -99999 in
                // mood_preference, so this id recurs across three sections.
                Tuning.Get<TunableList>("mood_list").Add<TunableBasic>("14643");

                // Outcome tuning reads the component's animation references and loot switches, so
                // it depends on the component having those keys.
                TuneOutcome();

                // The weight is written as the string "8", like every other numeric value set
                // through TunableBasic in this script.
                Tuning.Get<TunableTuple>("sub_action").Set<TunableBasic>("base_weight", "8");

                TuneAutonomyTestConditions();

                TuneTestConditions();

                // Booleans go into the tuning as the text "True", matching the other flags in this
                // file.
                Tuning.Set<TunableBasic>("test_incest", "True");

                // Passes two fixed ids to the inherited snippet helper after all of the
                // interaction's own tuning is written.
                AddToSnippet(24510, 163713);
            }

            /// <summary>
            /// Fixed tags returned for every export of this template. Editing the list changes
            /// every interaction built from it.
            /// </summary>
            public override IEnumerable<string> CategoryTags { get; } = new string[]
            {
                "Social_Flirty",
                "Interaction_Chat",
                "Interaction_Mixer",
                "Interaction_All",
                "Interaction_SocialAll",
                "Interaction_SocialMixer",
                "Interaction_Social_Contagious",
            };

            /// <summary>
            /// A fixed pie-menu category id, returned unchanged for every component.
            /// </summary>
            public override ulong PieMenuCategory { get; } = 15510;

            /// <summary>
            /// A fixed resource key string, kept exactly as written.
            /// </summary>
            public override string QueueIcon { get; } = "2f7d0004:00000000:d2da0a0c5a0bc252";

            #endregion Overrides

            /// <summary>
            /// Appends five separate test groups to "test_autonomous". Four start with a
            /// gender-preference test and one has none. The groups differ only in what each one
            /// appends, so their order below is the order in which they appear in the tuning.
            /// </summary>
            protected void TuneAutonomyTestConditions()
            {
                TunableList autoTests = Tuning.Get<TunableList>("test_autonomous");

                // The first group uses the gender test without the fallback flag and adds two mood
                // tests and a buff blacklist before its test-set references.
                TunableList oppositeGenderTestList = autoTests.Add<TunableList>();

                TuneGenderPreference(oppositeGenderTestList);

                TestConTuningUtil.TuneMoodTest(oppositeGenderTestList, 14632, true);

                TestConTuningUtil.TuneMoodTest(oppositeGenderTestList, 14643, true);

                TestConTuningUtil.TuneBuffBlacklistTest(oppositeGenderTestList, new[] { "12847" });

                TestConTuningUtil.TuneTestSetRef(oppositeGenderTestList, 27934);

                TestConTuningUtil.TuneTestSetRef(oppositeGenderTestList, 34737);

                TestConTuningUtil.TuneTestSetRef(oppositeGenderTestList, 154175);

                // The second, third and fourth groups pass true, so their gender test carries the
                // fallback flag set in TuneGenderPreference.
                TunableList fallbackTestList = autoTests.Add<TunableList>();

                TuneGenderPreference(fallbackTestList, true);

                TestConTuningUtil.TuneTestSetRef(fallbackTestList, 126907);

                TestConTuningUtil.TuneTestSetRef(fallbackTestList, 34737);

                TestConTuningUtil.TuneTestSetRef(fallbackTestList, 154175);

                // The third group gates on three whitelisted buffs passed as one array to a single
                // test, then reuses 34737 and 154175 from the groups above.
                TunableList maleTestList = autoTests.Add<TunableList>();

                TuneGenderPreference(maleTestList, true);

                TestConTuningUtil.TuneBuffWhitelistTest(maleTestList, new[] { "136256", "136216", "135699" });

                TestConTuningUtil.TuneTestSetRef(maleTestList, 34737);

                TestConTuningUtil.TuneTestSetRef(maleTestList, 154175);

                // The fourth group replaces the buff test with a situation-job test and keeps only
                // the 154175 reference.
                TunableList femaleTestList = autoTests.Add<TunableList>();

                TuneGenderPreference(femaleTestList, true);

                TestConTuningUtil.TuneSituationJobTest(femaleTestList, new[] { "141135" });

                TestConTuningUtil.TuneTestSetRef(femaleTestList, 154175);

                // The fifth group has no gender test. It checks one buff set on the default
                // participant and a second set on TargetSim.
                TunableList nonTraditionalGenderTestList = autoTests.Add<TunableList>();

                TestConTuningUtil.TuneBuffWhitelistTest(nonTraditionalGenderTestList, new[] { "150029", "150053", "150052" });

                TestConTuningUtil.TuneBuffWhitelistTest(nonTraditionalGenderTestList, new[] { "150023", "150036", "150037" }, "TargetSim");
            }

            /// <summary>
            /// Appends to "basic_extras" in order: one loot, a loot pair, the jealousy broadcaster
            /// variant, then two more loots. Moving the broadcaster call changes where the
            /// broadcaster sits in the list.
            /// </summary>
            protected void TuneBasicExtras()
            {
                TunableList basicExtras = Tuning.Get<TunableList>("basic_extras");

                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 162659);

                // The pair goes in through the array overload with the extra flag set to true,
                // unlike the single-id calls around it.
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, new[] { "165621", "168312" }, true);

                TuneComplexJealousyBroadcasters(basicExtras);

                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 199497);

                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 184986);
            }

            /// <summary>
            /// Adds one "broadcaster" variant with two broadcaster types. The first fires for clubs
            /// that encourage the interaction and stops further processing. The second fires for
            /// clubs that do not encourage it, or where the broadcaster is not a member. The
            /// participant is set once on the shared variant after both types are built.
            /// </summary>
            private void TuneComplexJealousyBroadcasters(TunableList basicExtrasList)
            {
                TunableTuple broadcasterVariant = basicExtrasList.AddVariant<TunableTuple>("broadcaster");

                TunableList broadcasterTypes = broadcasterVariant.Get<TunableList>("broadcaster_types");

                // First type: item 129459 with stop_processing "True", so a match here ends
                // processing before the second type is reached.
                TunableTuple jealousyClubBroadcaster = broadcasterTypes.Add<TunableTuple>();

                jealousyClubBroadcaster
                    .Set<TunableBasic>("item", "129459")
                    .Set<TunableBasic>("stop_processing", "True");

                // One test group holding a single club_test variant. Nesting a list inside "test"
                // makes it a group of its own.
                TunableTuple jealousyClubTestVariant = jealousyClubBroadcaster
                    .Get<TunableList>("test")
                    .Add<TunableList>().AddVariant<TunableTuple>("club_test");

                jealousyClubTestVariant
                    .Set<TunableVariant>("affordance_rule", "enabled")
                    .Set<TunableVariant>("enabled", "is_encouraged");

                jealousyClubTestVariant.Set<TunableVariant>("club", "use_any_club");

                // The second type has no stop_processing value set.
                TunableTuple jealousyDislikedClubBroadcaster = broadcasterTypes.Add<TunableTuple>();

                jealousyDislikedClubBroadcaster.Set<TunableBasic>("item", "76132");

                // This list gets two separate groups, one for the affordance rule and one for
                // membership, instead of both tests in one group.
                TunableList jealousyDislikedClubTestList = jealousyDislikedClubBroadcaster.Get<TunableList>("test");

                TunableTuple clubTestLikeVariant = jealousyDislikedClubTestList.Add<TunableList>().AddVariant<TunableTuple>("club_test");

                clubTestLikeVariant
                    .Set<TunableVariant>("affordance_rule", "enabled")
                    .Set<TunableVariant>("enabled", "is_not_encouraged");

                clubTestLikeVariant.Set<TunableVariant>("club", "use_any_club");

                // The membership group sets club first and then club_status, the reverse of the
                // order used in the group above. The keys differ, so the order only affects write
                // sequence.
                TunableTuple clubTestMemberVariant = jealousyDislikedClubTestList.Add<TunableList>().AddVariant<TunableTuple>("club_test");

                clubTestMemberVariant.Set<TunableVariant>("club", "use_any_club");

                clubTestMemberVariant
                    .Set<TunableVariant>("club_status", "enabled")
                    .Set<TunableVariant>("enabled", "Not Member");

                // Set after both types are built, because it sits on the outer variant rather than
                // on either type.
                broadcasterVariant.Set<TunableEnum>("participant", "TargetSim");
            }

            /// <summary>
            /// Switches "content_score" to its "enabled" variant and fills that one tuple. Every
            /// preference list below lives inside the returned tuple, so it must be created first.
            /// </summary>
            protected void TuneContentScore()
            {
                // The returned tuple is the parent for every following call in this method.
                TunableTuple tuple = Tuning.SetVariant<TunableTuple>("content_score", "enabled");

                tuple.Set<TunableBasic>("base_score", "6");

                // The three numbers are passed straight to the shared helper without being changed
                // here.
                InteractionTuningUtil.TuneFrontPageCooldown(tuple, 60, 60, -4);

                // The buff, mood, relationship and social-context lists fill before the gender
                // flag and topic, and the trait list comes last. Each writes its own key, so the
                // order only fixes write sequence.
                TuneContentScoreForBuffs(tuple);

                TuneContentScoreForMood(tuple);

                TuneContentScoreForRelationships(tuple);

                TuneContentScoreForSocialContext(tuple);

                // Stored as text "True" on the enabled content-score tuple, next to base_score
                // "6".
                tuple.Set<TunableBasic>("test_gender_preference", "True");

                // A single topic id appended to an otherwise empty list.
                tuple.Get<TunableList>("topic_preferences").Add<TunableBasic>("28578");

                TuneContentScoreForTraits(tuple);
            }

            /// <summary>
            /// Four buff weights. 182293 at 200 outweighs the other three combined (50 + 10 + 15 =
            /// 75).
            /// </summary>
            private void TuneContentScoreForBuffs(TunableTuple tuple)
            {
                TunableList buffList = tuple.Get<TunableList>("buff_preference");

                InteractionTuningUtil.TuneContentScoreValue(buffList, 136216, 50);

                InteractionTuningUtil.TuneContentScoreValue(buffList, 163779, 10);

                InteractionTuningUtil.TuneContentScoreValue(buffList, 168268, 15);

                InteractionTuningUtil.TuneContentScoreValue(buffList, 182293, 200);
            }

            /// <summary>
            /// Fifteen mood weights, from 14632 through 14646 with none skipped. Two are -99999 and
            /// the rest range from -3 to 8.
            /// </summary>
            private void TuneContentScoreForMood(TunableTuple tuple)
            {
                TunableList moodList = tuple.Get<TunableList>("mood_preference");

                // -99999 is far below every other weight in the lists of this method (the largest
                // is 8), so any total it enters stays strongly negative.
                InteractionTuningUtil.TuneContentScoreValue(moodList, 14632, -99999);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14633, -2);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14634, 3);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14635, -3);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14636, 2);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14637, 0);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14638, 8);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14639, 1);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14640, 3);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14641, 2);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14642, 3);

                // Matches the -99999 given to 14632, and both ids also appear as mood tests in the
                // first autonomy group.
                InteractionTuningUtil.TuneContentScoreValue(moodList, 14643, -99999);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14644, 4);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14645, -3);

                InteractionTuningUtil.TuneContentScoreValue(moodList, 14646, -3);
            }

            /// <summary>
            /// Most relationship bits score 1. The exceptions are 150062 at 50, 15816 and 15822 at
            /// 8, 15825 at 5, and 8824 and 8826 at -20.
            /// </summary>
            private void TuneContentScoreForRelationships(TunableTuple tuple)
            {
                TunableList relBitList = tuple.Get<TunableList>("relationship_bit_preference");

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 10150, 1);

                // At 50 this is the largest relationship weight, fifty times the common value of
                // 1.
                InteractionTuningUtil.TuneContentScoreValue(relBitList, 150062, 50);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15792, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15794, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15795, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15796, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15797, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15798, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15799, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15800, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15802, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15811, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15812, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15814, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15815, 1);

                // One of the two entries at 8 in this list, along with 15822.
                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15816, 8);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15817, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15822, 8);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15825, 5);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15828, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15829, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15830, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15831, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15832, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15833, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15834, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15835, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15836, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15837, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15838, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15839, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15840, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15841, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15842, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 15843, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161909, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161910, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161911, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161922, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161923, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161924, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161930, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161931, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161932, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161933, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161934, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161935, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161968, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161969, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161970, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161971, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161972, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161973, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161974, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161975, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161976, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161977, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161978, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161979, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161980, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161981, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161982, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 161983, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 162482, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 26560, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 34619, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 75294, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 77585, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 77633, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 77634, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 77647, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 77648, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 8802, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 8805, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 8807, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 8808, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 8809, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 8812, 1);

                // One of two negative relationship weights. Together with 8826 it subtracts 40
                // when both apply.
                InteractionTuningUtil.TuneContentScoreValue(relBitList, 8824, -20);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 8826, -20);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 8829, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 99429, 1);

                InteractionTuningUtil.TuneContentScoreValue(relBitList, 9989, 1);
            }

            /// <summary>
            /// Three ids score 1, two score 150, one scores 50, and the remaining twelve score -4.
            /// </summary>
            private void TuneContentScoreForSocialContext(TunableTuple tuple)
            {
                TunableList socialContextList = tuple.Get<TunableList>("social_context_preference");

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 111600, 1);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 111601, 1);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 111602, 1);

                // Like each -4 entry, a single match outweighs the three +1 entries together.
                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24032, -4);

                // 150 is the largest social-context weight, equal only to 24080.
                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24076, 150);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24077, -4);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24078, 50);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24079, -4);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24080, 150);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24081, -4);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24082, -4);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24083, -4);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24085, -4);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24086, -4);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24087, -4);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24088, -4);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24089, -4);

                InteractionTuningUtil.TuneContentScoreValue(socialContextList, 24090, -4);
            }

            /// <summary>
            /// Every trait scores 1 except 132589 at -3.
            /// </summary>
            private void TuneContentScoreForTraits(TunableTuple tuple)
            {
                TunableList traitList = tuple.Get<TunableList>("trait_preference");

                InteractionTuningUtil.TuneContentScoreValue(traitList, 102336, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 124879, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 125437, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 126088, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 131783, 1);

                // The only negative trait. 132589 is also the trait the outcome tests blacklist or
                // whitelist, so it affects both scoring and outcome choice.
                InteractionTuningUtil.TuneContentScoreValue(traitList, 132589, -3);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 132627, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 157978, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 157979, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16823, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16824, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16826, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16830, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16832, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16833, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16836, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16838, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16841, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16843, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16844, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16845, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16848, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16850, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16857, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16858, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 16860, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 27176, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 27419, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 27454, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 27913, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 27914, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 27915, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 27916, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 27917, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 27918, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 29571, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 34316, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 34317, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 34318, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 34319, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 34320, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 9322, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 9332, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 9337, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 9599, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 9602, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 9604, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 9617, 1);

                InteractionTuningUtil.TuneContentScoreValue(traitList, 9620, 1);
            }

            /// <summary>
            /// Appends one "gender_preference" variant to the given list, with Actor as subject and
            /// Listeners as target_sim.
            /// </summary>
            private void TuneGenderPreference(TunableList testList, bool fallback = false)
            {
                TunableTuple genderVariant = testList.AddVariant<TunableTuple>("gender_preference");

                // With fallback false the key is never written, not written as "False", so the
                // exported tuning leaves it out entirely.
                if (fallback)
                {
                    genderVariant.Set<TunableBasic>("fallback_if_no_perference_is_set", "True");
                }

                // Appends to the subject and target_sim lists of the newly added variant, so each
                // call produces its own entries.
                genderVariant.Get<TunableList>("subject").Add<TunableEnum>("Actor");

                genderVariant.Get<TunableList>("target_sim").Add<TunableEnum>("Listeners");
            }

            /// <summary>
            /// Selects the "test_based" outcome variant. It adds one fallback outcome first, then
            /// appends seven tested outcomes in a fixed order. The order of calls is the order of
            /// entries in "tested_outcomes".
            /// </summary>
            protected void TuneOutcome()
            {
                TunableTuple variant = Tuning.SetVariant<TunableTuple>("outcome", "test_based");

                // The fallback entry gets no tests and no weight, only an outcome.
                TunableTuple tests = variant.Get<TunableList>("fallback_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");

                // Both ids are read from the component by key on each call. This read and the ones
                // in the tested outcomes fetch the same values.
                InteractionTuningUtil.TuneSimpleAnimation(tests, PropertyValueMethods.GetReferenceUInt64Value(Compo, "BalloonCategory"), PropertyValueMethods.GetReferenceUInt64Value(Compo, "SuccessAnimation"));

                TuneOutcomeUnflirtyBroadcaster(tests);

                // This loot set is the only one in the file that includes 200804. It is switched
                // by "SomewhatSuccess", which defaults to true.
                InteractionTuningUtil.TuneLootList(tests, Compo, new[] { "10766", "10954", "27854", "11081", "11036", "10900", "37837", "24120", "28581", "32056", "76189", "104567", "133107", "133108", "154622", "155126", "200804" }, "SomewhatSuccess");

                // Every TuneOutcome method below appends exactly one entry to this list.
                TunableList outcomeTestList = variant.Get<TunableList>("tested_outcomes");

                TuneOutcome1ExtremeSuccess(outcomeTestList);

                TuneOutcome2SomewhatFailure(outcomeTestList);

                TuneOutcome3ExtremeFailure(outcomeTestList);

                TuneOutcome4SocialFailure(outcomeTestList);

                TuneOutcome5FlowerArrangingFailure(outcomeTestList);

                TuneOutcome6UnflirtySuccess(outcomeTestList);

                TuneOutcome7UnflirtyFailure(outcomeTestList);
            }

            /// <summary>
            /// Entry with weight 2, success animation and the unflirty broadcaster. Its single test
            /// group needs a score of at least 50 on 24565, trait 132589 absent, and test set
            /// 188306.
            /// </summary>
            private void TuneOutcome1ExtremeSuccess(TunableList outcomesList)
            {
                TunableTuple tuple = outcomesList.Add<TunableTuple>();

                TunableTuple potentialOutcome = tuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>();

                TunableTuple variant = potentialOutcome.Get<TunableTuple>("outcome");

                InteractionTuningUtil.TuneSimpleAnimation(variant, PropertyValueMethods.GetReferenceUInt64Value(Compo, "BalloonCategory"), PropertyValueMethods.GetReferenceUInt64Value(Compo, "SuccessAnimation"));

                TuneOutcomeUnflirtyBroadcaster(variant);

                // The same loot ids as the fallback list except 200804, switched by
                // "ExtremeSuccess".
                InteractionTuningUtil.TuneLootList(variant, Compo, new[] { "10766", "10954", "27854", "11081", "11036", "10900", "37837", "32056", "24120", "28581", "76189", "104567", "133108", "133107", "154622", "155126" }, "ExtremeSuccess");

                // Weight goes on the potential outcome, not on the inner outcome tuple the
                // animation and loot were written to.
                potentialOutcome.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");

                TunableList tests = tuple.Get<TunableList>("tests").Add<TunableList>();

                // The comparison name is passed as a string, so a misspelled operator is not
                // caught by the compiler.
                TestConTuningUtil.TuneTestBasedScore(tests, 24565, 50, "GREATER_OR_EQUAL");

                TestConTuningUtil.TuneTraitBlacklistTest(tests, new[] { "132589" });

                TestConTuningUtil.TuneTestSetRef(tests, 188306);
            }

            /// <summary>
            /// This failure outcome sets no weight. Its single group needs a score of at most 0,
            /// trait 132589 absent on the default participant, set 188306, and trait 199561 absent
            /// on TargetSim.
            /// </summary>
            private void TuneOutcome2SomewhatFailure(TunableList outcomesList)
            {
                TunableTuple tuple = outcomesList.Add<TunableTuple>();

                TunableTuple variant = tuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");

                // The trailing 0 and true are passed on all failure outcomes except the boredom
                // outcome.
                InteractionTuningUtil.TuneSimpleAnimation(variant, PropertyValueMethods.GetReferenceUInt64Value(Compo, "BalloonCategory"), PropertyValueMethods.GetReferenceUInt64Value(Compo, "FailureAnimation"), 0, true);

                InteractionTuningUtil.TuneLootList(variant, Compo, new[] { "10954", "27854", "24126", "11042", "10901", "23797", "36086", "32056", "76189", "99714", "104567", "133106" }, "SomewhatFailure");

                // Marks the inner outcome tuple as FAILURE. The success outcomes never set this
                // key.
                variant.Set<TunableEnum>("outcome_result", "FAILURE");

                TunableList tests = tuple.Get<TunableList>("tests").Add<TunableList>();

                // With a threshold of 0, a score of exactly 0 still passes.
                TestConTuningUtil.TuneTestBasedScore(tests, 24565, 0, "LESS_OR_EQUAL");

                TestConTuningUtil.TuneTraitBlacklistTest(tests, new[] { "132589" });

                TestConTuningUtil.TuneTestSetRef(tests, 188306);

                // The same trait id is checked here on TargetSim and again in outcomes 3 and 4.
                TestConTuningUtil.TuneTraitBlacklistTest(tests, new[] { "199561" }, "TargetSim");
            }

            /// <summary>
            /// Same test shape as the somewhat-failure outcome, with a stricter threshold of -15
            /// and weight 3.
            /// </summary>
            private void TuneOutcome3ExtremeFailure(TunableList outcomesList)
            {
                TunableTuple tuple = outcomesList.Add<TunableTuple>();

                TunableTuple potentialOutcome = tuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>();

                TunableTuple variant = potentialOutcome.Get<TunableTuple>("outcome");

                InteractionTuningUtil.TuneSimpleAnimation(variant, PropertyValueMethods.GetReferenceUInt64Value(Compo, "BalloonCategory"), PropertyValueMethods.GetReferenceUInt64Value(Compo, "FailureAnimation"), 0, true);

                InteractionTuningUtil.TuneLootList(variant, Compo, new[] { "10954", "27854", "24126", "11040", "10899", "26000", "36086", "32056", "76189", "99714", "104567", "133106" }, "ExtremeFailure");

                variant.Set<TunableEnum>("outcome_result", "FAILURE");

                // Weight 3, compared with 2 on extreme success and 999 on the boredom outcome.
                potentialOutcome.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");

                TunableList tests = tuple.Get<TunableList>("tests").Add<TunableList>();

                // A score of -15 passes, and so does anything lower. -10 fails this test but
                // passes the <= 0 test of outcome 2.
                TestConTuningUtil.TuneTestBasedScore(tests, 24565, -15, "LESS_OR_EQUAL");

                TestConTuningUtil.TuneTraitBlacklistTest(tests, new[] { "132589" });

                TestConTuningUtil.TuneTestSetRef(tests, 188306);

                TestConTuningUtil.TuneTraitBlacklistTest(tests, new[] { "199561" }, "TargetSim");
            }

            /// <summary>
            /// Boredom failure: weight 999, a response with reaction animations for Actor and
            /// Listeners, and one test group referencing 32055, 188306 and a TargetSim trait
            /// blacklist. It has no score threshold.
            /// </summary>
            private void TuneOutcome4SocialFailure(TunableList outcomesList)
            {
                TunableTuple tuple = outcomesList.Add<TunableTuple>();

                TunableTuple potentialOutcome = tuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>();

                TunableTuple variant = potentialOutcome.Get<TunableTuple>("outcome");

                InteractionTuningUtil.TuneSimpleAnimation(variant, PropertyValueMethods.GetReferenceUInt64Value(Compo, "BalloonCategory"), PropertyValueMethods.GetReferenceUInt64Value(Compo, "FailureAnimation"));

                InteractionTuningUtil.TuneLootList(variant, Compo, new[] { "10954", "36086", "23796", "32056", "10899", "76189", "104567" }, "BoredomFailure");

                variant.Set<TunableEnum>("outcome_result", "FAILURE");

                // 999 far outweighs the 2 and 3 set on the other entries.
                potentialOutcome.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "999");

                // Enables "response" with the "individual" variant and returns its animation list,
                // so both reactions below land in that one list.
                TunableList negativesList = variant.Get<TunableVariant>("response").SetVariant<TunableTuple>("enabled", "individual").Get<TunableList>("animations");

                InteractionTuningUtil.TuneReactionAnimation(negativesList, 28356, "Actor");

                InteractionTuningUtil.TuneReactionAnimation(negativesList, 28354, "Listeners");

                // Fetches the tests list without adding a group yet; the group is added on the
                // next line.
                TunableList tests = tuple.Get<TunableList>("tests");

                TunableList subfailureTestList = tests.Add<TunableList>();

                TestConTuningUtil.TuneTestSetRef(subfailureTestList, 32055);

                TestConTuningUtil.TuneTestSetRef(subfailureTestList, 188306);

                TestConTuningUtil.TuneTraitBlacklistTest(subfailureTestList, new[] { "199561" }, "TargetSim");
            }

            /// <summary>
            /// Weightless failure outcome gated only by a TargetSim buff whitelist and set 188306.
            /// Its loot is switched by "FlowerArrangingFailure".
            /// </summary>
            private void TuneOutcome5FlowerArrangingFailure(TunableList outcomesList)
            {
                TunableTuple tuple = outcomesList.Add<TunableTuple>();

                TunableTuple variant = tuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");

                InteractionTuningUtil.TuneSimpleAnimation(variant, PropertyValueMethods.GetReferenceUInt64Value(Compo, "BalloonCategory"), PropertyValueMethods.GetReferenceUInt64Value(Compo, "FailureAnimation"), 0, true);

                InteractionTuningUtil.TuneLootList(variant, Compo, new[] { "10954", "27854", "24126", "11042", "10901", "23797", "32056", "76189", "99714", "104567", "133106" }, "FlowerArrangingFailure");

                variant.Set<TunableEnum>("outcome_result", "FAILURE");

                TunableList tests = tuple.Get<TunableList>("tests").Add<TunableList>();

                // Uses a whitelist, so this outcome's test passes only when TargetSim has buff
                // 187703.
                TestConTuningUtil.TuneBuffWhitelistTest(tests, new[] { "187703" }, "TargetSim");

                TestConTuningUtil.TuneTestSetRef(tests, 188306);
            }

            /// <summary>
            /// Unflirty success: weight 3 and the unflirty broadcaster. Two separate test groups
            /// each need set 188306 and trait 132589 on the default participant, with score floors
            /// of 11 and 14.
            /// </summary>
            private void TuneOutcome6UnflirtySuccess(TunableList outcomesList)
            {
                TunableTuple tuple = outcomesList.Add<TunableTuple>();

                TunableTuple potentialOutcome = tuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>();

                TunableTuple variant = potentialOutcome.Get<TunableTuple>("outcome");

                InteractionTuningUtil.TuneSimpleAnimation(variant, PropertyValueMethods.GetReferenceUInt64Value(Compo, "BalloonCategory"), PropertyValueMethods.GetReferenceUInt64Value(Compo, "SuccessAnimation"));

                TuneOutcomeUnflirtyBroadcaster(variant);

                InteractionTuningUtil.TuneLootList(variant, Compo, new[] { "10766", "10954", "27854", "11036", "10900", "23798", "32056", "24120", "76189", "104567", "133107", "154622", "155126", "133108", "9792" }, "UnflirtySuccess");

                // Weight 3, the same as extreme failure.
                potentialOutcome.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");

                TunableList testsList = tuple.Get<TunableList>("tests");

                TunableList tests = testsList.Add<TunableList>();

                TestConTuningUtil.TuneTestSetRef(tests, 188306);

                // Whitelists 132589, the trait that outcomes 1 to 3 blacklist with the same
                // participant argument.
                TestConTuningUtil.TuneTraitWhitelistTest(tests, new[] { "132589" });

                // Total Score >= 11.
                TestConTuningUtil.TuneTestBasedScore(tests, 24565, 11, "GREATER_OR_EQUAL");

                // A second group appended to the same "tests" list, differing from the first only
                // in its score floor.
                TunableList tests_ = testsList.Add<TunableList>();

                TestConTuningUtil.TuneTestSetRef(tests_, 188306);

                TestConTuningUtil.TuneTraitWhitelistTest(tests_, new[] { "132589" });

                // Total Score >= 14.
                TestConTuningUtil.TuneTestBasedScore(tests_, 24565, 14, "GREATER_OR_EQUAL");
            }

            /// <summary>
            /// Unflirty failure: weight 2. One group blacklists 132589 on TargetSim with a score
            /// below 13. The other blacklists it on the default participant with a score below 16.
            /// </summary>
            private void TuneOutcome7UnflirtyFailure(TunableList outcomesList)
            {
                TunableTuple tuple = outcomesList.Add<TunableTuple>();

                TunableTuple potentialOutcome = tuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>();

                TunableTuple variant = potentialOutcome.Get<TunableTuple>("outcome");

                InteractionTuningUtil.TuneSimpleAnimation(variant, PropertyValueMethods.GetReferenceUInt64Value(Compo, "BalloonCategory"), PropertyValueMethods.GetReferenceUInt64Value(Compo, "FailureAnimation"), 0, true);

                InteractionTuningUtil.TuneLootList(variant, Compo, new[] { "10954", "27854", "24126", "11040", "10899", "26000", "32056", "76189", "99714", "104567", "133106", "154622", "155126" }, "UnflirtyFailure");

                variant.Set<TunableEnum>("outcome_result", "FAILURE");

                potentialOutcome.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");

                TunableList tests = tuple.Get<TunableList>("tests").Add<TunableList>();

                // The TargetSim blacklist pairs with the lower cutoff of 13.
                TestConTuningUtil.TuneTraitBlacklistTest(tests, new[] { "132589" }, "TargetSim");

                // Total score < 13.
                TestConTuningUtil.TuneTestBasedScore(tests, 24565, 13, "LESS");

                // Calls Get on "tests" again and adds a second group. A score of 14 passes the "<
                // 16" test here but fails the "< 13" test in the first group.
                TunableList tests_ = tuple.Get<TunableList>("tests").Add<TunableList>();

                TestConTuningUtil.TuneTraitBlacklistTest(tests_, new[] { "132589" });

                // Total score < 16.
                TestConTuningUtil.TuneTestBasedScore(tests_, 24565, 16, "LESS");
            }

            /// <summary>
            /// Appends broadcaster 134003 to the outcome's own "basic_extras". It is called for the
            /// fallback, extreme-success and unflirty-success outcomes only.
            /// </summary>
            private void TuneOutcomeUnflirtyBroadcaster(TunableTuple outcomeTuple)
            {
                InteractionTuningUtil.TuneBasicExtrasBroadcaster(outcomeTuple.Get<TunableList>("basic_extras"), 134003);
            }

            /// <summary>
            /// Five static commodity entries with values 100, 2, 0, 100 and 0, appended in this
            /// order.
            /// </summary>
            protected void TuneStaticCommodities()
            {
                TunableList staticCommoditiesList = Tuning.Get<TunableList>("_static_commodities");

                InteractionTuningUtil.TuneStaticCommodity(staticCommoditiesList, 34851, 100);

                InteractionTuningUtil.TuneStaticCommodity(staticCommoditiesList, 120613, 2);

                InteractionTuningUtil.TuneStaticCommodity(staticCommoditiesList, 136716, 0);

                InteractionTuningUtil.TuneStaticCommodity(staticCommoditiesList, 143727, 100);

                InteractionTuningUtil.TuneStaticCommodity(staticCommoditiesList, 141224, 0);
            }

            /// <summary>
            /// Appends global tests: buff and trait blacklists on TargetSim, test-set references,
            /// an interaction test on Actor, age checks on both sims, matching trait blacklists on
            /// both, a met-status test, then two more test sets.
            /// </summary>
            private void TuneTestConditions()
            {
                TunableList testList = Tuning.Get<TunableList>("test_globals");

                TestConTuningUtil.TuneBuffBlacklistTest(testList, new[] { "99711" }, "TargetSim");

                TestConTuningUtil.TuneTraitBlacklistTest(testList, new[] { "133798" }, "TargetSim");

                TestConTuningUtil.TuneTestSetRef(testList, 98923);

                // The true argument and the "Actor" participant are passed through to the shared
                // helper.
                TestConTuningUtil.TuneInteractionTest(testList, new[] { "106223" }, true, "Actor");

                // Both age checks list the same five ages, once for the default participant and
                // once for TargetSim.
                TestConTuningUtil.TuneSimInfoTest(testList, new[] { "CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER" });

                TestConTuningUtil.TuneSimInfoTest(testList, new[] { "CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER" }, "TargetSim");

                TestConTuningUtil.TuneTestSetRef(testList, 100790);

                // The same three traits are blacklisted twice, once for each participant, so a
                // match on either side fails the globals.
                TestConTuningUtil.TuneTraitBlacklistTest(testList, new[] { "175972", "177810", "178437" });

                TestConTuningUtil.TuneTraitBlacklistTest(testList, new[] { "175972", "177810", "178437" }, "TargetSim");

                // An inherited helper that appends to the same globals list between the two
                // test-set groups.
                TuneMetStatus(testList);

                TestConTuningUtil.TuneTestSetRef(testList, 187992);

                TestConTuningUtil.TuneTestSetRef(testList, 147681);
            }
        }

        #endregion ExportScript
    }
}
