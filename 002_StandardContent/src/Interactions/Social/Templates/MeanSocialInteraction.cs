using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Social.Templates.Bases;
using StandardContent.Shared.Utilities;
using System.Collections.Generic;

namespace StandardContent.Interactions.Social.Templates
{
    /// <summary>
    /// The attribute makes this template selectable only under a SocialInteraction element.
    /// Everything it exports assumes the parent is a social interaction and that SocialOutcome's
    /// base setup has already run.
    /// </summary>
    [AcceptedByElement(typeof(SocialInteraction))]
    public class MeanSocialInteraction : SocialOutcome
    {
        #region VALUES

        /// <summary>
        /// This label is what users see when picking the template. Changing it does not affect the
        /// tuning keys used during export.
        /// </summary>
        public override string Label { get; } = "Mean Interaction";
        /// <summary>
        /// This points the base class at the nested LootValue type, so every loot entry in this
        /// template gets the three SuccessLevel checkboxes. TuneLootList later reads those flags by
        /// name. If this pointed at a type without them, the per-level filtering would have nothing
        /// to read.
        /// </summary>
        public override System.Type LootType { get; } = typeof(LootValue);
        /// <summary>
        /// Each string here must match a schema key added in OnSetup below, spelled exactly the
        /// same. If you rename either animation key, rename it here too.
        /// </summary>
        protected override IEnumerable<string> ExtraPropsToBuildDeprecated { get; } = new string[]
        {
            "SuccessAnimation", "FailureAnimation",
        };

        #endregion

        #region OVERRIDES

        /// <summary>
        /// The component and parameter are not used. Every export gets a new BaseExportScript, so
        /// no state is carried from one export to the next.
        /// </summary>
        public override ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        /// <summary>
        /// The base setup must run first, so that shared keys such as BalloonCategory, which the
        /// export script reads, exist before the two animation references are added.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {

            base.OnSetup(schema);

            // The key is named FailureAnimation, but its label says level 1 success. That matches
            // how it is used: TuneOutcome plays it in the fallback outcome, and the fallback
            // carries the SuccessLevel1 loot. The export reads this key by its literal name
            // through GetRefInt, so renaming it breaks the export.
            schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation))
            {
                Label = $"Level 1 Success Animation",
                DefaultType = RefTypes.Input,
                DefaultInput = "11939 <<< Insult Failure (despite how the animation is named, the interaction is still considered a success by the game)",
                PresetDir = "Animation",
            });
            // This key is read by both TuneOutcomeLevel2Success and TuneOutcomeLevel3Success, so
            // levels 2 and 3 always share one animation.
            schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation))
            {
                Label = $"Level 2 and 3 Success Animation",
                DefaultType = RefTypes.Input,
                DefaultInput = "11947 <<< Insult Success",
                PresetDir = "Animation",
            });
        }

        #endregion

        #region SCRIPT

        /// <summary>
        /// This script runs once per export and writes directly into the tuning that the base
        /// SocialExportScript prepared. The order of steps in Run decides the order of entries in
        /// each list that is written.
        /// </summary>
        public class BaseExportScript : SocialExportScript
        {
            #region ANIMATION

            public override string AvailabilityScoreResource { get; } = "24573";
            public override IEnumerable<string> CategoryTags { get; } = new string[]
            {
                "Interaction_Chat",
                "Interaction_Mean",
                "Interaction_Mixer",
                "Interaction_All",
                "Interaction_SocialAll",
                "Interaction_SocialMixer",
                "Interaction_Social_Contagious",
                "Interaction_Skill_Child_Social",
            };
            /// <summary>
            /// The category is a numeric tuning reference, and it is written as it stands.
            /// </summary>
            public override ulong PieMenuCategory { get; } = 15509;
            /// <summary>
            /// This is a resource key string of the form type:group:instance. It must stay in that
            /// three-part colon format.
            /// </summary>
            public override string QueueIcon { get; } = "2f7d0004:00000000:3d35761f11f0418c";

            #endregion

            #region METHODS

            /// <summary>
            /// Each Tune step below appends to or overwrites tuning nodes. Calling Run twice on the
            /// same tuning would add duplicate list entries.
            /// </summary>
            protected override void Run()
            {
                // Base tuning has to be written first. The steps that follow either override its
                // values or append to the lists it creates.
                base.Run();

                // Static commodities are written before anything that depends on the interaction's
                // tuning already existing. Apart from that, the steps touch separate keys.
                TuneStaticCommodities();
                TuneBasicExtras();
                TuneContentScore();
                TuneOutcome();

                // The weight is written as a string, the same way as every other TunableBasic
                // value. It must be a number the game can parse.
                Tuning.Get<TunableTuple>("sub_action")
                    .Set<TunableBasic>("base_weight", "15");

                // The Discipline and test steps come after the outcome, so their lists follow the
                // outcome tuning in the output.
                TuneDiscipline();
                TuneAutonomyTestConditions();
                TuneTestConditions();

                // This registers the interaction in a snippet. Both arguments are numeric tuning
                // references taken as they stand.
                AddToSnippet(24511, 163706);

                // Setting the variant to "enabled" and then getting the "enabled" tuple returns
                // that branch. Adding to "wrappers" produces one wrapper entry, and the two test
                // groups below both belong to it.
                var wrappers = Tuning.Set<TunableVariant>("display_name_wrappers", "enabled")
                    .Get<TunableTuple>("enabled").Get<TunableList>("wrappers").Add<TunableTuple>();

                // Each inner list added to this test list is a separate group. A group's tests are
                // evaluated together, independent of the other group.
                var test = wrappers.Get<TunableList>("test");

                // The first group ties the wrapper to a required relationship bit between the
                // actor and the target.
                var ecstaticlChattyPersonaGroup = test.Add<TunableList>();
                ecstaticlChattyPersonaGroup.Add<TunableVariant>("sim_info_gameplay_options");
                var relationshipElement = ecstaticlChattyPersonaGroup.Add<TunableVariant>("relationship")
                    .Get<TunableTuple>("relationship");
                // match_any means that any single listed bit satisfies the requirement. Only one
                // bit is listed here.
                relationshipElement.Get<TunableTuple>("required_relationship_bits").Get<TunableList>("match_any")
                    .Add<TunableBasic>("193944"); // Ecstatic Chatty Persona
                relationshipElement.Get<TunableList>("subject").Add<TunableEnum>("Actor");
                relationshipElement.Get<TunableList>("target_sim").Add<TunableEnum>("TargetSim");

                // The same trait is blacklisted in both groups, so whichever group qualifies, that
                // trait still excludes the wrapper.
                ecstaticlChattyPersonaGroup.Add<TunableVariant>("trait")
                    .Get<TunableTuple>("trait").Get<TunableList>("blacklist_traits")
                    .Add<TunableBasic>("200510"); // Material: It isn't made fun of, it's bragging

                // The second group is an alternative route to the same wrapper: a bucks perk test
                // instead of the relationship test.
                var bucksPerkTestGroup = test.Add<TunableList>();
                bucksPerkTestGroup.Add<TunableVariant>("sim_info_gameplay_options");
                bucksPerkTestGroup.Add<TunableVariant>("bucks_perks_test")
                    .Get<TunableTuple>("bucks_perks_test").Set<TunableBasic>("bucks_perk", "193738"); // Positively Chatty Chatty Chatterbox

                bucksPerkTestGroup.Add<TunableVariant>("trait")
                    .Get<TunableTuple>("trait").Get<TunableList>("blacklist_traits")
                    .Add<TunableBasic>("200510"); // Material: It isn't made fun of, it's bragging

                // The wrapper is a hexadecimal string key written as it stands. It is set after
                // both test groups are built, on the same tuple.
                wrappers.Set<TunableBasic>("wrapper", "0xD20B3C9B"); // C (-chatty-) [Custom, overrides existing content]
            }

            /// <summary>
            /// test_autonomous gets four separate groups. Three of them end with the same test set
            /// reference, 34737, so that condition is repeated in each of those groups. The fourth
            /// group has only its buff whitelist.
            /// </summary>
            protected void TuneAutonomyTestConditions()
            {
                var testsList = Tuning.Get<TunableList>("test_autonomous");
                var testGroup1 = testsList.Add<TunableList>();
                // The boolean is passed straight to the util for both mood tests in this group.
                TestConTuningUtil.TuneMoodTest(testGroup1, 14640, true); // Angry Mood
                TestConTuningUtil.TuneMoodTest(testGroup1, 14638, true); // Annoyed Mood
                TestConTuningUtil.TuneTestSetRef(testGroup1, 27928); // SimOptOut P0
                TestConTuningUtil.TuneTestSetRef(testGroup1, 34737); // SimPrefMeanSubActionsRelationshipBits

                // This group repeats 34737 because it is a separate group and does not inherit
                // anything from group 1.
                var testGroup2 = testsList.Add<TunableList>();
                TestConTuningUtil.TuneTestSetRef(testGroup2, 126907); // TeensNotInHighSchool test set
                TestConTuningUtil.TuneTestSetRef(testGroup2, 34737);  // SimPrefMeanSubActionsRelationshipBits

                var testGroup3 = testsList.Add<TunableList>();
                // A whitelist with one entry still goes through the array overload. Adding more
                // ids to the array extends the same test.
                TestConTuningUtil.TuneBuffWhitelistTest(testGroup3, new string[]
                {
                    "134573",    // Child-like
                });
                TestConTuningUtil.TuneTestSetRef(testGroup3, 34737);  // SimPrefMeanSubActionsRelationshipBits

                // Group 4 leaves out 34737, unlike the other three groups.
                var testGroup4 = testsList.Add<TunableList>();
                TestConTuningUtil.TuneBuffWhitelistTest(testGroup4, new string[]
                {
                    "164898",    // Positively Chatty
                });
            }

            /// <summary>
            /// Each call appends to basic_extras in order. The array overload writes all of its ids
            /// through one call.
            /// </summary>
            protected void TuneBasicExtras()
            {
                var list = Tuning.Get<TunableList>("basic_extras");
                InteractionTuningUtil.TuneBasicExtrasLoot(list, 162659); // Mean Insult
                // Only this entry passes the extra true flag.
                InteractionTuningUtil.TuneBasicExtrasLoot(list, 165621, true); // Mean Insult Megaphone
                InteractionTuningUtil.TuneBasicExtrasLoot(list, new string[]
                {
                    "162037", // Insult City Squirrel
                    "161598", // Mean Swear 
                    "165686", // Mean Starting Food Fight act
                    "163441", // Mean Starting Business Rivalry Act
                    "168412", // Mean Started Mixer 
                });
                InteractionTuningUtil.TuneBasicExtrasLoot(list, 199496); // Mean About an Actor's Lonliness
                InteractionTuningUtil.TuneBasicExtrasLoot(list, 163443); // Mean to introduce newcomers to town
            }

            /// <summary>
            /// Setting the content_score variant to "enabled" switches on scoring. All the
            /// preference lists below are written inside that same tuple. The base score of 8 is
            /// the starting point before the preference values adjust it.
            /// </summary>
            protected void TuneContentScore()
            {
                var tuple = Tuning.SetVariant<TunableTuple>("content_score", "enabled");
                tuple.Set<TunableBasic>("base_score", "8");
                // The cooldown arguments, 60, 60 and -4, are passed to the util as they stand.
                InteractionTuningUtil.TuneFrontPageCooldown(tuple, 60, 60, -4);
                // Each helper fills its own list inside the tuple, so their order only affects the
                // order in the output.
                TuneContentScoreForBuffs(tuple);
                TuneContentScoreForMood(tuple);
                TuneContentScoreForRelationships(tuple);
                TuneContentScoreForSocialContext(tuple);
                // The topic preference is added directly here, not through a helper.
                tuple.Get<TunableList>("topic_preferences").Add<TunableBasic>("29383");
                TuneContentScoreForTraits(tuple);
            }

            /// <summary>
            /// Every call appends one template affordance. It pairs a hex key with a set of tuning
            /// ids and a personality score reference. Entries that repeat the same hex key add
            /// separate affordances; they do not replace earlier ones.
            /// </summary>
            protected void TuneDiscipline()
            {
                // Setting the variant to "enabled" turns on provided_template_affordances. The
                // list is then filled by the calls below.
                var list = Tuning.SetVariant<TunableTuple>("provided_template_affordances", "enabled").Get<TunableList>("template_affordances");

                //Insult Employees
                InteractionTuningUtil.TuneDiscipline(list, "0x2C16E327", new string[] {
                    // Mean to Employees
                    "167148", // Mean to employees template
                    "130279", // chatty sim
                    "165688", // mean interaction
                }, 163246); // rested personality score
                InteractionTuningUtil.TuneDiscipline(list, "0x2C16E327", new string[] {
                    // Mean to Employees
                    "167148", // Mean to employees template
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 163247); // uneasy personality score
                InteractionTuningUtil.TuneDiscipline(list, "0x2C16E327", new string[] {
                    // Mean to Employees
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 162517); // unhappy personality score

                //Insult Co-Workers
                InteractionTuningUtil.TuneDiscipline(list, "0xDBA9BFBB", new string[] {
                    // Mean to Coworkers
                    "167148", // Mean to employees template
                    "130279", // chatty sim
                    "165688", // mean interaction
                }, 163258); // rested personality score
                InteractionTuningUtil.TuneDiscipline(list, "0xDBA9BFBB", new string[] {
                    // Mean to Coworkers
                    "167148", // Mean to employees template
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 163259); // uneasy personality score
                InteractionTuningUtil.TuneDiscipline(list, "0xDBA9BFBB", new string[] {
                    // Mean to Coworkers
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 162822); // unhappy personality score


                //Insult Boss
                InteractionTuningUtil.TuneDiscipline(list, "0xDDB6B0F9", new string[] {
                    // Mean to Bosses
                    "167148", // Mean to employees template
                    "130279", // chatty sim
                    "165688", // mean interaction
                }, 163261); // rested personality score
                InteractionTuningUtil.TuneDiscipline(list, "0xDDB6B0F9", new string[] {
                    // Mean to Bosses
                    "167148", // Mean to employees template
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 163262); // uneasy personality score
                InteractionTuningUtil.TuneDiscipline(list, "0xDDB6B0F9", new string[] {
                    // Mean to Bosses
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 162832); // unhappy personality score

                //Criticize Kid
                InteractionTuningUtil.TuneDiscipline(list, "0xF9395984", new string[] {
                    // Mean to Kids
                    "167146", // Mean to kids template
                    "11032",  // parent agent
                    "165688", // mean interaction
                }, 163264); // rested personality score
                InteractionTuningUtil.TuneDiscipline(list, "0xF9395984", new string[] {
                    // Mean to Kids
                    "167146", // Mean to kids template
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 163265); // uneasy personality score
                InteractionTuningUtil.TuneDiscipline(list, "0xF9395984", new string[] {
                    // Mean to Kids
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 163073); // unhappy personality score

                //Insult Male
                InteractionTuningUtil.TuneDiscipline(list, "0xF9395984", new string[] {
                    // Mean to Kids
                    "167146", // Mean to kids template
                    "11032",  // parent agent
                    "165688", // mean interaction
                }, 163264); // rested personality score
                InteractionTuningUtil.TuneDiscipline(list, "0xF9395984", new string[] {
                    // Mean to Kids
                    "167146", // Mean to kids template
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 163265); // uneasy personality score
                InteractionTuningUtil.TuneDiscipline(list, "0xF9395984", new string[] {
                    // Mean to Kids
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 163073); // unhappy personality score

                //Insult Gender
                InteractionTuningUtil.TuneDiscipline(list, "0x97F8CAF0", new string[] {
                    // Mean to Gender
                    "167150", // mean to gender template
                    "165688", // mean interaction
                }, 163280); // rested personality score
                InteractionTuningUtil.TuneDiscipline(list, "0x97F8CAF0", new string[] {
                    // Mean to Gender
                    "167150", // mean to gender template
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 163281); // uneasy personality score

                //Insult to random sims actor dislikes
                InteractionTuningUtil.TuneDiscipline(list, "0x6A65241A", new string[] {
                    // Mean to Random
                    "167145", // mean to target template
                    "130279", // chatty sim
                    "163075", // actor commodity hates target
                    "165688", // mean interaction
                }, 166304); // rested personality score

                //Chat to Content Creator
                InteractionTuningUtil.TuneDiscipline(list, "0xC8F57F3", new string[] {
                    // Chat with Content Creator
                    "167148", // mean to employees template
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 163266); // uneasy personality score

                //Criticize Content Creator
                InteractionTuningUtil.TuneDiscipline(list, "0xE0565613", new string[] {
                    // Chat with Content Creator
                    "167148", // mean to employees template
                    "130277", // shy sim
                    "165688", // mean interaction
                }, 163267); // uneasy personality score
            }

            /// <summary>
            /// The fallback outcome is level 1. The tested outcomes are levels 2 and 3. Each
            /// level's loot is filtered by its matching SuccessLevel flag.
            /// </summary>
            protected void TuneOutcome()
            {
                // Choosing the "test_based" variant means the tested_outcomes list is evaluated,
                // and the fallback is used when none of them applies.
                var outcome_tuple = Tuning.SetVariant<TunableTuple>("outcome", "test_based");
                // The fallback list gets one tuple, and its "outcome" tuple holds both the
                // animation and the loot.
                var fallback = outcome_tuple.Get<TunableList>("fallback_outcomes").Add<TunableTuple>()
                    .Get<TunableTuple>("outcome");
                // The fallback plays FailureAnimation, which is the animation labelled level 1
                // success in the schema.
                InteractionTuningUtil.TuneSimpleAnimation(fallback, Compo.GetRefInt("BalloonCategory"),
                    Compo.GetRefInt("FailureAnimation"));
                // Every loot entry whose SuccessLevel1 flag is off is left out of this outcome. If
                // a user turns off all of them, the fallback still plays its animation.
                InteractionTuningUtil.TuneLootList(fallback, Compo, new string[]
                {
                    "10954",   // LootMood Angry Mean Basic
                    "27896",   // Add RelBit Offended
                    "36121",   // LootBuffPersonalityShyMove
                    "26086",   // Remove RelBit Crush
                    "29384",   // LootRemoveRelBitBestFriend
                    "77582",   // Remove RelBit Had Fun
                    "11040",   // Loot TraitsMaterialAngryMeanSmugBragging
                    "23791",   // CommodityTensionUpTagReaction
                    "99498",   // Mean about your pit and preference for male
                    "76173",   // Mean about Food
                    "76190",   // Mean about Personality
                    "33957",   // Mean about your perceived hygiene quality in comparison with yours (for example, you can downgrade them)
                    "33531",   // Mean about sims's bills
                    "99553",   // Mean about your free time capability
                    "99714",   // Mean about Hygiene skills
                    "104567",  // Mean about Parenting Skill
                    "112684",  // Mean About Hidden Traits
                    "155203",
                }, "SuccessLevel1");

                // Level 2 is appended before level 3, so the tested outcome list is always in that
                // order.
                var tests_list = outcome_tuple.Get<TunableList>("tested_outcomes");
                TuneOutcomeLevel2Success(tests_list);
                TuneOutcomeLevel3Success(tests_list);
            }

            /// <summary>
            /// The third argument differs for each commodity: 4, 2 and 0. The util receives each
            /// value as it stands.
            /// </summary>
            protected void TuneStaticCommodities()
            {
                var soc_list = Tuning.Get<TunableList>("_static_commodities");
                InteractionTuningUtil.TuneStaticCommodity(soc_list, 153045, 4); // active interaction - Mean
                InteractionTuningUtil.TuneStaticCommodity(soc_list, 120613, 2); // active InteractionTension
                InteractionTuningUtil.TuneStaticCommodity(soc_list, 137514, 0); // force insult
            }

            /// <summary>
            /// test_globals collects the target, actor, age and met-status tests in one list. Each
            /// util appends its own entry.
            /// </summary>
            protected void TuneTestConditions()
            {
                var testsList = Tuning.Get<TunableList>("test_globals");

                //Target Known Debuffs
                TestConTuningUtil.TuneBuffBlacklistTest(testsList, new string[]
                {
                    "99711", // Confused
                }, "TargetSim");
                TestConTuningUtil.TuneTraitBlacklistTest(testsList, new string[]
                {
                    "133798", // Doesn't Flirt Back
                }, "TargetSim");

                //Actor Known Debuffs
                TestConTuningUtil.TuneTestSetRef(testsList, 98923); // Target does not have any imminent needs

                //Actor Interactions
                TestConTuningUtil.TuneInteractionTest(testsList, new string[]
                {
                    "106223", // Compliment Interaction (GO)
                }, true, "Actor");

                //Ages
                TestConTuningUtil.TuneSimInfoTest(testsList, new string[]
                {
                    "CHILD",
                    "TEEN",
                    "YOUNGADULT",
                    "ADULT",
                    "ELDER",
                });
                TestConTuningUtil.TuneSimInfoTest(testsList, new string[]
                {
                    "CHILD",
                    "TEEN",
                    "YOUNGADULT",
                    "ADULT",
                    "ELDER",
                }, "TargetSim");

                // The met-status test comes from the base class and is appended last.
                TuneMetStatus(testsList);
            }

            /// <summary>
            /// Each value is added to the content score when the buff applies.
            /// </summary>
            private void TuneContentScoreForBuffs(TunableTuple tuple)
            {
                var list = tuple.Get<TunableList>("buff_preference");
                InteractionTuningUtil.TuneContentScoreValue(list, "163778", 10); // Neat
                InteractionTuningUtil.TuneContentScoreValue(list, "164898", 15); // Positively Chatty
                InteractionTuningUtil.TuneContentScoreValue(list, "168265", 15); // Informal

                InteractionTuningUtil.TuneContentScoreValue(list, "196436", 20); // Rallied Around You (this one is my discression)
            }

            /// <summary>
            /// This covers the full set of mood ids from 14632 to 14646. Values range from -5 to 5,
            /// and 0 leaves the score unchanged.
            /// </summary>
            private void TuneContentScoreForMood(TunableTuple tuple)
            {
                var list = tuple.Get<TunableList>("mood_preference");
                InteractionTuningUtil.TuneContentScoreValue(list, "14632", 5); // Angry
                InteractionTuningUtil.TuneContentScoreValue(list, "14633", -2); // Sad
                InteractionTuningUtil.TuneContentScoreValue(list, "14634", 2); // Happy
                InteractionTuningUtil.TuneContentScoreValue(list, "14635", 0); // Content
                InteractionTuningUtil.TuneContentScoreValue(list, "14636", -3); // Embarassed
                InteractionTuningUtil.TuneContentScoreValue(list, "14637", 0); // Flirty
                InteractionTuningUtil.TuneContentScoreValue(list, "14638", -5); // Annoyed
                InteractionTuningUtil.TuneContentScoreValue(list, "14639", -5); // Bored
                InteractionTuningUtil.TuneContentScoreValue(list, "14640", -5); // Mad
                InteractionTuningUtil.TuneContentScoreValue(list, "14641", -5); // Furious
                InteractionTuningUtil.TuneContentScoreValue(list, "14642", -3); // Tense
                InteractionTuningUtil.TuneContentScoreValue(list, "14643", 3); // Energized
                InteractionTuningUtil.TuneContentScoreValue(list, "14644", 2); // Inspired
                InteractionTuningUtil.TuneContentScoreValue(list, "14645", 3); // Playful
                InteractionTuningUtil.TuneContentScoreValue(list, "14646", 2); // Focused
            }

            /// <summary>
            /// Most entries are 1. Only a few bits have stronger weights, either negative, down to
            /// -8, or positive, up to 9.
            /// </summary>
            private void TuneContentScoreForRelationships(TunableTuple tuple)
            {
                var listn = tuple.Get<TunableList>("relationship_bit_preference");
                InteractionTuningUtil.TuneContentScoreValue(listn, "10150", 1); // Intended
                InteractionTuningUtil.TuneContentScoreValue(listn, "15792", 1); // Complained About
                InteractionTuningUtil.TuneContentScoreValue(listn, "15794", -3); // Insulted
                InteractionTuningUtil.TuneContentScoreValue(listn, "15795", 1); // Shared Food
                InteractionTuningUtil.TuneContentScoreValue(listn, "15796", 9); // Rallied Against
                InteractionTuningUtil.TuneContentScoreValue(listn, "15797", 1); // Joked About
                InteractionTuningUtil.TuneContentScoreValue(listn, "15798", 1); // Had Lunch With
                InteractionTuningUtil.TuneContentScoreValue(listn, "15799", 1); // Hung Out with
                InteractionTuningUtil.TuneContentScoreValue(listn, "15800", 1); // Spent the Weekend with
                InteractionTuningUtil.TuneContentScoreValue(listn, "15802", 6); // Worked with
                InteractionTuningUtil.TuneContentScoreValue(listn, "15811", 1); // Ordered Food together
                InteractionTuningUtil.TuneContentScoreValue(listn, "15812", 1); // Went Browsing Together
                InteractionTuningUtil.TuneContentScoreValue(listn, "15814", 1); // Drove somewhere together
                InteractionTuningUtil.TuneContentScoreValue(listn, "15815", 1); // Bumped into While Running Errands
                InteractionTuningUtil.TuneContentScoreValue(listn, "15816", 1); // Ran into While Around Town
                InteractionTuningUtil.TuneContentScoreValue(listn, "15817", 1); // Ran into downtown
                InteractionTuningUtil.TuneContentScoreValue(listn, "15822", -5); // Hated
                InteractionTuningUtil.TuneContentScoreValue(listn, "15825", 1); // Reunited With
                InteractionTuningUtil.TuneContentScoreValue(listn, "15828", 1); // Worked Out With
                InteractionTuningUtil.TuneContentScoreValue(listn, "15829", -5); // Jealous Of
                InteractionTuningUtil.TuneContentScoreValue(listn, "15830", 1); // Threw A Party To Celebrate
                InteractionTuningUtil.TuneContentScoreValue(listn, "15831", 1); // Cheered Up
                InteractionTuningUtil.TuneContentScoreValue(listn, "15832", 1); // Ran into at a Career Event
                InteractionTuningUtil.TuneContentScoreValue(listn, "15833", 1); // Ordered Food For Business With
                InteractionTuningUtil.TuneContentScoreValue(listn, "15834", 1); // Ordered Food For Pleasure With
                InteractionTuningUtil.TuneContentScoreValue(listn, "15835", 1); // Went Out of Town For Business With
                InteractionTuningUtil.TuneContentScoreValue(listn, "15836", 1); // Went Out of Town For Pleasure With
                InteractionTuningUtil.TuneContentScoreValue(listn, "15837", 1); // Ran Into While Out of Town on Pleasure
                InteractionTuningUtil.TuneContentScoreValue(listn, "15838", 1); // Ran Into While Out of Town on Business
                InteractionTuningUtil.TuneContentScoreValue(listn, "15839", -8); // Hated as an Enemy
                InteractionTuningUtil.TuneContentScoreValue(listn, "15840", -5); // Burned
                InteractionTuningUtil.TuneContentScoreValue(listn, "15841", 1); // Un-Burned
                InteractionTuningUtil.TuneContentScoreValue(listn, "15842", 3); // Competed Against
                InteractionTuningUtil.TuneContentScoreValue(listn, "15843", 1); // Discussed Life With
                InteractionTuningUtil.TuneContentScoreValue(listn, "161909", 1); // Dated
                InteractionTuningUtil.TuneContentScoreValue(listn, "161910", 1); // Discussed Determination With
                InteractionTuningUtil.TuneContentScoreValue(listn, "161911", 1); // Compliment To
                InteractionTuningUtil.TuneContentScoreValue(listn, "161922", 1); // Debated With
                InteractionTuningUtil.TuneContentScoreValue(listn, "161923", 1); // Disagreed With
                InteractionTuningUtil.TuneContentScoreValue(listn, "161924", 1); // Disagreed With Significantly
                InteractionTuningUtil.TuneContentScoreValue(listn, "161930", 1); // Talked about Covid 19
                InteractionTuningUtil.TuneContentScoreValue(listn, "161931", 1); // Talked About Injustice
                InteractionTuningUtil.TuneContentScoreValue(listn, "161932", 1); // Chatted About Guidelines
                InteractionTuningUtil.TuneContentScoreValue(listn, "161933", 1); // Disagreed About Implications
                InteractionTuningUtil.TuneContentScoreValue(listn, "161934", 1); // Discussed Risks
                InteractionTuningUtil.TuneContentScoreValue(listn, "161935", 1); // Debated Response With
                InteractionTuningUtil.TuneContentScoreValue(listn, "161968", 1); // Argued Politics with
                InteractionTuningUtil.TuneContentScoreValue(listn, "161969", 1); // Argued Response with
                InteractionTuningUtil.TuneContentScoreValue(listn, "161970", 1); // Argued Ideology With
                InteractionTuningUtil.TuneContentScoreValue(listn, "161971", 1); // Argued Priorities with
                InteractionTuningUtil.TuneContentScoreValue(listn, "161972", 1); // Argued Affairs with
                InteractionTuningUtil.TuneContentScoreValue(listn, "161973", 1); // Disagreed About Publicity
                InteractionTuningUtil.TuneContentScoreValue(listn, "161974", 1); // Disagreed About Civics
                InteractionTuningUtil.TuneContentScoreValue(listn, "161975", 1); // Disagreed About Policy
                InteractionTuningUtil.TuneContentScoreValue(listn, "161976", 1); // Disagreed over Choices
                InteractionTuningUtil.TuneContentScoreValue(listn, "161977", 1); // Disagreed over Delelopments
                InteractionTuningUtil.TuneContentScoreValue(listn, "161978", 1); // Debated Governance with
                InteractionTuningUtil.TuneContentScoreValue(listn, "161979", 1); // Argued Reasoning With
                InteractionTuningUtil.TuneContentScoreValue(listn, "161980", 1); // Argued Representation With
                InteractionTuningUtil.TuneContentScoreValue(listn, "161981", 1); // Argued Ethics With
                InteractionTuningUtil.TuneContentScoreValue(listn, "161982", 1); // Disagreed About Services
                InteractionTuningUtil.TuneContentScoreValue(listn, "161983", 1); // Disagreed about Principles
                InteractionTuningUtil.TuneContentScoreValue(listn, "162482", 1); // Odd Relationship Pairing
                InteractionTuningUtil.TuneContentScoreValue(listn, "26560", 5); // Crush
                InteractionTuningUtil.TuneContentScoreValue(listn, "34619", 1); // Deep Conversation
                InteractionTuningUtil.TuneContentScoreValue(listn, "75294", 1); // Crushing
                InteractionTuningUtil.TuneContentScoreValue(listn, "77585", 1); // Work Flirted With
                InteractionTuningUtil.TuneContentScoreValue(listn, "77633", 1); // Went Out On Date
                InteractionTuningUtil.TuneContentScoreValue(listn, "77634", 1); // Flirted
                InteractionTuningUtil.TuneContentScoreValue(listn, "77647", 3); // Worked Out With
                InteractionTuningUtil.TuneContentScoreValue(listn, "77648", 3); // Had Lunch With
                InteractionTuningUtil.TuneContentScoreValue(listn, "8802", 1); // Comforted
                InteractionTuningUtil.TuneContentScoreValue(listn, "8805", 1); // Teased
                InteractionTuningUtil.TuneContentScoreValue(listn, "8807", 1); // Joked Around With
                InteractionTuningUtil.TuneContentScoreValue(listn, "8808", 1); // Chatted With About News
                InteractionTuningUtil.TuneContentScoreValue(listn, "8809", 1); // Told a joke to
                InteractionTuningUtil.TuneContentScoreValue(listn, "8812", 1); // Spent time with
                InteractionTuningUtil.TuneContentScoreValue(listn, "8824", 1); // Lost track of
                InteractionTuningUtil.TuneContentScoreValue(listn, "8826", 1); // Drank lots of drinks with
                InteractionTuningUtil.TuneContentScoreValue(listn, "8829", 1); // Became friend with
                InteractionTuningUtil.TuneContentScoreValue(listn, "99429", 1); // Warned
                InteractionTuningUtil.TuneContentScoreValue(listn, "9989", 1); // Miss a connection with
            }

            /// <summary>
            /// Negative entries lower the score in those contexts. Zero entries are listed but add
            /// nothing.
            /// </summary>
            private void TuneContentScoreForSocialContext(TunableTuple tuple)
            {
                var list = tuple.Get<TunableList>("social_context_preference");
                InteractionTuningUtil.TuneContentScoreValue(list, "111600", 1); // looking at relationship with tag friend
                InteractionTuningUtil.TuneContentScoreValue(list, "111601", 1); // looking at relationship with tag romance
                InteractionTuningUtil.TuneContentScoreValue(list, "111602", 1); // looking at relationship with tag family
                InteractionTuningUtil.TuneContentScoreValue(list, "24032", -4); // You were just trying to be nice
                InteractionTuningUtil.TuneContentScoreValue(list, "24076", -4); // interaction: hit_on
                InteractionTuningUtil.TuneContentScoreValue(list, "24077", -4); // interaction: de_escalate_mean_map
                InteractionTuningUtil.TuneContentScoreValue(list, "24078", -4); // interaction: red_dot_mean_map
                InteractionTuningUtil.TuneContentScoreValue(list, "24079", -4); // interaction: red_dot_mean_map_specified
                InteractionTuningUtil.TuneContentScoreValue(list, "24080", -4); // interaction: mean_gossip
                InteractionTuningUtil.TuneContentScoreValue(list, "24081", 0); // story progression: party_guest
                InteractionTuningUtil.TuneContentScoreValue(list, "24082", 5); // story progression: start_discussion
                InteractionTuningUtil.TuneContentScoreValue(list, "24083", 5); // story progression: make_statement
                InteractionTuningUtil.TuneContentScoreValue(list, "24085", -4); // interaction: mean
                InteractionTuningUtil.TuneContentScoreValue(list, "24086", 5); // interaction: mean_fight
                InteractionTuningUtil.TuneContentScoreValue(list, "24087", 10); // interaction: mean_fight_advanced
                InteractionTuningUtil.TuneContentScoreValue(list, "24088", 10); // interaction: mean_fight_advanced_specific
                InteractionTuningUtil.TuneContentScoreValue(list, "24089", 0); // interaction: random_sim_whiskey
                InteractionTuningUtil.TuneContentScoreValue(list, "24090", 0); // interaction: food_fight_thrower
            }

            /// <summary>
            /// Almost every trait adds 1. A few add 3 or 5, and one subtracts 3.
            /// </summary>
            private void TuneContentScoreForTraits(TunableTuple tuple)
            {
                var list = tuple.Get<TunableList>("trait_preference");
                InteractionTuningUtil.TuneContentScoreValue(list, "102336", 1); // Antisocial
                InteractionTuningUtil.TuneContentScoreValue(list, "124879", 1); // Patriotic
                InteractionTuningUtil.TuneContentScoreValue(list, "125437", 1); // Irritable
                InteractionTuningUtil.TuneContentScoreValue(list, "126088", 1); // Lousy Marriage
                InteractionTuningUtil.TuneContentScoreValue(list, "131783", 1); // Clashing Personalities
                InteractionTuningUtil.TuneContentScoreValue(list, "132589", 1); // Desensitized to Nudity
                InteractionTuningUtil.TuneContentScoreValue(list, "132627", 1); // Desensitized to Inappropriate Subjects
                InteractionTuningUtil.TuneContentScoreValue(list, "157978", 1); // Smug
                InteractionTuningUtil.TuneContentScoreValue(list, "157979", 1); // Cheerful
                InteractionTuningUtil.TuneContentScoreValue(list, "160954", 5); // Positively Chatty
                InteractionTuningUtil.TuneContentScoreValue(list, "16823", 1); // Always Snoring
                InteractionTuningUtil.TuneContentScoreValue(list, "16824", 1); // Bad Breath
                InteractionTuningUtil.TuneContentScoreValue(list, "16826", 1); // Body Odor
                InteractionTuningUtil.TuneContentScoreValue(list, "16830", 1); // Glazed Eyes
                InteractionTuningUtil.TuneContentScoreValue(list, "16832", 1); // Greasy Clothes
                InteractionTuningUtil.TuneContentScoreValue(list, "16833", 1); // Greasy Hair
                InteractionTuningUtil.TuneContentScoreValue(list, "16836", 5); // Heavy Breather
                InteractionTuningUtil.TuneContentScoreValue(list, "16838", 1); // Increasing Drunkenness
                InteractionTuningUtil.TuneContentScoreValue(list, "16841", 1); // Mismatched Clothing
                InteractionTuningUtil.TuneContentScoreValue(list, "16843", 1); // Mumbling
                InteractionTuningUtil.TuneContentScoreValue(list, "16844", 1); // Muttering
                InteractionTuningUtil.TuneContentScoreValue(list, "16845", 3); // Naked
                InteractionTuningUtil.TuneContentScoreValue(list, "16848", 1); // Oddly Dressed
                InteractionTuningUtil.TuneContentScoreValue(list, "16850", 1); // Out of Underwear
                InteractionTuningUtil.TuneContentScoreValue(list, "16857", 5); // Sloppy Eater
                InteractionTuningUtil.TuneContentScoreValue(list, "16858", 1); // Smelly Armpits
                InteractionTuningUtil.TuneContentScoreValue(list, "16860", 1); // Smelly Feet
                InteractionTuningUtil.TuneContentScoreValue(list, "27176", 1); // Compulsive Liar
                InteractionTuningUtil.TuneContentScoreValue(list, "27419", 1); // Shy
                InteractionTuningUtil.TuneContentScoreValue(list, "27454", 1); // Materialistic
                InteractionTuningUtil.TuneContentScoreValue(list, "27913", 1); // Cry Baby
                InteractionTuningUtil.TuneContentScoreValue(list, "27914", 1); // Forgiving
                InteractionTuningUtil.TuneContentScoreValue(list, "27915", -3); // Gold Digger
                InteractionTuningUtil.TuneContentScoreValue(list, "27916", 1); // Great Listener
                InteractionTuningUtil.TuneContentScoreValue(list, "27917", 1); // Loner
                InteractionTuningUtil.TuneContentScoreValue(list, "27918", 1); // Party Animal
                InteractionTuningUtil.TuneContentScoreValue(list, "29571", 1); // Loyal
                InteractionTuningUtil.TuneContentScoreValue(list, "34316", 1); // Noncommittal
                InteractionTuningUtil.TuneContentScoreValue(list, "34317", 1); // Unpretentious
                InteractionTuningUtil.TuneContentScoreValue(list, "34318", 1); // Prone Denial
                InteractionTuningUtil.TuneContentScoreValue(list, "34319", 1); // Battle Mode
                InteractionTuningUtil.TuneContentScoreValue(list, "34320", 1); // Mixer Mode
                InteractionTuningUtil.TuneContentScoreValue(list, "9322", 1); // Argumentative
                InteractionTuningUtil.TuneContentScoreValue(list, "9332", 1); // Despairing
                InteractionTuningUtil.TuneContentScoreValue(list, "9337", 1); // Impatient
                InteractionTuningUtil.TuneContentScoreValue(list, "9599", 1); // Argues About Politics
                InteractionTuningUtil.TuneContentScoreValue(list, "9602", 1); // Inappropriate Humor
                InteractionTuningUtil.TuneContentScoreValue(list, "9604", 1); // Green Thumb
                InteractionTuningUtil.TuneContentScoreValue(list, "9617", 1); // Chatterbox
                InteractionTuningUtil.TuneContentScoreValue(list, "9620", 1); // Energy Vampire
            }

            /// <summary>
            /// This adds one tested outcome with one potential outcome. It uses SuccessAnimation
            /// and the SuccessLevel2 loot.
            /// </summary>
            private void TuneOutcomeLevel2Success(TunableList outcomesList)
            {
                // Each call appends one tuple to tested_outcomes. Calling this method twice would
                // produce two level 2 entries.
                var outcome_tuple_level2 = outcomesList.Add<TunableTuple>();

                var outcome_tuple_level2_p_level1 = outcome_tuple_level2.Get<TunableList>("potential_outcomes")
                    .Add<TunableTuple>();
                var outcome_tuple_level2_p_level1_outcome =
                    outcome_tuple_level2_p_level1.Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(outcome_tuple_level2_p_level1_outcome,
                    Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"));
                InteractionTuningUtil.TuneLootList(outcome_tuple_level2_p_level1_outcome, Compo, new string[]
                {
                    "27896",   // Add RelBit Offended
                    "36121",   // LootBuffPersonalityShyMove
                    "33457",   // Start RelBit Frenemies
                    "26086",   // Remove RelBit Crush
                    "29384",   // LootRemoveRelBitBestFriend
                    "77582",   // Remove RelBit Had Fun
                    "11038",   // Loot TraitsMaterialTipTraitSa
                    "23791",   // CommodityTensionUpTagReaction
                    "10954",   // LootMood Angry Mean Basic
                    "99498",   // Mean about your pit and preference for male
                    "76173",   // Mean about Food
                    "76190",   // Mean about Personality
                    "33957",   // Mean about your perceived hygiene quality in comparison with yours (for example, you can downgrade them)
                    "33531",   // Mean about sims's bills
                    "99553",   // Mean about your free time capability
                    "99714",   // Mean about Hygiene skills
                    "104567",  // Mean about Parenting Skill
                    "112684",  // Mean About Hidden Traits
                    "201718",  // Longer -3 SameSexRelPenaltyMod
                    "155203",
                }, "SuccessLevel2");

                // Only level 2 sets a weight on its potential outcome, a base value of 2. Level 3
                // keeps whatever weight is written by default.
                outcome_tuple_level2_p_level1.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
                // The test-based score uses 24572 with a threshold of 15. Level 3 uses the same
                // score with 25, so level 3 needs a higher score than level 2.
                TestConTuningUtil.TuneTestBasedScore(outcome_tuple_level2.Get<TunableList>("tests").Add<TunableList>(),
                    24572, 15);
            }

            /// <summary>
            /// This mirrors level 2. It uses the SuccessLevel3 loot flag, does not set a weight,
            /// and uses a threshold of 25.
            /// </summary>
            private void TuneOutcomeLevel3Success(TunableList outcomesList)
            {
                var tuple_level3 = outcomesList.Add<TunableTuple>();
                var outcome_level3_tuple = tuple_level3.Get<TunableList>("potential_outcomes").Add<TunableTuple>()
                    .Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(outcome_level3_tuple, Compo.GetRefInt("BalloonCategory"),
                    Compo.GetRefInt("SuccessAnimation"));
                // The loot array differs from level 2 in a few ids. Entries are filtered by
                // SuccessLevel3.
                InteractionTuningUtil.TuneLootList(outcome_level3_tuple, Compo, new string[]
                {
                    "10954",   // LootMood Angry Mean Basic
                    "27896",   // Add RelBit Offended
                    "36121",   // LootBuffPersonalityShyMove
                    "33519",   // Start RelBit Enemies
                    "26087",   // Remove RelBit Crush
                    "29384",   // LootRemoveRelBitBestFriend
                    "77582",   // Remove RelBit Had Fun
                    "11038",   // Loot TraitsMaterialTipTraitSa
                    "23791",   // CommodityTensionUpTagReaction
                    "99498",   // Mean about your pit and preference for male
                    "76173",   // Mean about Food
                    "76190",   // Mean about Personality
                    "33957",   // Mean about your perceived hygiene quality in comparison with yours (for example, you can downgrade them)
                    "33531",   // Mean about sims's bills
                    "99553",   // Mean about your free time capability
                    "99714",   // Mean about Hygiene skills
                    "104567",  // Mean about Parenting Skill
                    "112684",  // Mean About Hidden Traits
                    "201718",  // Longer -3 SameSexRelPenaltyMod
                    "155203",
                }, "SuccessLevel3");

                TestConTuningUtil.TuneTestBasedScore(tuple_level3.Get<TunableList>("tests").Add<TunableList>(),
                    24572, 25);
            }

            #endregion
        }

        #endregion

        #region LOOT

        /// <summary>
        /// These three flags are read by name during export when TuneLootList filters each level's
        /// loot.
        /// </summary>
        public class LootValue : SocialLootValue
        {
            protected override void OnSetup(PropSchema schema)
            {
                base.OnSetup(schema);
                // All three default to true, so a new loot entry runs on every level until a user
                // unticks one. The keys must stay exactly "SuccessLevel1" to "SuccessLevel3" to
                // match the strings passed in TuneOutcome and the level methods.
                schema.Add("SuccessLevel1", new BooleanPlug("Run on level 1 success", true));
                schema.Add("SuccessLevel2", new BooleanPlug("Run on level 2 success", true));
                schema.Add("SuccessLevel3", new BooleanPlug("Run on level 3 success", true));
            }
        }

        #endregion
    }
}
