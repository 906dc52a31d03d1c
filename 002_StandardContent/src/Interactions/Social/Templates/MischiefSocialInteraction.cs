/*
 * Builds the editor template and the export tuning for a mischief-style social interaction, whose
 * outcomes are success, failure and a worse social failure. OnSetup adds two animation references
 * to the component's schema. GetExportScript returns a BaseExportScript, whose Run lets the base
 * class run and then writes a fixed sequence of tuning nodes into its shared Tuning root. The
 * outcome helpers read "SuccessAnimation", "FailureAnimation" and "BalloonCategory" back from the
 * component through Compo. Each loot list is tagged with a string such as "Success" or "Failure";
 * the tags "Success", "Failure" and "SocialFailure" match the three boolean flags that the nested
 * LootValue class declares.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Social.Templates.Bases;
using StandardContent.Shared.Utilities;
using System;
using System.Collections.Generic;

namespace StandardContent.Interactions.Social.Templates
{
    /// <summary>
    /// Social outcome template registered for SocialInteraction elements. Its state is only the
    /// schema it builds; all tuning values are constants inside the nested export script.
    /// </summary>
    [AcceptedByElement(typeof(SocialInteraction))]
    public class MischiefSocialInteraction : SocialOutcome
    {
        public override string Label { get; } = "Funny Interaction";

        /// <summary>
        /// Tells the base class which type describes each loot entry: the nested LootValue, which
        /// carries the three outcome flags that the loot lists below are tagged with.
        /// </summary>
        public override Type LootType { get; } = typeof(LootValue);

        /// <summary>
        /// Neither argument is used. Every call returns a new script, and that script reads
        /// component values through its inherited Compo member instead of through these parameters.
        /// </summary>
        public override ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        /// <summary>
        /// These names match the two keys that OnSetup adds. If you rename either schema key,
        /// change it here too, and also in the Compo.GetRefInt lookups in the outcome helpers.
        /// </summary>
        protected override IEnumerable<string> ExtraPropsToBuildDeprecated { get; } =
            new[] { "SuccessAnimation", "FailureAnimation" };

        /// <summary>
        /// base.OnSetup runs first, so the inherited schema items are registered before the two
        /// animation references are added.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            base.OnSetup(schema);

            // Reference to the animation played on success. It defaults to input mode with a
            // preset text and offers presets from the "Animation" directory. TuneOutcome reads it
            // by the key "SuccessAnimation", so the key string must stay as it is.
            schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation))
            {
                Label = "Success Animation",
                DefaultType = RefTypes.Input,
                DefaultInput = "11955 <<< Scary Story Success",
                PresetDir = "Animation"
            });

            // Reference to the animation played on failure. It is read by key in TuneOutcome1Fail
            // (for both potential outcomes) and in TuneOutcome2SocialFail.
            schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation))
            {
                Label = "Failure Animation",
                DefaultType = RefTypes.Input,
                DefaultInput = "11953 <<< Scary Story Failure",
                PresetDir = "Animation"
            });
        }

        /// <summary>
        /// Export script that turns the template into tuning. Every helper writes under the same
        /// Tuning root, and each works on its own named node. The outcome helpers also read the
        /// component through Compo.
        /// </summary>
        protected class BaseExportScript : SocialExportScript
        {
            /// <summary>
            /// These overrides hand fixed identifiers to the base script. None of them depends on
            /// the component's properties, so every exported instance gets the same values.
            /// </summary>
            public override string AvailabilityScoreResource { get; } = "24571";

            /// <summary>
            /// Ten category tags, passed to the base script in this order.
            /// </summary>
            public override IEnumerable<string> CategoryTags { get; } = new[]
            {
                "Interaction_Chat",
                "Interaction_Mischievous",
                "Interaction_Prank",
                "Interaction_Mixer",
                "Interaction_All",
                "Interaction_SocialAll",
                "Interaction_SocialMixer",
                "Interaction_Social_Contagious",
                "Interaction_Skill_Mischief",
                "Interaction_Skill_Child_Social"
            };

            public override ulong PieMenuCategory { get; } = 8990;

            /// <summary>
            /// The queue icon is given as one resource key string of three colon-separated parts
            /// and is passed through unchanged.
            /// </summary>
            public override string QueueIcon { get; } = "2f7d0004:00000000:4f3cf55632b6e027";

            public override ulong Skill { get; } = 16707;

            /// <summary>
            /// The skill effectiveness is given as the enum name text, not as a number.
            /// </summary>
            public override string SkillEffectiveness { get; } = "STANDARD";

            /// <summary>
            /// base.Run comes first, so any tuning the base class sets up exists before these
            /// helpers add to it. The order of the calls below is the order in which list entries
            /// and nodes are added. The snippet registration comes last, after all tuning is
            /// written.
            /// </summary>
            protected override void Run()
            {
                base.Run();

                TuneStaticCommodities();
                TuneBasicExtras();
                TuneContentScore();
                TuneOutcome();
                // Sets the base weight of the sub-action tuple to the text "2". TunableBasic
                // values are always written as strings here.
                Tuning.Get<TunableTuple>("sub_action").Set<TunableBasic>("base_weight", "2");
                TuneAutonomyTestConditions();
                TuneTestConditions();

                // Adds this interaction to a snippet using the two numeric ids given. Nothing else
                // in the script depends on this step.
                AddToSnippet(0x5FC0, 0x27F7C);
            }

            /// <summary>
            /// Appends four new inner lists to "test_autonomous". Each Add call creates a fresh
            /// group, so a test belongs to whichever group variable it is added to. Groups: two
            /// test-set refs; one buff whitelist; two test-set refs; then a buff whitelist plus a
            /// test-set ref. The ref 0x87B1 appears in three of the four groups.
            /// </summary>
            protected void TuneAutonomyTestConditions()
            {
                var globalGroup = Tuning.Get<TunableList>("test_autonomous");

                var autonomousGroup_Child = globalGroup.Add<TunableList>();

                TestConTuningUtil.TuneTestSetRef(autonomousGroup_Child, 0x797C);
                TestConTuningUtil.TuneTestSetRef(autonomousGroup_Child, 0x87B1);

                // The second group is created inline and holds only the one-id buff whitelist
                // test.
                TestConTuningUtil.TuneBuffWhitelistTest(globalGroup.Add<TunableList>(), new[] { "136654" });

                var autonomousGroup_Whitelist = globalGroup.Add<TunableList>();

                TestConTuningUtil.TuneTestSetRef(autonomousGroup_Whitelist, 0x1EFBB);
                TestConTuningUtil.TuneTestSetRef(autonomousGroup_Whitelist, 0x87B1);

                var autonomousGroup_BuffBlackWhiteList = globalGroup.Add<TunableList>();

                TestConTuningUtil.TuneBuffWhitelistTest(autonomousGroup_BuffBlackWhiteList, new[] { "134572" });
                TestConTuningUtil.TuneTestSetRef(autonomousGroup_BuffBlackWhiteList, 0x87B1);
            }

            /// <summary>
            /// Adds four loot entries to "basic_extras". Only the second entry passes true as the
            /// final flag; the other three pass false.
            /// </summary>
            protected void TuneBasicExtras()
            {
                var basicExtrasTunable = Tuning.Get<TunableList>("basic_extras");

                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtrasTunable, 0x27B63, false);
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtrasTunable, 0x286F5, true);
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtrasTunable, 0x290C4, false);
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtrasTunable, 0x2FD9B, false);
            }

            /// <summary>
            /// SetVariant switches "content_score" to its "enabled" branch and returns that tuple.
            /// All the later calls write into it: a base score of -15, a front-page cooldown tuned
            /// with 60, 60 and -4, and then five preference lists.
            /// </summary>
            protected void TuneContentScore()
            {
                var contentScoreTunable = Tuning.SetVariant<TunableTuple>("content_score", "enabled");
                contentScoreTunable.Set<TunableBasic>("base_score", "-15");

                InteractionTuningUtil.TuneFrontPageCooldown(contentScoreTunable, 60, 60, -4);
                TuneContentScoreForBuffs(contentScoreTunable);
                TuneContentScoreForMood(contentScoreTunable);
                TuneContentScoreForRelationships(contentScoreTunable);
                TuneContentScoreForSocialContext(contentScoreTunable);
                TuneContentScoreForTraits(contentScoreTunable);
            }

            /// <summary>
            /// Switches "outcome" to its "test_based" branch. Under it, the method writes one
            /// fallback outcome (the success path), then two tested outcomes in a fixed order:
            /// ordinary failure first, social failure second. Last, it turns off using the fallback
            /// as the default.
            /// </summary>
            protected void TuneOutcome()
            {
                var outcomeTunable = Tuning.SetVariant<TunableTuple>("outcome", "test_based");

                // Adds a fresh entry to "fallback_outcomes" and takes its inner "outcome" tuple.
                // Everything up to the tested outcomes configures this one entry.
                var outcome1Tunable = outcomeTunable.Get<TunableList>("fallback_outcomes").Add<TunableTuple>()
                    .Get<TunableTuple>("outcome");

                // Uses the component's balloon category and success animation references, read by
                // key through Compo.
                InteractionTuningUtil.TuneSimpleAnimation(outcome1Tunable,
                    Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"));

                // The success response uses the "individual" variant. The failure outcomes below
                // use "paired".
                var outcome1ResponseTunable = outcome1Tunable.Get<TunableVariant>("response")
                    .SetVariant<TunableTuple>("enabled", "individual").Get<TunableList>("animations");

                // Two reaction animations: one for "Actor" and one for "Listeners".
                InteractionTuningUtil.TuneReactionAnimation(outcome1ResponseTunable, 0x6ED7, "Actor");
                InteractionTuningUtil.TuneReactionAnimation(outcome1ResponseTunable, 0x6EC7, "Listeners");

                // Fourteen loot ids, tagged "Success", so they correspond to LootValue's Success
                // flag, which defaults to true.
                InteractionTuningUtil.TuneLootList(outcome1Tunable, Compo, new[]
                {
                    "11036", "26367", "11080", "10954", "27832", "27896", "36121",
                    "26266", "96898", "11081", "11081", "76190", "104567", "195754"
                }, "Success");

                // Entries are appended in call order, so the ordinary failure always sits before
                // the social failure in "tested_outcomes".
                var outcomeTestedTunable = outcomeTunable.Get<TunableList>("tested_outcomes");

                TuneOutcome1Fail(outcomeTestedTunable);
                TuneOutcome2SocialFail(outcomeTestedTunable);

                // Written as the text "False", after the fallback and tested outcomes are built.
                outcomeTunable.Set<TunableBasic>("use_fallback_as_default", "False");
            }

            /// <summary>
            /// Adds three static commodities to "_static_commodities", with values 2, 2 and 100.
            /// </summary>
            protected void TuneStaticCommodities()
            {
                var globalGroup = Tuning.Get<TunableList>("_static_commodities");
                InteractionTuningUtil.TuneStaticCommodity(globalGroup, 0x1D725, 2);
                InteractionTuningUtil.TuneStaticCommodity(globalGroup, 0x1C8E5, 2);
                InteractionTuningUtil.TuneStaticCommodity(globalGroup, 0x20DCC, 100);
            }

            /// <summary>
            /// Three buff preferences with scores 10, 15 and 5. Each call pairs one id with one
            /// score in the given list.
            /// </summary>
            private void TuneContentScoreForBuffs(TunableTuple tuple)
            {
                var buffPreferenceTunable = tuple.Get<TunableList>("buff_preference");
                InteractionTuningUtil.TuneContentScoreValue(buffPreferenceTunable, 0x20DAD, 10);
                InteractionTuningUtil.TuneContentScoreValue(buffPreferenceTunable, 0x28422, 15);
                InteractionTuningUtil.TuneContentScoreValue(buffPreferenceTunable, 0x2C815, 5);
            }

            /// <summary>
            /// Fifteen mood preferences covering the consecutive ids 0x3928 through 0x3936. Scores
            /// run from -5 to 5, and the zero scores are listed explicitly rather than left out.
            /// </summary>
            private void TuneContentScoreForMood(TunableTuple tuple)
            {
                var moodPreferenceTunable = tuple.Get<TunableList>("mood_preference");

                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x3928, 3);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x3929, 2);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x392A, 4);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x392B, 0);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x392C, 0);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x392D, 0);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x392E, -3);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x392F, 3);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x3930, -5);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x3931, 0);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x3932, 5);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x3933, 0);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x3934, 3);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x3935, 1);
                InteractionTuningUtil.TuneContentScoreValue(moodPreferenceTunable, 0x3936, 1);
            }

            /// <summary>
            /// Eighty-two relationship-bit preferences, every one with score 1. To change one
            /// entry's weight, edit its own call; there is no shared constant.
            /// </summary>
            private void TuneContentScoreForRelationships(TunableTuple tuple)
            {
                var relationshipPreferenceTunable = tuple.Get<TunableList>("relationship_bit_preference");

                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x27A6, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DB0, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DB2, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DB3, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DB4, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DB5, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DB6, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DB7, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DB8, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DBA, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DC3, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DC4, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DC6, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DC7, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DC8, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DC9, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DCE, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DD1, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DD4, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DD5, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DD6, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DD7, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DD8, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DD9, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DDA, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DDB, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DDC, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DDD, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DDE, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DDF, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DE0, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DE1, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DE2, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x3DE3, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x27875, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x27876, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x27877, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x27882, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x27883, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x27884, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2788A, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2788B, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2788C, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2788D, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2788E, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2788F, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278B0, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278B1, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278B2, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278B3, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278B4, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278B5, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278B6, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278B7, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278B8, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278B9, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278BA, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278BB, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278BC, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278BD, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278BE, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x278BF, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x27AB2, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x67C0, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x873B, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x1261E, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x12F11, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x12F41, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x12F42, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x12F4F, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x12F50, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2262, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2265, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2267, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2268, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2269, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x226C, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2278, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x227A, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x227D, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x18465, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationshipPreferenceTunable, 0x2705, 1);
            }

            /// <summary>
            /// Eighteen social-context preferences. Scores range from -6 (two entries) to 8 (three
            /// entries); the first three ids get 1 and five entries get 0.
            /// </summary>
            private void TuneContentScoreForSocialContext(TunableTuple tuple)
            {
                var contextPreferenceTunable = tuple.Get<TunableList>("social_context_preference");
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x1B3F0, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x1B3F1, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x1B3F2, 1);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5DE0, 0);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E0C, -6);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E0D, 3);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E0E, 0);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E0F, 3);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E10, -6);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E11, 4);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E12, 4);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E13, 4);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E15, 0);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E16, 8);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E17, 8);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E18, 8);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E19, 0);
                InteractionTuningUtil.TuneContentScoreValue(contextPreferenceTunable, 0x5E1A, 0);
            }

            /// <summary>
            /// Forty-nine trait preferences. Most have score 1; the exceptions are 0x41D0 with 6,
            /// and 0x860C, 0x860D and 0x2479 with 3 each.
            /// </summary>
            private void TuneContentScoreForTraits(TunableTuple tuple)
            {
                var traitPreferenceTunable = tuple.Get<TunableList>("trait_preference");

                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x18FC0, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x1E7CF, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x1E9FD, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x1EC88, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x202C7, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x205ED, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x20613, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x2691A, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x2691B, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41B7, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41B8, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41BA, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41BE, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41C0, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41C1, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41C4, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41C6, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41C9, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41CB, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41CC, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41CD, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41D0, 6);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41D2, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41D9, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41DA, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x41DC, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x6A28, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x6B1B, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x6B3E, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x6D09, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x6D0A, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x6D0B, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x6D0C, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x6D0D, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x6D0E, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x7383, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x860C, 3);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x860D, 3);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x860E, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x860F, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x8610, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x246A, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x2474, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x2479, 3);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x257F, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x2582, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x2584, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x2591, 1);
                InteractionTuningUtil.TuneContentScoreValue(traitPreferenceTunable, 0x2594, 1);
            }

            /// <summary>
            /// Would append one tested outcome whose single potential outcome plays the success
            /// animation. It sends the event "actorCareer_PrePerformance_Funny", attaches eleven
            /// loot ids tagged "ExtremeSuccess", and is gated by one test-based score with
            /// threshold value 40.
            /// </summary>
            private void TuneOutcome1ExtremeSuccess(TunableList outcomesList)
            {
                var outcome1Tunable = outcomesList.Add<TunableTuple>();
                var outcome1OutcomeTunable = outcome1Tunable.Get<TunableList>("potential_outcomes")
                    .Add<TunableTuple>().Get<TunableTuple>("outcome");

                InteractionTuningUtil.TuneSimpleAnimation(outcome1OutcomeTunable,
                    Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"));

                outcome1OutcomeTunable.Get<TunableList>("events_to_send")
                    .Add<TunableBasic>("actorCareer_PrePerformance_Funny");

                InteractionTuningUtil.TuneLootList(outcome1OutcomeTunable, Compo, new[]
                {
                    "10954", "39109", "36121", "11036", "31828", "11080", "24121", "23800", "37839", "104567",
                    "165502"
                }, "ExtremeSuccess");

                TestConTuningUtil.TuneTestBasedScore(outcome1Tunable.Get<TunableList>("tests").Add<TunableList>(),
                    0x5FFA, 40);
            }

            /// <summary>
            /// Appends one tested outcome holding two potential failure outcomes. Both play the
            /// failure animation, attach loot tagged "Failure" and set the result to FAILURE. The
            /// second adds the loot id 23797, plays different reaction animations and carries a
            /// weight multiplier. The tested outcome's own tests are added at the end.
            /// </summary>
            private void TuneOutcome1Fail(TunableList outcomesList)
            {
                var outcome1Tunable = outcomesList.Add<TunableTuple>();
                var outcome1PotentialOutcomesTunable = outcome1Tunable.Get<TunableList>("potential_outcomes");

                var outcome1Outcome1Tunable = outcome1PotentialOutcomesTunable.Add<TunableTuple>().Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(outcome1Outcome1Tunable,
                    Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));

                InteractionTuningUtil.TuneLootList(outcome1Outcome1Tunable, Compo, new[]
                {
                    "11040", "26367", "11080", "10954", "27832", "27896", "36121", "26057", "96898",
                    "99714", "76190", "104567", "201718"
                }, "Failure");
                
                // Set after the loot list, on the same outcome tuple. The order does not matter
                // because each call writes a separate key.
                outcome1Outcome1Tunable.Set<TunableEnum>("outcome_result", "FAILURE");

                // The first option's paired response has a single "Actor" reaction.
                InteractionTuningUtil.TuneReactionAnimation(
                    outcome1Outcome1Tunable.Get<TunableVariant>("response")
                        .SetVariant<TunableTuple>("enabled", "paired").Get<TunableList>("animations"),
                    0x6EDD, "Actor");
                
                // Second potential outcome. Unlike the first, it keeps the entry tuple in
                // outcome2Tunable so that its "weight" can be tuned below.
                var outcome2Tunable = outcome1PotentialOutcomesTunable.Add<TunableTuple>();
                var outcome2OutcomeTunable = outcome2Tunable.Get<TunableTuple>("outcome");
                
                InteractionTuningUtil.TuneSimpleAnimation(outcome2OutcomeTunable,
                    Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));
                
                InteractionTuningUtil.TuneLootList(outcome2OutcomeTunable, Compo, new[]
                {
                    "11040", "23797", "26367", "11080", "10954", "27832", "27896", "36121", "26057", "96898",
                    "99714", "76190", "104567", "201718"
                }, "Failure");
                
                outcome2OutcomeTunable.Set<TunableEnum>("outcome_result", "FAILURE");
                
                var outcome2OutcomeResponseAnimationsTunable = outcome2OutcomeTunable.Get<TunableVariant>("response")
                    .SetVariant<TunableTuple>("enabled", "paired").Get<TunableList>("animations");
                
                // Two reactions: one for "Actor" and one for "TargetSim".
                InteractionTuningUtil.TuneReactionAnimation(outcome2OutcomeResponseAnimationsTunable, 0x6ED7, "Actor");
                InteractionTuningUtil.TuneReactionAnimation(outcome2OutcomeResponseAnimationsTunable, 0x1FCA2, "TargetSim");

                // Despite the variable name, this multiplier belongs to the second potential
                // outcome (outcome2Tunable). It sets that option's weight multiplier to 0 under
                // its own test-set ref, 0x3177F.
                var outcome1Weight = outcome2Tunable.Get<TunableTuple>("weight").Get<TunableList>("multipliers")
                    .Add<TunableTuple>();
                outcome1Weight.Set<TunableBasic>("multiplier", "0");

                TestConTuningUtil.TuneTestSetRef(outcome1Weight.Get<TunableList>("tests").Add<TunableList>(), 0x3177F);

                // Despite the variable name, these are the tests of the whole tested outcome
                // (outcome1Tunable). Two groups are added: a test-based score check against -1
                // with "LESS_OR_EQUAL", and a test-set ref.
                var outcome2Tested = outcome1Tunable.Get<TunableList>("tests");

                TestConTuningUtil.TuneTestBasedScore(outcome2Tested.Add<TunableList>(), 0x5FFE, -1, "LESS_OR_EQUAL");
                TestConTuningUtil.TuneTestSetRef(outcome2Tested.Add<TunableList>(), 0x31777);
            }

            /// <summary>
            /// Appends the second tested outcome: one potential outcome with the failure animation,
            /// twelve loot ids tagged "SocialFailure", result FAILURE and a paired "Actor"
            /// reaction. It is gated by a single test-set ref.
            /// </summary>
            private void TuneOutcome2SocialFail(TunableList outcomesList)
            {
                var outcome2Tunable = outcomesList.Add<TunableTuple>();
                var outcome2OutcomeTunable = outcome2Tunable.Get<TunableList>("potential_outcomes")
                    .Add<TunableTuple>().Get<TunableTuple>("outcome");

                InteractionTuningUtil.TuneSimpleAnimation(outcome2OutcomeTunable,
                    Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));

                InteractionTuningUtil.TuneLootList(outcome2OutcomeTunable, Compo, new[]
                {
                    "11042", "23797", "10954", "26367", "36121", "27832", "76171", "31828", "96898",
                    "11080", "76190", "104567"
                }, "SocialFailure");

                outcome2OutcomeTunable.Set<TunableEnum>("outcome_result", "FAILURE");

                InteractionTuningUtil.TuneReactionAnimation(
                    outcome2OutcomeTunable.Get<TunableVariant>("response").SetVariant<TunableTuple>("enabled", "paired")
                        .Get<TunableList>("animations"),
                    0x6EDD, "Actor");

                TestConTuningUtil.TuneTestSetRef(outcome2Tunable.Get<TunableList>("tests").Add<TunableList>(), 0x7C6A);
            }

            /// <summary>
            /// Fills "test_globals". It adds a buff blacklist and a trait blacklist on "TargetSim",
            /// a test-set ref, an interaction test for "Actor" with the flag true, and age checks
            /// for both participants. The inherited TuneMetStatus is added last.
            /// </summary>
            private void TuneTestConditions()
            {
                var globalGroup = Tuning.Get<TunableList>("test_globals");

                TestConTuningUtil.TuneBuffBlacklistTest(globalGroup, new[] { "99711" }, "TargetSim");
                TestConTuningUtil.TuneTraitBlacklistTest(globalGroup, new[] { "133798" }, "TargetSim");

                TestConTuningUtil.TuneTestSetRef(globalGroup, 0x1826B);

                TestConTuningUtil.TuneInteractionTest(globalGroup, new[] { "106223" }, true, "Actor");

                // The first call names no participant, so it relies on the helper's default. The
                // second applies the same five ages to "TargetSim".
                TestConTuningUtil.TuneSimInfoTest(globalGroup, new[] { "CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER" });
                TestConTuningUtil.TuneSimInfoTest(globalGroup, new[] { "CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER" }, "TargetSim");

                TuneMetStatus(globalGroup);
            }
        }

        /// <summary>
        /// Loot descriptor with three flags whose keys must match the tags passed to TuneLootList.
        /// Success defaults to true; Failure and SocialFailure default to false.
        /// </summary>
        public class LootValue : SocialLootValue
        {
            /// <summary>
            /// Inherited loot properties are registered before the three outcome flags.
            /// </summary>
            protected override void OnSetup(PropSchema schema)
            {
                base.OnSetup(schema);

                schema.Add("Success",
                    new BooleanPlug("Run if the interaction is successful", true));

                schema.Add("Failure",
                    new BooleanPlug("Run if the interaction fails", false));

                schema.Add("SocialFailure",
                    new BooleanPlug(
                        "Run if the interaction fails due to a negative social context (worst type of failure)", false));
            }
        }
    }
}
