/*
 * Defines a romantic social interaction template whose export writes a large, mostly fixed tuning
 * tree, leaving only a few values to the user's component. OnSetup adds two animation references
 * to the schema. GetExportScript hands back a BaseExportScript, whose Run fills the shared Tuning
 * root section by section and reads the component through Compo for animation and balloon
 * references and for loot. Outcome helpers pass a loot key such as "ExtremeSuccess" to
 * TuneLootList, and LootValue declares those same keys as boolean plugs, so the two lists must
 * stay in step.
 */
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Social.Templates.Bases;
using StandardContent.Shared.Utilities;

namespace StandardContent.Interactions.Social.Templates
{
    /// <summary>
    /// Lets this template be attached to SocialInteraction elements.
    /// </summary>
    [AcceptedByElement((typeof(SocialInteraction)), 0)]
    
    public class RomanceSocialInteraction : SocialOutcome
    {
        #region Attributes & Properties
        public override string Label { get; } = "Romantic Interaction";

        /// <summary>
        /// Points loot entries of this template at the nested LootValue type, whose boolean keys
        /// are the strings the outcome helpers pass to TuneLootList.
        /// </summary>
        public override System.Type LootType { get; } = typeof(LootValue);

        /// <summary>
        /// Lists the two reference properties that OnSetup adds; each string must match the schema
        /// item name there and the PropGetter.GetRefInt lookups in the export script.
        /// </summary>
        protected override IEnumerable<string> ExtraPropsToBuildDeprecated { get; } =
            new[]
            {
                "SuccessAnimation",
                "FailureAnimation"
            };

        #endregion
        #region Methods

        /// <summary>
        /// Ignores both the component and the optional parameter and returns a new BaseExportScript
        /// on every call, so each export starts from a fresh script object.
        /// </summary>
        public override ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Base setup runs first so the schema already holds the inherited items before the two
            // animation references are appended after them.
            base.OnSetup(schema);
            // The success animation reference defaults to a typed-in input value rather than a
            // preset, with presets looked up under the Animation directory. The fallback outcome
            // and outcomes 1 and 6 read it as an integer through PropGetter.GetRefInt.
            schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation)) { Label = "Success Animation", DefaultType = RefTypes.Input, DefaultInput = "12004 <<< Flirty Compliment Success", PresetDir = "Animation" });
            // The failure reference is set up the same way; outcomes 2, 3, 4, 5 and 7 read it.
            schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation)) { Label = "Failure Animation", DefaultType = RefTypes.Input, DefaultInput = "12003 <<< Flirty Compliment Failure", PresetDir = "Animation" });
        }
        #endregion
        #region Sub Classes

        /// <summary>
        /// Export script that writes this template's tuning. Its fixed overrides supply
        /// availability, tags, menu category and icon, and Run assembles the rest through the
        /// helpers below, all of which write into the inherited Tuning root and read the inherited
        /// Compo component.
        /// </summary>
        public class BaseExportScript : SocialExportScript
        {
            /// <summary>
            /// Held as a string while PieMenuCategory below is a ulong; an override must keep the
            /// exact type its base property declares.
            /// </summary>
            public override string AvailabilityScoreResource { get; } = "24566";

            /// <summary>
            /// The property initializer builds this array once per script instance and it is
            /// exported as given.
            /// </summary>
            public override IEnumerable<string> CategoryTags { get; } =
                new[]
                {
                    "Social_Flirty",
                    "Interaction_Chat",
                    "Interaction_Mixer",
                    "Interaction_All",
                    "Interaction_SocialAll",
                    "Interaction_SocialMixer",
                    "Interaction_Social_Contagious"
                };

            public override ulong PieMenuCategory { get; } = 15510;
            public override string QueueIcon { get; } = "2f7d0004:00000000:d2da0a0c5a0bc252";

            /// <summary>
            /// Order of work: base.Run comes first so the inherited tuning exists before anything
            /// is added, then each helper fills its own key of Tuning. Entries that helpers append
            /// to shared lists appear in the order these calls run, so moving a call moves its
            /// entries too.
            /// </summary>
            protected override void Run()
            {
                base.Run();
                TuneStaticCommodities();
                TuneBasicExtras();
                TuneContentScore();
                // Adds mood 14643 to mood_list; the same id gets -99999 in the content-score mood
                // table and a mood test in the first autonomy group.
                Tuning.Get<TunableList>("mood_list").Add<TunableBasic>("14643");
                TuneOutcome();
                // base_weight is written as the string "8"; every basic value in this script is
                // passed as text, numbers and booleans alike.
                Tuning.Get<TunableTuple>("sub_action").Set<TunableBasic>("base_weight", "8");
                TuneAutonomyTestConditions();
                TuneTestConditions();
                Tuning.Set<TunableBasic>("test_incest", "True");
                // Runs last, after the whole tuning tree is written; both ids go straight to the
                // inherited AddToSnippet.
                AddToSnippet(24510, 163713);
            }

            /// <summary>
            /// Adds five independent test groups to test_autonomous, each a nested TunableList.
            /// Groups one to four start with a gender preference test of Actor against Listeners;
            /// only group one omits the fallback flag, and group five has no gender test at all.
            /// Test set 154175 is in groups one to four and 34737 in groups one to three, so
            /// editing either shared set changes several groups at once.
            /// </summary>
            protected void TuneAutonomyTestConditions()
            {
                var autonomousTestList = Tuning.Get<TunableList>("test_autonomous");
                var aTestList1 = autonomousTestList.Add<TunableList>();
                TuneGenderPreference(aTestList1);
                TestConTuningUtil.TuneMoodTest(aTestList1, 14632);
                TestConTuningUtil.TuneMoodTest(aTestList1, 14643);
                // No participant argument is passed here, unlike the TargetSim buff test in group
                // five, so the helper's default participant is checked.
                TestConTuningUtil.TuneBuffBlacklistTest(aTestList1, new[] {"12847"});
                TestConTuningUtil.TuneTestSetRef(aTestList1, 27934);
                TestConTuningUtil.TuneTestSetRef(aTestList1, 34737);
                TestConTuningUtil.TuneTestSetRef(aTestList1, 154175);
                var aTestList2 = autonomousTestList.Add<TunableList>();
                TuneGenderPreference(aTestList2, true);
                TestConTuningUtil.TuneTestSetRef(aTestList2, 126907);
                TestConTuningUtil.TuneTestSetRef(aTestList2, 34737);
                TestConTuningUtil.TuneTestSetRef(aTestList2, 154175);
                var aTestList3 = autonomousTestList.Add<TunableList>();
                TuneGenderPreference(aTestList3, true);
                // Buff 136216 in this whitelist also earns 50 in the content-score buff table.
                TestConTuningUtil.TuneBuffWhitelistTest(aTestList3, new[] {"136256", "136216", "135699"});
                TestConTuningUtil.TuneTestSetRef(aTestList3, 34737);
                TestConTuningUtil.TuneTestSetRef(aTestList3, 154175);
                var aTestList4 = autonomousTestList.Add<TunableList>();
                TuneGenderPreference(aTestList4, true);
                TestConTuningUtil.TuneSituationJobTest(aTestList4, new[] {"141135"});
                TestConTuningUtil.TuneTestSetRef(aTestList4, 154175);
                // Group five has no gender test: it only requires one of three buffs on the
                // default participant and one of three other buffs on TargetSim.
                var aTestList5 = autonomousTestList.Add<TunableList>();
                TestConTuningUtil.TuneBuffWhitelistTest(aTestList5, new[] {"150029", "150053", "150052"});
                TestConTuningUtil.TuneBuffWhitelistTest(aTestList5, new[] {"150023", "150036", "150037"}, "TargetSim");
            }

            protected void TuneBasicExtras()
            {
                // Entries land in basic_extras in call order, so the jealousy broadcaster sits
                // after the first two loot calls and before the last two. The second call passes
                // ids as a string array plus true, while the others pass a single integer id.
                var basicExtrasList = Tuning.Get<TunableList>("basic_extras");
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtrasList, 162659);
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtrasList, new[] {"165621", "168312"}, true);
                TuneComplexJealousyBroadcasters(basicExtrasList);
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtrasList, 199497);
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtrasList, 184986);
            }

            protected void TuneContentScore()
            {
                // Switches content_score to its enabled variant; cs is that variant's body, so
                // every later Set and Get here writes into it rather than into the root. All
                // preference tables are filled through InteractionTuningUtil.TuneContentScoreValue
                // as id and score pairs.
                var cs = Tuning.SetVariant<TunableTuple>("content_score", "enabled");
                cs.Set<TunableBasic>("base_score", "6");
                InteractionTuningUtil.TuneFrontPageCooldown(cs, 60, 60, -4);
                TuneContentScoreForBuffs(cs);
                TuneContentScoreForMood(cs);
                TuneContentScoreForRelationships(cs);
                TuneContentScoreForSocialContext(cs);
                // Content scoring also tests gender preference, alongside the gender tests the
                // autonomy groups add.
                cs.Set<TunableBasic>("test_gender_preference", "True");
                cs.Get<TunableList>("topic_preferences").Add<TunableBasic>("28578");
                TuneContentScoreForTraits(cs);
            }
            
            protected void TuneOutcome()
            {
                // Chooses the test_based outcome variant, which holds one fallback outcome and a
                // list of tested outcomes. The fallback carries no tests of its own and uses the
                // success animation, the unflirty broadcaster and loot keyed SomewhatSuccess.
                var o = Tuning.SetVariant<TunableTuple>("outcome", "test_based");
                // Add creates the single fallback entry; its inner outcome tuple is what the
                // animation, broadcaster and loot calls below fill.
                var fallback = o.Get<TunableList>("fallback_outcomes").Add<TunableTuple>()
                    .Get<TunableTuple>("outcome");
                // Both references are resolved from the component at export time, so the fallback
                // follows whatever the user picks for SuccessAnimation.
                InteractionTuningUtil.TuneSimpleAnimation(fallback,
                    PropGetter.GetRefInt(Compo, "BalloonCategory"),
                    PropGetter.GetRefInt(Compo, "SuccessAnimation"));
                TuneOutcomeUnflirtyBroadcaster(fallback);
                // SomewhatSuccess is used by no tested outcome, so loot flagged with that key is
                // tuned only into the fallback.
                InteractionTuningUtil.TuneLootList(fallback, Compo,
                    new[]
                    {
                        "10766", "10954", "27854", "11081", "11036", "10900", "37837", "24120", "28581", "32056", "76189",
                        "104567", "133107", "133108", "154622", "155126", "200804"
                    },
                    "SomewhatSuccess");
                // Each TuneOutcome helper appends one entry in the order called. Example with
                // score 24565: 60 passes outcome 1's >= 50; -20 passes both outcome 2's <= 0 and
                // outcome 3's <= -15; 30 fails the score tests of outcomes 1 to 3 and outcome 7's
                // < 13 and < 16, but passes outcome 6's >= 11 and >= 14, which also require trait
                // 132589.
                var tested = o.Get<TunableList>("tested_outcomes");
                TuneOutcome1ExtremeSuccess(tested);
                TuneOutcome2SomewhatFailure(tested);
                TuneOutcome3ExtremeFailure(tested);
                TuneOutcome4SocialFailure(tested);
                TuneOutcome5FlowerArrangingFailure(tested);
                TuneOutcome6UnflirtySuccess(tested);
                TuneOutcome7UnflirtyFailure(tested);
            }

            /// <summary>
            /// Adds five static commodities; three pass an extra integer (2, 0 and 0) and the other
            /// two rely on the helper's default for it.
            /// </summary>
            protected void TuneStaticCommodities()
            {
                var sc = Tuning.Get<TunableList>("_static_commodities");
                InteractionTuningUtil.TuneStaticCommodity(sc, 34851);
                InteractionTuningUtil.TuneStaticCommodity(sc, 120613, 2);
                InteractionTuningUtil.TuneStaticCommodity(sc, 136716, 0);
                InteractionTuningUtil.TuneStaticCommodity(sc, 143727);
                InteractionTuningUtil.TuneStaticCommodity(sc, 141224, 0);
            }

            #region Helper Methods
            /// <summary>
            /// Adds one broadcaster variant to basic_extras holding two broadcaster types, with
            /// TargetSim as participant. Type 129459 is tested against any club whose rule marks
            /// this interaction encouraged and sets stop_processing. Type 76132 has two separate
            /// test groups: any club whose rule marks it not encouraged, or a club status of Not
            /// Member for any club.
            /// </summary>
            private void TuneComplexJealousyBroadcasters(TunableList basicExtrasList)
            {
                var be = basicExtrasList.AddVariant<TunableTuple>("broadcaster");
                var bList = be.Get<TunableList>("broadcaster_types");
                var broadcaster1 = bList.Add<TunableTuple>();
                broadcaster1.Set<TunableBasic>("item", "129459");
                // Only the first type sets stop_processing; the second leaves that key unset.
                broadcaster1.Set<TunableBasic>("stop_processing", "True");
                // Chained calls add a new test group under test and put one club_test variant in
                // it.
                var broadcasterTest = broadcaster1.Get<TunableList>("test").Add<TunableList>()
                    .AddVariant<TunableTuple>("club_test");
                // The first Set selects the enabled option of affordance_rule and returns that
                // node, which the second Set fills with is_encouraged.
                broadcasterTest.Set<TunableVariant>("affordance_rule", "enabled")
                    .Set<TunableVariant>("enabled", "is_encouraged");
                broadcasterTest.Set<TunableVariant>("club", "use_any_club");
                var broadcaster2 = bList.Add<TunableTuple>();
                broadcaster2.Set<TunableBasic>("item", "76132");
                // Two sibling lists are added under this test key, giving the second type two
                // separate test groups rather than one combined group.
                var broadcasterTest2List = broadcaster2.Get<TunableList>("test");
                var broadcasterTest2a = broadcasterTest2List.Add<TunableList>().AddVariant<TunableTuple>("club_test");
                broadcasterTest2a.Set<TunableVariant>("affordance_rule", "enabled")
                    .Set<TunableVariant>("enabled", "is_not_encouraged");
                broadcasterTest2a.Set<TunableVariant>("club", "use_any_club");
                var broadcasterTest2b = broadcasterTest2List.Add<TunableList>().AddVariant<TunableTuple>("club_test");
                broadcasterTest2b.Set<TunableVariant>("club", "use_any_club");
                broadcasterTest2b.Set<TunableVariant>("club_status", "enabled")
                    .Set<TunableVariant>("enabled", "Not Member");
                // Participant is set last on be itself, so it belongs to the whole broadcaster
                // entry rather than to either type.
                be.Set<TunableEnum>("participant", "TargetSim");
            }

            /// <summary>
            /// Buff 182293 gets 200 and 136216 gets 50, far above the 10 and 15 of the other two;
            /// 136216 is also one of the buffs whitelisted by the third autonomy group.
            /// </summary>
            private void TuneContentScoreForBuffs(TunableTuple tuple)
            {
                var bProfile = tuple.Get<TunableList>("buff_preference");
                InteractionTuningUtil.TuneContentScoreValue(bProfile, 136216, 50);
                InteractionTuningUtil.TuneContentScoreValue(bProfile, 163779, 10);
                InteractionTuningUtil.TuneContentScoreValue(bProfile, 168268, 15);
                InteractionTuningUtil.TuneContentScoreValue(bProfile, 182293, 200);
            }

            /// <summary>
            /// Moods 14632 to 14646 each get exactly one score, with 14637 at 0. 14632 and 14643
            /// get -99999, far larger in magnitude than any other value in these tables, where the
            /// largest positive is 200; both are also the moods tested in the first autonomy group.
            /// </summary>
            private void TuneContentScoreForMood(TunableTuple tuple)
            {
                var moodProfile = tuple.Get<TunableList>("mood_preference");
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14632, -99999);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14633, -2);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14634, 3);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14635, -3);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14636, 2);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14637, 0);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14638, 8);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14639, 1);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14640, 3);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14641, 2);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14642, 3);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14643, -99999);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14644, 4);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14645, -3);
                InteractionTuningUtil.TuneContentScoreValue(moodProfile, 14646, -3);
            }
            
            /// <summary>
            /// Most relationship bits score 1; the exceptions are 150062 at 50, 15816 and 15822 at
            /// 8, 15825 at 5, and 8824 and 8826 at -20. Ids are not sorted, and order in the list
            /// follows these calls.
            /// </summary>
            private void TuneContentScoreForRelationships(TunableTuple tuple)
            {
                var rbProfile = tuple.Get<TunableList>("relationship_bit_preference");
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 10150, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 150062, 50);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15792, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15794, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15795, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15796, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15797, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15798, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15799, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15800, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15802, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15811, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15812, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15814, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15815, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15816, 8);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15817, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15822, 8);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15825, 5);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15828, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15829, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15830, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15831, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15832, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15833, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15834, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15835, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15836, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15837, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15838, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15839, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15840, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15841, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15842, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 15843, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161909, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161910, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161911, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161922, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161923, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161924, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161930, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161931, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161932, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161933, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161934, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161935, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161968, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161969, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161970, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161971, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161972, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161973, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161974, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161975, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161976, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161977, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161978, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161979, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161980, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161981, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161982, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 161983, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 162482, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 26560, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 34619, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 75294, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 77585, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 77633, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 77634, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 77647, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 77648, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 8802, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 8805, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 8807, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 8808, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 8809, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 8812, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 8824, -20);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 8826, -20);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 8829, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 99429, 1);
                InteractionTuningUtil.TuneContentScoreValue(rbProfile, 9989, 1);
            }

            /// <summary>
            /// Contexts 24076 and 24080 score 150 and 24078 scores 50, while 24032 and every other
            /// 240xx id here score -4, and 111600 to 111602 score 1.
            /// </summary>
            private void TuneContentScoreForSocialContext(TunableTuple tuple)
            {
                var scProfile = tuple.Get<TunableList>("social_context_preference");
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 111600, 1);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 111601, 1);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 111602, 1);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24032, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24076, 150);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24077, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24078, 50);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24079, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24080, 150);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24081, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24082, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24083, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24085, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24086, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24087, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24088, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24089, -4);
                InteractionTuningUtil.TuneContentScoreValue(scProfile, 24090, -4);
            }

            /// <summary>
            /// Every listed trait scores 1 except 132589 at -3; that trait also splits the tested
            /// outcomes, being blacklisted in outcomes 1 to 3 and whitelisted in outcome 6.
            /// </summary>
            private void TuneContentScoreForTraits(TunableTuple tuple)
            {
                var traitProfile = tuple.Get<TunableList>("trait_preference");
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 102336, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 124879, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 125437, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 126088, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 131783, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 132589, -3);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 132627, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 157978, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 157979, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16823, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16824, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16826, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16830, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16832, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16833, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16836, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16838, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16841, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16843, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16844, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16845, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16848, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16850, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16857, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16858, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 16860, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 27176, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 27419, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 27454, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 27913, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 27914, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 27915, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 27916, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 27917, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 27918, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 29571, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 34316, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 34317, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 34318, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 34319, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 34320, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 9322, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 9332, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 9337, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 9599, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 9602, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 9604, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 9617, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitProfile, 9620, 1);
            }

            /// <summary>
            /// Adds a gender_preference test with Actor as subject and Listeners as target_sim. The
            /// fallback key is written only when fallback is true; when false it is left unset
            /// rather than written as "False", so the exported value is whatever the tuning default
            /// is.
            /// </summary>
            private void TuneGenderPreference(TunableList testList, bool fallback = false)
            {
                var genderPreferenceTest = testList.AddVariant<TunableTuple>("gender_preference");
                if (fallback)
                    genderPreferenceTest.Set<TunableBasic>("fallback_if_no_perference_is_set", "True");
                genderPreferenceTest.Get<TunableList>("subject").Add<TunableEnum>("Actor");
                genderPreferenceTest.Get<TunableList>("target_sim").Add<TunableEnum>("Listeners");
            }

            /// <summary>
            /// Extreme success, weight 2, with the success animation, the unflirty broadcaster and
            /// ExtremeSuccess loot. Its one test group needs score 24565 &gt;= 50, no trait 132589
            /// on the default participant, and test set 188306, which outcomes 2 to 6 also
            /// reference. Its loot ids are the fallback's set without 200804, in a slightly
            /// different order.
            /// </summary>
            private void TuneOutcome1ExtremeSuccess(TunableList outcomesList)
            {
                var o = outcomesList.Add<TunableTuple>();
                // Each tested outcome holds a single potential outcome; po's weight and its
                // outcome tuple are filled separately.
                var po = o.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
                var olist = po.Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(olist,
                    PropGetter.GetRefInt(Compo, "BalloonCategory"),
                    PropGetter.GetRefInt(Compo, "SuccessAnimation"));
                TuneOutcomeUnflirtyBroadcaster(olist);
                InteractionTuningUtil.TuneLootList(olist, Compo, new []{"10766", "10954", "27854", "11081", "11036", "10900", "37837", "32056", "24120", "28581", "76189", "104567", "133108", "133107", "154622", "155126"},
                    "ExtremeSuccess");
                po.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
                // All three checks go into one added group, so they belong to the same test group.
                var t = o.Get<TunableList>("tests").Add<TunableList>();
                TestConTuningUtil.TuneTestBasedScore(t, 24565, 50, "GREATER_OR_EQUAL");
                TestConTuningUtil.TuneTraitBlacklistTest(t, new[] {"132589"});
                TestConTuningUtil.TuneTestSetRef(t, 188306);
            }

            /// <summary>
            /// Somewhat Success is now tuned to be somewhat failure, without an autonomous fallback.
            /// </summary>
            private void TuneOutcome2SomewhatFailure(TunableList outcomesList)
            {
                var o = outcomesList.Add<TunableTuple>();
                var po = o.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
                var olist = po.Get<TunableTuple>("outcome");
                // The trailing 0 and true arguments are passed to TuneSimpleAnimation in outcomes
                // 2, 3, 5 and 7, but not in outcome 4 or the success paths.
                InteractionTuningUtil.TuneSimpleAnimation(olist,
                    PropGetter.GetRefInt(Compo, "BalloonCategory"),
                    PropGetter.GetRefInt(Compo, "FailureAnimation"), 0, true);
                    InteractionTuningUtil.TuneLootList(olist, Compo, new []{"10954", "27854", "24126", "11042", "10901", "23797", "36086", "32056", "76189", "99714", "104567", "133106"},
                    "SomewhatFailure");
                // FAILURE is set explicitly; the fallback and outcomes 1 and 6 leave
                // outcome_result unset.
                olist.Set<TunableEnum>("outcome_result", "FAILURE");
                var t = o.Get<TunableList>("tests").Add<TunableList>();
                // No weight is set for this entry, unlike outcome 3's 3. A score of -20 satisfies
                // both this <= 0 test and outcome 3's <= -15, so both entries can match together.
                TestConTuningUtil.TuneTestBasedScore(t, 24565, 0, "LESS_OR_EQUAL");
                TestConTuningUtil.TuneTraitBlacklistTest(t, new[] {"132589"});
                TestConTuningUtil.TuneTestSetRef(t, 188306);
                // The TargetSim blacklist of trait 199561 appears in outcomes 2, 3 and 4.
                TestConTuningUtil.TuneTraitBlacklistTest(t, new[] {"199561"}, "TargetSim");
            }
            
            /// <summary>
            /// Extreme failure is Somewhat Failure tuned too high
            /// </summary>
            private void TuneOutcome3ExtremeFailure(TunableList outcomesList)
            {
                var o = outcomesList.Add<TunableTuple>();
                var po = o.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
                var olist = po.Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(olist,
                    PropGetter.GetRefInt(Compo, "BalloonCategory"),
                    PropGetter.GetRefInt(Compo, "FailureAnimation"), 0, true);
                // Loot differs from outcome 2 only in 11040, 10899 and 26000 in place of 11042,
                // 10901 and 23797, plus the ExtremeFailure key.
                InteractionTuningUtil.TuneLootList(olist, Compo, new[] {"10954", "27854", "24126", "11040", "10899", "26000", "36086", "32056", "76189", "99714", "104567", "133106"},
                    "ExtremeFailure");
                olist.Set<TunableEnum>("outcome_result", "FAILURE");
                po.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
                var t = o.Get<TunableList>("tests").Add<TunableList>();
                // Any score passing this -15 test also passes outcome 2's <= 0 test but not the
                // reverse: -5 matches only outcome 2.
                TestConTuningUtil.TuneTestBasedScore(t, 24565, -15, "LESS_OR_EQUAL");
                TestConTuningUtil.TuneTraitBlacklistTest(t, new[] {"132589"});
                TestConTuningUtil.TuneTestSetRef(t, 188306);
                TestConTuningUtil.TuneTraitBlacklistTest(t, new[] {"199561"}, "TargetSim");
            }
            
            /// <summary>
            /// Basically all this really affects is boredom
            /// </summary>
            private void TuneOutcome4SocialFailure(TunableList outcomesList)
            {
                var o = outcomesList.Add<TunableTuple>();
                var po = o.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
                var olist = po.Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(olist,
                    PropGetter.GetRefInt(Compo, "BalloonCategory"),
                    PropGetter.GetRefInt(Compo, "FailureAnimation"));
                // BoredomFailure loot, with seven ids, the shortest list among the failure
                // outcomes.
                InteractionTuningUtil.TuneLootList(olist, Compo, new[] {"10954", "36086", "23796", "32056", "10899", "76189", "104567"}, "BoredomFailure");
                olist.Set<TunableEnum>("outcome_result", "FAILURE");
                // Weight 999, against 2 or 3 where other entries set a weight.
                po.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "999");
                // Enables an individual response so Actor and Listeners each get their own
                // reaction animation, 28356 and 28354 respectively.
                var sa = olist.Get<TunableVariant>("response")
                    .SetVariant<TunableTuple>("enabled", "individual")
                    .Get<TunableList>("animations");
                InteractionTuningUtil.TuneReactionAnimation(sa, 28356, "Actor");
                InteractionTuningUtil.TuneReactionAnimation(sa, 28354, "Listeners");
                var t = o.Get<TunableList>("tests").Add<TunableList>();
                // No score test here: the entry is gated by test set 32055, shared set 188306 and
                // the TargetSim blacklist of trait 199561.
                TestConTuningUtil.TuneTestSetRef(t, 32055);
                TestConTuningUtil.TuneTestSetRef(t, 188306);
                TestConTuningUtil.TuneTraitBlacklistTest(t, new[] {"199561"}, "TargetSim");
            }

            /// <summary>
            /// Failure selected by target buff 187703 together with test set 188306, with no score
            /// or trait test and no weight set. Its loot is outcome 2's list without 36086, under
            /// the FlowerArrangingFailure key.
            /// </summary>
            private void TuneOutcome5FlowerArrangingFailure(TunableList outcomesList)
            {
                var o = outcomesList.Add<TunableTuple>();
                var po = o.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
                var olist = po.Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(olist,
                    PropGetter.GetRefInt(Compo, "BalloonCategory"),
                    PropGetter.GetRefInt(Compo, "FailureAnimation"), 0, true);
                InteractionTuningUtil.TuneLootList(olist, Compo, new []{"10954", "27854", "24126", "11042", "10901", "23797", "32056", "76189", "99714", "104567", "133106"},
                    "FlowerArrangingFailure");
                olist.Set<TunableEnum>("outcome_result", "FAILURE");
                var t = o.Get<TunableList>("tests").Add<TunableList>();
                TestConTuningUtil.TuneBuffWhitelistTest(t, new[] {"187703"}, "TargetSim");
                TestConTuningUtil.TuneTestSetRef(t, 188306);
            }

            /// <summary>
            /// Success for when trait 132589 is on the default participant, the trait outcomes 1 to
            /// 3 blacklist. Its two test groups differ only in the score floor: 12 passes the &gt;=
            /// 11 group only, 20 passes both. Weight 3; its loot includes 23798 and 9792, which the
            /// fallback lacks.
            /// </summary>
            private void TuneOutcome6UnflirtySuccess(TunableList outcomesList)
            {
                var o = outcomesList.Add<TunableTuple>();
                var po = o.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
                var olist = po.Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(olist,
                    PropGetter.GetRefInt(Compo, "BalloonCategory"),
                    PropGetter.GetRefInt(Compo, "SuccessAnimation"));
                TuneOutcomeUnflirtyBroadcaster(olist);
                InteractionTuningUtil.TuneLootList(olist, Compo, new []{"10766", "10954", "27854", "11036", "10900", "23798", "32056", "24120", "76189", "104567", "133107", "154622", "155126", "133108", "9792"},
                    "UnflirtySuccess");
                po.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
                var tested = o.Get<TunableList>("tests");
                var t0 = tested.Add<TunableList>();
                TestConTuningUtil.TuneTestSetRef(t0, 188306);
                TestConTuningUtil.TuneTraitWhitelistTest(t0, new[] {"132589"});
                TestConTuningUtil.TuneTestBasedScore(t0, 24565, 11, "GREATER_OR_EQUAL");
                var t1 = tested.Add<TunableList>();
                TestConTuningUtil.TuneTestSetRef(t1, 188306);
                TestConTuningUtil.TuneTraitWhitelistTest(t1, new[] {"132589"});
                TestConTuningUtil.TuneTestBasedScore(t1, 24565, 14, "GREATER_OR_EQUAL");
            }
            
            /// <summary>
            /// Failure counterpart of outcome 6, weight 2. Group one blacklists trait 132589 on
            /// TargetSim with score &lt; 13; group two blacklists it on the default participant
            /// with score &lt; 16, so a score of 14 meets only group two's threshold. Loot is
            /// outcome 3's list without 36086, plus 154622 and 155126.
            /// </summary>
            private void TuneOutcome7UnflirtyFailure(TunableList outcomesList)
            {
                var o = outcomesList.Add<TunableTuple>();
                var po = o.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
                var olist = po.Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(olist,
                    PropGetter.GetRefInt(Compo, "BalloonCategory"),
                    PropGetter.GetRefInt(Compo, "FailureAnimation"), 0, true);
                InteractionTuningUtil.TuneLootList(olist, Compo, new[] {"10954", "27854", "24126", "11040", "10899", "26000", "32056", "76189", "99714", "104567", "133106", "154622", "155126"},
                    "UnflirtyFailure");
                olist.Set<TunableEnum>("outcome_result", "FAILURE");
                po.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
                var tested = o.Get<TunableList>("tests");
                var t0 = tested.Add<TunableList>();
                TestConTuningUtil.TuneTraitBlacklistTest(t0, new[] {"132589"}, "TargetSim");
                TestConTuningUtil.TuneTestBasedScore(t0, 24565, 13, "LESS");
                var t1 = tested.Add<TunableList>();
                TestConTuningUtil.TuneTraitBlacklistTest(t1, new[] {"132589"});
                TestConTuningUtil.TuneTestBasedScore(t1, 24565, 16, "LESS");
            }

            /// <summary>
            /// Adds broadcaster 134003 to the basic_extras list inside the given outcome tuple, not
            /// to the root basic_extras that TuneBasicExtras fills; the fallback and outcomes 1 and
            /// 6 call it.
            /// </summary>
            private void TuneOutcomeUnflirtyBroadcaster(TunableTuple outcomeTuple)
            {
                InteractionTuningUtil.TuneBasicExtrasBroadcaster(outcomeTuple.Get<TunableList>("basic_extras"),
                    134003);
            }
            
            /// <summary>
            /// Fills test_globals, which sits apart from the per-outcome tests. The age list and
            /// the three-trait blacklist are each added once for the default participant and once
            /// for TargetSim, so changing one copy leaves the other side as it was.
            /// </summary>
            private void TuneTestConditions()
            {
                var globalTests = Tuning.Get<TunableList>("test_globals");
                TestConTuningUtil.TuneBuffBlacklistTest(globalTests, new[] {"99711"}, "TargetSim");
                TestConTuningUtil.TuneTraitBlacklistTest(globalTests, new[] {"133798"}, "TargetSim");
                TestConTuningUtil.TuneTestSetRef(globalTests, 98923);
                TestConTuningUtil.TuneInteractionTest(globalTests, new []{"106223"}, true, "Actor");
                TestConTuningUtil.TuneSimInfoTest(globalTests, new [] {"CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER"});
                TestConTuningUtil.TuneSimInfoTest(globalTests, new [] {"CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER"}, "TargetSim");
                TestConTuningUtil.TuneTestSetRef(globalTests, 100790);
                TestConTuningUtil.TuneTraitBlacklistTest(globalTests, new[] {"175972", "177810", "178437"});
                TestConTuningUtil.TuneTraitBlacklistTest(globalTests, new[] {"175972", "177810", "178437"}, "TargetSim");
                // TuneMetStatus writes into the same globalTests list, between the trait
                // blacklists and the last two test sets.
                TuneMetStatus(globalTests);
                TestConTuningUtil.TuneTestSetRef(globalTests, 187992);
                TestConTuningUtil.TuneTestSetRef(globalTests, 147681);
            }
            #endregion
        }

        /// <summary>
        /// Declares the loot keys the outcome helpers pass to TuneLootList. Success keys default to
        /// true and failure keys to false, so a new loot entry starts enabled for the three success
        /// keys and disabled for the five failure keys.
        /// </summary>
        public class LootValue : SocialLootValue
        {
            protected override void OnSetup(PropSchema schema)
            {
                // Base items come first; the eight keys below are appended after them.
                base.OnSetup(schema);
                schema.Add("ExtremeSuccess",
                    new BooleanPlug("Run if the interaction is very successful", true));
                // SomewhatSuccess is only used by the fallback outcome in TuneOutcome.
                schema.Add("SomewhatSuccess",
                    new BooleanPlug("Run if the interaction is somewhat successful", true));
                schema.Add("UnflirtySuccess",
                    new BooleanPlug(
                        "Run if the interaction succeeds when one of the Sims is (equivelent of somewhat succeeding)",
                        true));
                schema.Add("SomewhatFailure",
                    new BooleanPlug("Run if the interaction somewhat fails", false));
                schema.Add("ExtremeFailure",
                    new BooleanPlug("Run if the interaction badly fails", false));
                schema.Add("UnflirtyFailure",
                    new BooleanPlug(
                        "Run if the interaction fails when one of the Sims is (equivelent of badly failing)",
                        false));
                // BoredomFailure is the key of outcome 4, the entry weighted 999.
                schema.Add("BoredomFailure",
                    new BooleanPlug("Run if the interaction fails due to a negative social context (worst type of failure)",
                        false));
                // FlowerArrangingFailure belongs to outcome 5, which is gated on target buff
                // 187703.
                schema.Add("FlowerArrangingFailure",
                    new BooleanPlug(
                        "Run if the interaction fails due to the target being faithful to another Sim as a result of the Flower Arranging skill",
                        false));
            }
        }

        #endregion
    }
}
