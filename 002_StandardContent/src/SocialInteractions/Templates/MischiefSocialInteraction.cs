/*
 * Defines an editor template for a social interaction and an export script that writes that
 * interaction's tuning. The template adds two animation references to the inherited schema and
 * declares a loot entry type with three run flags. GetExportScript returns a new BaseExportScript.
 * Its Run calls the base run and then a fixed sequence of steps, each writing into named nodes of
 * Tuning. The outcome steps read the BalloonCategory, SuccessAnimation and FailureAnimation
 * references back from Compo. They label their loot lists with the same names that LootValue
 * declares as flags. Because every Add appends, the order of calls fixes the order of the written
 * list entries.
 */
using System;
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Animations;
using StandardContent.SocialInteractions.Templates.Bases;
using StandardContent.Utilities;

namespace StandardContent.SocialInteractions.Templates {
    
    /// <summary>
    /// The attribute is given typeof(SocialInteraction). The class only adds schema items on top of
    /// SocialTemplate and supplies a script whose values are fixed literals apart from the three
    /// component references.
    /// </summary>
    [AcceptedByElement(typeof(SocialInteraction))]
    public class MischiefSocialInteraction : SocialTemplate {

        public override string Label { get; } = "Funny Interaction";

        /// <summary>
        /// Points loot creation for this template at the nested LootValue type, so loot entries get
        /// the Success, Failure and SocialFailure flags declared below.
        /// </summary>
        public override Type LootType { get; } = typeof(LootValue);

        /// <summary>
        /// These two names match the keys added in SetupSchema and the keys read with
        /// GetReferenceUInt64Value in the outcome steps. Renaming one means changing all three
        /// places together.
        /// </summary>
        protected override IEnumerable<string> ExtraPropsToBuild { get; } = new [] { "SuccessAnimation", "FailureAnimation"};

        /// <summary>
        /// Calls the base first so the inherited schema items are in place before the two animation
        /// references are appended after them.
        /// </summary>
        protected override void SetupSchema(PropSchema schema) {
            base.SetupSchema(schema);
            // A reference item typed to Animation that defaults to a key reference with a preset
            // input and browses presets under the Animation directory. TuneOutcome reads it for
            // the success fallback outcome.
            schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation)) {
                Label = "Success Animation",
                DefaultType = RefTypes.Key,
                DefaultInput = "11955 <<< Scary Story Success",
                PresetDir = "Animation"
            });
            // Same shape as the success reference. TuneOutcome1Fail reads it for both of its
            // potential outcomes, and TuneOutcome2SocialFail reads it for the social failure
            // outcome.
            schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation)) {
                Label = "Failure Animation",
                DefaultType = RefTypes.Key,
                DefaultInput = "11953 <<< Scary Story Failure",
                PresetDir = "Animation"
            });
        }

        /// <summary>
        /// Loot entry schema extending SocialLootValue with three boolean flags. Their names equal
        /// the last argument given to TuneLootList for the success, failure and social failure
        /// outcomes.
        /// </summary>
        public class LootValue : SocialLootValue {
            
            protected override void SetupSchema(PropSchema schema) {
                base.SetupSchema(schema);
                // Defaults to true while the other two flags default to false, so a newly added
                // loot entry is set to run on success only until an editor changes the flags.
                schema.Add("Success", BooleanPlug.CreateSimple("Run if the interaction is successful", true));
                schema.Add("Failure", BooleanPlug.CreateSimple("Run if the interaction fails", false));
                // A separate flag from Failure, because TuneOutcome2SocialFail builds its loot
                // list under the "SocialFailure" name rather than "Failure".
                schema.Add("SocialFailure", BooleanPlug.CreateSimple("Run if the interaction fails due to a negative social context (worst type of failure)", false));
            }
        }

        /// <summary>
        /// Builds a new script on each call, so no state carries over between exports. Neither
        /// argument is read here; the script uses Compo for the component's reference values.
        /// </summary>
        public override ExportScript GetExportScript(Component component, object parameter = null) {
            return new BaseExportScript();
        }

        /// <summary>
        /// Export script for this template: fixed metadata overrides plus a Run that layers
        /// interaction-specific tuning over what SocialExportScript writes.
        /// </summary>
        protected class BaseExportScript : SocialExportScript {

            /// <summary>
            /// Ten fixed category tag strings handed to the base export script as they stand.
            /// </summary>
            public override IEnumerable<string> CategoryTags { get; } = new [] {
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

            /// <summary>
            /// PieMenuCategory, QueueIcon, Skill and SkillEffectiveness are constant literals
            /// rather than values read from the component, so every export of this template writes
            /// the same ones.
            /// </summary>
            public override ulong PieMenuCategory { get; } = 8990UL;

            public override string QueueIcon { get; } = "2f7d0004:00000000:4f3cf55632b6e027";

            public override ulong Skill { get; } = 16707UL;

            public override string SkillEffectiveness { get; } = "STANDARD";

            /// <summary>
            /// base.Run comes first so the base tuning nodes exist before the steps below fetch and
            /// modify them. Each step works on its own top-level node: static commodities, basic
            /// extras, content score, outcome, sub_action, autonomous tests, global tests, and
            /// finally the snippet registration.
            /// </summary>
            protected override void Run() {
                base.Run();
                TuneStaticCommodities();
                TuneBasicExtras();
                TuneContentScore();
                TuneOutcome();
                // Values set through TunableBasic are written as strings, so the weight is the
                // text "2", not a number.
                Tuning.Get<TunableTuple>("sub_action").Set<TunableBasic>("base_weight", "2");
                TuneAutonomyTestConditions();
                TuneTestConditions();
                // Registers the interaction in a snippet with two fixed identifiers, after all
                // tuning above has been written.
                AddToSnippet(24512UL, 163708UL);
            }
            
            /// <summary>
            /// Appends four inner lists to test_autonomous, in a fixed order, each holding one
            /// group of tests. Groups one, three and four each include test set 34737. Group two
            /// holds only a buff whitelist test, and group four pairs a different buff whitelist
            /// with that shared test set.
            /// </summary>
            protected void TuneAutonomyTestConditions() {
                var testConditions = Tuning.Get<TunableList>("test_autonomous");
                
                // First group: two test set references added to the same inner list, so both tests
                // sit together in one group.
                var listOrAbove = testConditions.Add<TunableList>();
                TestConTuningUtil.TuneTestSetRef(listOrAbove, 31100UL);
                TestConTuningUtil.TuneTestSetRef(listOrAbove, 34737UL);
                
                // A fresh inner list built inline. null is passed where other helper calls give a
                // participant name such as "TargetSim", so the helper decides which participant
                // this whitelist checks.
                TestConTuningUtil.TuneBuffWhitelistTest(testConditions.Add<TunableList>(), new [] {"136654"}, null);
                
                // Third group pairs test set 126907 with the shared test set 34737.
                var listAdult = testConditions.Add<TunableList>();
                TestConTuningUtil.TuneTestSetRef(listAdult, 126907UL);
                TestConTuningUtil.TuneTestSetRef(listAdult, 34737UL);
                
                // Fourth group pairs a buff whitelist, again with a null participant, with the
                // shared test set 34737.
                var listNonAdult = testConditions.Add<TunableList>();
                TestConTuningUtil.TuneBuffWhitelistTest(listNonAdult, new [] {"134572"}, null);
                TestConTuningUtil.TuneTestSetRef(listNonAdult, 34737UL);
            }
            
            /// <summary>
            /// Appends four loot entries to basic_extras in this order. Only the second passes true
            /// for the helper's boolean argument; the others pass false.
            /// </summary>
            protected void TuneBasicExtras() {
                var basicExtras = Tuning.Get<TunableList>("basic_extras");
                
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 162659UL, false);
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 165621UL, true);
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 168132UL, false);
                InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 195995UL, false);
            }

            /// <summary>
            /// SetVariant switches content_score to its "enabled" variant and returns that tuple.
            /// The base score, the cooldown and all five preference lists are then written into the
            /// same tuple. The base score is written as the string "-15".
            /// </summary>
            protected void TuneContentScore() {
                var contentScore = Tuning.SetVariant<TunableTuple>("content_score", "enabled");
                contentScore.Set<TunableBasic>("base_score", "-15");
                // Passes 60, 60 and -4 to the front page cooldown helper. Their meaning is defined
                // by InteractionTuningUtil.
                InteractionTuningUtil.TuneFrontPageCooldown(contentScore, 60, 60, -4);
                TuneContentScoreForBuffs(contentScore);
                TuneContentScoreForMood(contentScore);
                TuneContentScoreForRelationships(contentScore);
                TuneContentScoreForSocialContext(contentScore);
                TuneContentScoreForTraits(contentScore);
            }

            /// <summary>
            /// Switches outcome to the test_based variant. It adds one fallback outcome that uses
            /// the success animation and loot, then appends the failure outcome and the social
            /// failure outcome, in that order, to tested_outcomes. Finally it sets
            /// use_fallback_as_default to "False".
            /// </summary>
            protected void TuneOutcome() {
                var outcomeTest = Tuning.SetVariant<TunableTuple>("outcome", "test_based");
                // Adds one entry to fallback_outcomes and descends into its inner "outcome" tuple,
                // which the next calls fill.
                var outcomeSuccess = outcomeTest.Get<TunableList>("fallback_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");
                // Balloon and animation IDs come from the component's references, so editing
                // SuccessAnimation in the editor changes this outcome without touching code. The
                // trailing 0 is the helper's last argument.
                InteractionTuningUtil.TuneSimpleAnimation(outcomeSuccess, Compo.GetReferenceUInt64Value("BalloonCategory"), Compo.GetReferenceUInt64Value("SuccessAnimation"), 0);
                // The success response uses the "individual" variant, while both failure outcomes
                // below use "paired".
                var outcomeSuccessResponse = outcomeSuccess.Get<TunableVariant>("response").SetVariant<TunableTuple>("enabled", "individual");
                var outcomeSuccessAnimationList = outcomeSuccessResponse.Get<TunableList>("animations");
                // Two reaction animations appended to the same list: the first for the Actor, the
                // second for the Listeners.
                InteractionTuningUtil.TuneReactionAnimation(outcomeSuccessAnimationList, 28375UL, "Actor");
                InteractionTuningUtil.TuneReactionAnimation(outcomeSuccessAnimationList, 28359UL, "Listeners");
                // Loot IDs are passed as strings together with Compo and the name "Success", which
                // matches the LootValue flag of the same name.
                InteractionTuningUtil.TuneLootList(outcomeSuccess, Compo, new [] { "11036", "26367", "11080", "10954", "27832", "27896", "36121", "26266", "96898", "11081", "11081", "76190", "104567", "195754" }, "Success");
                // The two failure steps each append one entry to this list, so calling
                // TuneOutcome1Fail first makes the failure entry precede the social failure entry.
                var outcomeFailTested = outcomeTest.Get<TunableList>("tested_outcomes");
                TuneOutcome1Fail(outcomeFailTested);
                TuneOutcome2SocialFail(outcomeFailTested);
                outcomeTest.Set<TunableBasic>("use_fallback_as_default", "False");
            }

            /// <summary>
            /// Appends three static commodities. The first two get the value 2 and the third gets
            /// 100.
            /// </summary>
            protected void TuneStaticCommodities() {
                var _static_commodities = Tuning.Get<TunableList>("_static_commodities");
                InteractionTuningUtil.TuneStaticCommodity(_static_commodities, 120613UL, 2);
                InteractionTuningUtil.TuneStaticCommodity(_static_commodities, 116965UL, 2);
                InteractionTuningUtil.TuneStaticCommodity(_static_commodities, 134604UL, 100);
            }

            /// <summary>
            /// Appends three buff preference entries with scores 10, 15 and 5 to the enabled
            /// content_score tuple.
            /// </summary>
            private void TuneContentScoreForBuffs(TunableTuple tuple) {
                var buff_preference = tuple.Get<TunableList>("buff_preference");
                InteractionTuningUtil.TuneContentScoreValue(buff_preference, 134573UL, 10);
                InteractionTuningUtil.TuneContentScoreValue(buff_preference, 164898UL, 15);
                InteractionTuningUtil.TuneContentScoreValue(buff_preference, 182293UL, 5);
            }
            
            /// <summary>
            /// Covers the consecutive IDs 14632 through 14646, fifteen entries, each appended once.
            /// Entries scored 0 are still written, so every ID in that range gets an explicit
            /// value. Scores run from -5 (14640) up to 5 (14642).
            /// </summary>
            private void TuneContentScoreForMood(TunableTuple tuple) {
                var mood_preference = tuple.Get<TunableList>("mood_preference");
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14632, 3);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14633, 2);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14634, 4);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14635, 0);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14636, 0);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14637, 0);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14638, -3);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14639, 3);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14640, -5);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14641, 0);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14642, 5);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14643, 0);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14644, 3);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14645, 1);
                InteractionTuningUtil.TuneContentScoreValue(mood_preference, 14646, 1);
            }
            
            /// <summary>
            /// Appends 82 relationship bit entries, and every one carries the score 1. Adding or
            /// removing a bit is a single call with no other step to adjust.
            /// </summary>
            private void TuneContentScoreForRelationships(TunableTuple tuple) {
                var relationship_bit_preference = tuple.Get<TunableList>("relationship_bit_preference");
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 10150UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15792UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15794UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15795UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15796UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15797UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15798UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15799UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15800UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15802UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15811UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15812UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15814UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15815UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15816UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15817UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15822UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15825UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15828UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15829UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15830UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15831UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15832UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15833UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15834UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15835UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15836UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15837UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15838UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15839UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15840UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15841UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15842UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 15843UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161909UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161910UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161911UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161922UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161923UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161924UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161930UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161931UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161932UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161933UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161934UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161935UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161968UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161969UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161970UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161971UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161972UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161973UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161974UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161975UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161976UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161977UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161978UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161979UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161980UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161981UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161982UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 161983UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 162482UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 26560UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 34619UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 75294UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 77585UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 77633UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 77634UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 77647UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 77648UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 8802UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 8805UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 8807UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 8808UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 8809UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 8812UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 8824UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 8826UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 8829UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 99429UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(relationship_bit_preference, 9989UL, 1);
            }
            
            /// <summary>
            /// Three entries at 1, followed by IDs from 24032 to 24090 whose scores range from -6
            /// (24076, 24080) to 8 (24086 through 24088). The zero-scored IDs are written
            /// explicitly like the rest.
            /// </summary>
            private void TuneContentScoreForSocialContext(TunableTuple tuple) {
                var social_context_preference = tuple.Get<TunableList>("social_context_preference");
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 111600UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 111601UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 111602UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24032, 0);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24076, -6);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24077, 3);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24078, 0);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24079, 3);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24080, -6);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24081, 4);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24082, 4);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24083, 4);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24085, 0);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24086, 8);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24087, 8);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24088, 8);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24089, 0);
                InteractionTuningUtil.TuneContentScoreValue(social_context_preference, 24090, 0);
            }
            
            /// <summary>
            /// Appends 49 trait entries, almost all scored 1. The exceptions are 16848 at 6, and
            /// 34316, 34317 and 9337 at 3.
            /// </summary>
            private void TuneContentScoreForTraits(TunableTuple tuple) {
                var trait_preference = tuple.Get<TunableList>("trait_preference");
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 102336UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 124879UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 125437UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 126088UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 131783UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 132589UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 132627UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 157978UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 157979UL, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16823, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16824, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16826, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16830, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16832, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16833, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16836, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16838, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16841, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16843, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16844, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16845, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16848, 6);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16850, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16857, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16858, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 16860, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 27176, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 27419, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 27454, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 27913, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 27914, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 27915, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 27916, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 27917, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 27918, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 29571, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 34316, 3);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 34317, 3);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 34318, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 34319, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 34320, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 9322, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 9332, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 9337, 3);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 9599, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 9602, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 9604, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 9617, 1);
                InteractionTuningUtil.TuneContentScoreValue(trait_preference, 9620, 1);
            }

            private void TuneOutcome1ExtremeSuccess(TunableList outcomesList) {
                var outcome1 = outcomesList.Add<TunableTuple>();
                var outcome1Item = outcome1.Get<TunableList>("potential_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(outcome1Item, Compo.GetReferenceUInt64Value("BalloonCategory"), Compo.GetReferenceUInt64Value("SuccessAnimation"), 0);
                outcome1Item.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance_Funny");
                InteractionTuningUtil.TuneLootList(outcome1Item, Compo, new [] { "10954", "39109", "36121", "11036", "31828", "11080", "24121", "23800", "37839", "104567", "165502" }, "ExtremeSuccess");
                TestConTuningUtil.TuneTestBasedScore(outcome1.Get<TunableList>("tests").Add<TunableList>(), 24570UL, 40);
            }
            
            /// <summary>
            /// Appends one tested outcome that holds two FAILURE potential outcomes, both using the
            /// component's FailureAnimation and the "Failure" loot flag. The outcome as a whole is
            /// gated by two tests added at the end: a test-based score check and a test set
            /// reference.
            /// </summary>
            private void TuneOutcome1Fail(TunableList outcomesList) {
                var outcome1 = outcomesList.Add<TunableTuple>();
                var outcome1Potential = outcome1.Get<TunableList>("potential_outcomes");
                
                // First potential outcome: a paired response with a single Actor reaction, 28381.
                var outcome1Item = outcome1Potential.Add<TunableTuple>().Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(outcome1Item, Compo.GetReferenceUInt64Value("BalloonCategory"), Compo.GetReferenceUInt64Value("FailureAnimation"), 0);
                InteractionTuningUtil.TuneLootList(outcome1Item, Compo, new [] { "11040", "26367", "11080", "10954", "27832", "27896", "36121", "26057", "96898", "99714", "76190", "104567", "201718" }, "Failure");
                outcome1Item.Set<TunableEnum>("outcome_result", "FAILURE");
                InteractionTuningUtil.TuneReactionAnimation(outcome1Item.Get<TunableVariant>("response").SetVariant<TunableTuple>("enabled", "paired").Get<TunableList>("animations"), 28381UL, "Actor");
                
                // The entry is kept separately from its inner outcome because its weight
                // multipliers are set on the entry itself below.
                var outcome2Entry = outcome1Potential.Add<TunableTuple>();
                var outcome2 = outcome2Entry.Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(outcome2, Compo.GetReferenceUInt64Value("BalloonCategory"), Compo.GetReferenceUInt64Value("FailureAnimation"), 0);
                // Same list as the first potential outcome plus 23797, so the two outcomes differ
                // in that loot and in their reactions.
                InteractionTuningUtil.TuneLootList(outcome2, Compo, new [] {"11040", "23797", "26367", "11080", "10954", "27832", "27896", "36121", "26057", "96898", "99714", "76190", "104567", "201718"}, "Failure");
                outcome2.Set<TunableEnum>("outcome_result", "FAILURE");
                var outcome2List = outcome2.Get<TunableVariant>("response").SetVariant<TunableTuple>("enabled", "paired").Get<TunableList>("animations");
                // Two reactions on one paired list: 28375 for the Actor and 130210 for the
                // TargetSim.
                InteractionTuningUtil.TuneReactionAnimation(outcome2List, 28375UL, "Actor");
                InteractionTuningUtil.TuneReactionAnimation(outcome2List, 130210UL, "TargetSim");
                
                // Adds one weight multiplier to the second potential outcome. It is written as the
                // string "0" and gated by test set 202623, so that entry's weight is multiplied by
                // zero under that test.
                var outcome2Weight2 = outcome2Entry.Get<TunableTuple>("weight").Get<TunableList>("multipliers").Add<TunableTuple>();
                outcome2Weight2.Set<TunableBasic>("multiplier", "0");
                TestConTuningUtil.TuneTestSetRef(outcome2Weight2.Get<TunableList>("tests").Add<TunableList>(), 202623UL);
                
                var outcome1Tests = outcome1.Get<TunableList>("tests");
                // Score test against 24574 with threshold -1 and the LESS_OR_EQUAL operator. For
                // example, a score of -1 or -3 meets it, while 0 does not.
                TestConTuningUtil.TuneTestBasedScore(outcome1Tests.Add<TunableList>(), 24574UL, -1, "LESS_OR_EQUAL");
                // Second gate on the same failure outcome: test set 202615, in its own inner list.
                TestConTuningUtil.TuneTestSetRef(outcome1Tests.Add<TunableList>(), 202615UL);
            }

            /// <summary>
            /// Appends the social failure outcome. It has one FAILURE potential outcome with the
            /// component's FailureAnimation, loot under the "SocialFailure" flag, and a paired
            /// Actor reaction 28381. The outcome is gated by test set 31850.
            /// </summary>
            private void TuneOutcome2SocialFail(TunableList outcomesList) {
                var outcome2 = outcomesList.Add<TunableTuple>();
                var outcome2Item = outcome2.Get<TunableList>("potential_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(outcome2Item, Compo.GetReferenceUInt64Value("BalloonCategory"), Compo.GetReferenceUInt64Value("FailureAnimation"), 0);
                InteractionTuningUtil.TuneLootList(outcome2Item, Compo, new [] {"11042", "23797", "10954", "26367", "36121", "27832", "76171", "31828", "96898", "11080", "76190", "104567"}, "SocialFailure");
                outcome2Item.Set<TunableEnum>("outcome_result", "FAILURE");
                InteractionTuningUtil.TuneReactionAnimation(outcome2Item.Get<TunableVariant>("response").SetVariant<TunableTuple>("enabled", "paired").Get<TunableList>("animations"), 28381UL, "Actor");
                TestConTuningUtil.TuneTestSetRef(outcome2.Get<TunableList>("tests").Add<TunableList>(), 31850UL);
            }

            /// <summary>
            /// Every helper call here appends to the same test_globals list. The target gets a buff
            /// blacklist and a trait blacklist. A test set, an Actor interaction test and two age
            /// checks follow, and the met status tuning is added last.
            /// </summary>
            private void TuneTestConditions() {
                var tests = Tuning.Get<TunableList>("test_globals");
                
                TestConTuningUtil.TuneBuffBlacklistTest(tests, new[] {"99711"}, "TargetSim");
                TestConTuningUtil.TuneTraitBlacklistTest(tests, new[] {"133798"}, "TargetSim");
                TestConTuningUtil.TuneTestSetRef(tests, 98923UL);
                // The interaction test is given one ID, a true flag and the Actor participant. The
                // helper decides what the flag means.
                TestConTuningUtil.TuneInteractionTest(tests, new[] {"106223"}, true, "Actor");
                // The same five ages, CHILD through ELDER, are checked twice: first with a null
                // participant, left to the helper, and then for TargetSim.
                TestConTuningUtil.TuneSimInfoTest(tests, new[] {"CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER"}, null);
                TestConTuningUtil.TuneSimInfoTest(tests, new[] {"CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER"}, "TargetSim");
                // Added after the other global tests, so it becomes the last entry or entries
                // written to test_globals by this method.
                TuneMetStatus(tests);
            }
        }
    }
}
