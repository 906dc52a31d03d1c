/*
 * Defines the plug for a career interaction element. Building such an element runs the shared root
 * component builder. Exporting it fills a tuning header with a large fixed block of interaction
 * tuning, then hands the element's own components to the export manager. A private method writes
 * that fixed block. It first reads the Type property of the first CareerType component found from
 * the element's parent and picks one of two confirmation-dialog setups from it. It then writes
 * constraints, exit conditions, extras, liabilities, outcomes and tests that do not depend on the
 * element, so apart from that one choice every exported career interaction gets the same values.
 */
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Base.General;
using System.Collections.Generic;

namespace StandardContent.Careers.Interactions
{
    /// <summary>
    /// Tuning plug whose properties describe it to the editor and whose overrides run when an
    /// element of this type is created, built or exported. It keeps no state of its own beyond the
    /// get-only properties, so the same instance can serve any number of elements.
    /// </summary>
    public class CareerInteraction : TuningPlug
    {
        #region Properties
        /// <summary>
        /// Label and GroupLabel are fixed strings set once by their initializers and returned
        /// unchanged for every element of this type.
        /// </summary>
        public override string Label { get; } = "Career Interaction";
        public override string GroupLabel { get; } = "Subordinate Types";
        /// <summary>
        /// This get-only auto-property has no initializer, and the class declares no constructor to
        /// assign it, so it always returns null. Code reading preset directories from this plug
        /// gets null, not an empty list.
        /// </summary>
        public override List<string> PresetDirs { get; }
        /// <summary>
        /// Uses the shared empty help entry, so no help content is attached to this plug.
        /// </summary>
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Leaves a newly created element untouched, whether or not it was generated. Everything
        /// this type contributes comes from building and exporting.
        /// </summary>
        public override void OnCreate(Element element, bool isGenerated)
        {
        }

        protected override void OnBuild(Element element)
        {
            // Hands construction of the element's components to the shared root builder. This plug
            // adds no components of its own at build time.
            RootComponentBuilder.Invoke(element);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            // Writes the fixed interaction fields first, so they are already on the header when
            // the element's own components are exported. Both calls write into the same
            // TuningHeader instance.
            TuneImportantContent(element, tuning);

            ExportManager.ExportComponents(element, tuning);
        }

        /// <summary>
        /// Identifies the emitted tuning by a fixed class name, instance type and module path. The
        /// same three strings are returned for every element, whatever its contents.
        /// </summary>
        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo
            {
                Class = "CareerSuperInteraction",
                InstanceType = "interaction",
                Module = "careers.career_interactions"
            };
        }

        /// <summary>
        /// Writes every fixed field of the interaction into the header. Only the confirmation
        /// dialog depends on the element, through the career component found from its parent;
        /// everything after that branch is written unconditionally. The tree is navigated by name:
        /// for a variant, Set picks an option by name, and the following Get or Set uses that same
        /// name to reach the option's content. Renaming an option in one place but not the other
        /// would therefore write into a different branch. Add appends a new entry on each call, so
        /// reassigned locals start a fresh entry rather than overwriting the previous one.
        /// </summary>
        private void TuneImportantContent(Element element, TuningHeader tuning)
        {
            //// Requirements for tuning
            var careersCompoPlug = CompoPlugReg.Get<CareerType>();
            // The lookup starts at the parent element, so the branch below is taken from a
            // component found above this element rather than from this element's own components.
            var careersCompo = CompoFinderUtil.GetFirstCompo(element.GetParentElement(), careersCompoPlug, true);
            // The property comes back as object and is unboxed straight to uint, so it must be a
            // boxed uint. A null, or a boxed value of another numeric type, throws here before
            // this method has written anything. Type 3 takes the first branch; every other value,
            // including 0, takes the else branch.
            if ((uint)PropGetter.GetValueAsObject(careersCompo, "Type", true) == 3)
            {
                // Both branches build the same require_confirmation structure with the same icon,
                // cancel text and OK text. Only the body text id and the title id differ, so any
                // change to the shared fields must be made in both branches to keep them aligned.
                var requireConfirmation = tuning
                    .Set<TunableVariant>("_cancelable_by_user", "require_confirmation")
                    .Get<TunableTuple>("require_confirmation");
                requireConfirmation
                    .Set<TunableVariant>("icon", "enabled")
                        .Set<TunableVariant>("enabled", "participant");
                requireConfirmation
                    .Set<TunableVariant>("text", "single")
                        .Set<TunableBasic>("single", "0xD42D0317");
                requireConfirmation
                    .Set<TunableBasic>("text_cancel", "0xD877B6E9");
                requireConfirmation
                    .Set<TunableBasic>("text_ok", "0xB7A2CBCD");
                requireConfirmation
                    .Set<TunableVariant>("title", "enabled")
                        .Set<TunableBasic>("enabled", "0xFED38725");
            }
            else
            {
                // Used for every career Type other than 3. The structure is identical to the
                // branch above; only the body text and title ids below differ.
                var requireConfirmation = tuning
                    .Set<TunableVariant>("_cancelable_by_user", "require_confirmation")
                    .Get<TunableTuple>("require_confirmation");
                requireConfirmation
                    .Set<TunableVariant>("icon", "enabled")
                        .Set<TunableVariant>("enabled", "participant");
                // The body text id here differs from the Type 3 branch, as does the title id
                // written further down.
                requireConfirmation
                    .Set<TunableVariant>("text", "single")
                        .Set<TunableBasic>("single", "0xC22ECEB");
                requireConfirmation
                    .Set<TunableBasic>("text_cancel", "0xD877B6E9");
                requireConfirmation
                    .Set<TunableBasic>("text_ok", "0xB7A2CBCD");
                requireConfirmation
                    .Set<TunableVariant>("title", "enabled")
                        .Set<TunableBasic>("enabled", "0xD88F1131");
            }

            //// Prepare the constraints
            var constraints = tuning.Get<TunableList>("_constraints");

            //== Constraint: posture
            var postureManifest = constraints
                .Add<TunableTuple>()
                .Get<TunableList>("constraints")
                .Add<TunableTuple>()
                    .Set<TunableVariant>("value", "posture")
                    .Get<TunableTuple>("posture")
                    .Get<TunableList>("posture_manifest_tuning")
                    .Add<TunableTuple>();
            // Each constraint is added as its own entry in _constraints, holding a one-element
            // inner constraints list. The posture and spawn-point constraints therefore stay
            // separate entries instead of sharing one inner list. Both carry slots and the surface
            // take the None option, and only the posture type is enabled with a fixed id.
            postureManifest.Set<TunableVariant>("carry_left", "None");
            postureManifest.Set<TunableVariant>("carry_right", "None");
            postureManifest
                .Set<TunableVariant>("posture_type", "enabled")
                    .Set<TunableBasic>("enabled", "23832");
            postureManifest.Set<TunableVariant>("surface", "None");

            //== Constraint: arrival spawn points
            constraints
                .Add<TunableTuple>()
                .Get<TunableList>("constraints")
                .Add<TunableTuple>()
                    .Set<TunableVariant>("value", "spawn_points")
                    .Get<TunableTuple>("spawn_points")
                        .Set<TunableVariant>("tags", "Spawn_Point_Tags")
                        .Get<TunableList>("Spawn_Point_Tags")
                            .Add<TunableEnum>("Spawn_Arrival");

            //// Configuration
            tuning.Set<TunableVariant>("_icon", "participant")
                .Get<TunableTuple>("participant")
                .Get<TunableList>("participant_type")
                .Add<TunableEnum>("Actor");

            // _saveable is switched to its enabled option and nothing beneath it is filled in. The
            // _icon above is taken from the Actor participant.
            tuning.Set<TunableVariant>("_saveable", "enabled");

            // Autonomy is turned off and the attention cost is written as the string 0.5. Every
            // basic value in this method is passed as a string, so numbers and booleans such as
            // False must be spelled exactly as the tuning expects, with booleans capitalized.
            tuning.Set<TunableBasic>("allow_autonomous", "False");
            tuning.Set<TunableBasic>("attention_cost", "0.5");
            // basic_content uses the flexible_length option. The conditional actions, staging
            // content, periodic stat change and start_autonomous_inertial flag below are all
            // written under this one tuple, so they must go through flexibleLength rather than the
            // top-level tuning.
            var flexibleLength = tuning
                .Set<TunableVariant>("basic_content", "flexible_length")
                .Get<TunableTuple>("flexible_length");

            // Five conditional actions are appended in order. A career-based condition and buff
            // 75271 are paired with EXIT_NATURALLY, while buffs 97449, 97450 and 202220 are paired
            // with EXIT_CANCEL. Each action is a literal tuple with its own conditions list
            // holding a single condition.
            var conditionalActions = flexibleLength.Get<TunableList>("conditional_actions");
            var careerAction = conditionalActions
                .Add<TunableVariant>("literal")
                .Get<TunableTuple>("literal");
            // The career_based condition is added as a bare option with none of its fields set.
            careerAction
                .Get<TunableList>("conditions")
                    .Add<TunableVariant>("career_based");
            careerAction.Set<TunableEnum>("interaction_action", "EXIT_NATURALLY");

            var buffAction = conditionalActions
                .Add<TunableVariant>("literal")
                .Get<TunableTuple>("literal");
            buffAction
                .Get<TunableList>("conditions")
                    .Add<TunableVariant>("buff_based")
                    .Get<TunableTuple>("buff_based")
                        .Set<TunableBasic>("buff", "75271");
            buffAction.Set<TunableEnum>("interaction_action", "EXIT_NATURALLY");

            // buffAction is reassigned rather than redeclared. Because Add appends, this creates a
            // new conditional action and leaves the buff 75271 entry intact; the same holds for
            // the two reassignments that follow.
            buffAction = conditionalActions
                .Add<TunableVariant>("literal")
                .Get<TunableTuple>("literal");
            buffAction
                .Get<TunableList>("conditions")
                    .Add<TunableVariant>("buff_based")
                    .Get<TunableTuple>("buff_based")
                        .Set<TunableBasic>("buff", "97449");
            buffAction.Set<TunableEnum>("interaction_action", "EXIT_CANCEL");

            buffAction = conditionalActions
                .Add<TunableVariant>("literal")
                .Get<TunableTuple>("literal");
            buffAction
                .Get<TunableList>("conditions")
                    .Add<TunableVariant>("buff_based")
                    .Get<TunableTuple>("buff_based")
                        .Set<TunableBasic>("buff", "97450");
            buffAction.Set<TunableEnum>("interaction_action", "EXIT_CANCEL");

            buffAction = conditionalActions
                .Add<TunableVariant>("literal")
                .Get<TunableTuple>("literal");
            buffAction
                .Get<TunableList>("conditions")
                    .Add<TunableVariant>("buff_based")
                    .Get<TunableTuple>("buff_based")
                        .Set<TunableBasic>("buff", "202220");
            buffAction.Set<TunableEnum>("interaction_action", "EXIT_CANCEL");

            // content takes the staging_content option, and the affordance links sit in its
            // content_set. Sixteen ids are appended in the order written; removing one leaves the
            // rest in place.
            var affordanceLinks = flexibleLength
                .Set<TunableVariant>("content", "staging_content")
                .Get<TunableTuple>("staging_content")
                .Get<TunableTuple>("content_set")
                .Get<TunableList>("affordance_links");
            affordanceLinks.Add<TunableBasic>("23936");
            affordanceLinks.Add<TunableBasic>("36034");
            affordanceLinks.Add<TunableBasic>("23930");
            affordanceLinks.Add<TunableBasic>("36035");
            affordanceLinks.Add<TunableBasic>("26990");
            affordanceLinks.Add<TunableBasic>("35728");
            affordanceLinks.Add<TunableBasic>("36036");
            affordanceLinks.Add<TunableBasic>("36037");
            affordanceLinks.Add<TunableBasic>("36038");
            affordanceLinks.Add<TunableBasic>("36039");
            affordanceLinks.Add<TunableBasic>("36040");
            affordanceLinks.Add<TunableBasic>("36041");
            affordanceLinks.Add<TunableBasic>("36042");
            affordanceLinks.Add<TunableBasic>("165275");
            affordanceLinks.Add<TunableBasic>("97665");
            affordanceLinks.Add<TunableBasic>("98790");

            // Enables periodic_stat_change with a single statistic_change operation. It changes
            // stat 29122 by -1.66667, is not advertised, uses the default text option, and is
            // gated by a buff whitelist test holding 38731.
            var statChange = flexibleLength
                .Set<TunableVariant>("periodic_stat_change", "enabled")
                .Get<TunableTuple>("enabled")
                .Get<TunableList>("operations")
                    .Add<TunableVariant>("statistic_change")
                .Get<TunableTuple>("statistic_change");
            statChange
                .Set<TunableBasic>("advertise", "False");
            statChange
                .Set<TunableBasic>("amount", "-1.66667");
            statChange
                .Set<TunableBasic>("stat", "29122");
            // tests is a list of lists: the outer Add creates one inner list, and the buff test is
            // placed inside it. The same nesting is used for every test group in this method.
            statChange
                .Get<TunableList>("tests")
                    .Add<TunableList>()
                        .Add<TunableVariant>("buff")
                    .Get<TunableTuple>("buff")
                        .Set<TunableVariant>("whitelist", "enabled")
                    .Get<TunableList>("enabled")
                        .Add<TunableBasic>("38731");
            statChange
                .Set<TunableVariant>("text", "use_default");

            // The last field written under flexible_length, after the actions, content and stat
            // change.
            flexibleLength
                .Set<TunableBasic>("start_autonomous_inertial", "False");

            //== Extras
            var basicExtras = tuning.Get<TunableList>("basic_extras");
            // basic_extras receives, in this order, two audio stings, a remove_from_ensemble, a
            // leave_situation, two loots and two buffs. The first sting sets only its audio key
            // and leaves timing unset, while the second sets timing to at_beginning.
            basicExtras
                .Add<TunableVariant>("audio_sting")
                    .Get<TunableTuple>("audio_sting")
                        .Get<TunableTuple>("audio_sting")
                            .Set<TunableBasic>("audio", "39b2aa4a:00000000:7229428af3b8e78d");
            var audioSting = basicExtras
                .Add<TunableVariant>("audio_sting")
                    .Get<TunableTuple>("audio_sting");
            audioSting
                .Get<TunableTuple>("audio_sting")
                    .Set<TunableBasic>("audio", "39b2aa4a:00000000:ec3c578eda473ff1");
            audioSting.Set<TunableVariant>("timing", "at_beginning");
            // Removal targets ensemble type 127285 and is timed at_beginning, like the second
            // audio sting.
            var removeFromEnsemble = basicExtras
                .Add<TunableVariant>("remove_from_ensemble")
                    .Get<TunableTuple>("remove_from_ensemble");
            removeFromEnsemble.Set<TunableBasic>("ensemble_type", "127285");
            removeFromEnsemble.Set<TunableVariant>("timing", "at_beginning");
            // leave_situation is added as a bare option with no fields set.
            basicExtras
                .Add<TunableVariant>("leave_situation");

            // The first loot lists ids 156924 and 164420 at the beginning with no success chance.
            // The second loot below carries a success chance instead of a timing.
            var firstLoot = basicExtras
                .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot");
            var firstLootList = firstLoot.Get<TunableList>("loot_list");
            firstLootList.Add<TunableBasic>("156924");
            firstLootList.Add<TunableBasic>("164420");
            firstLoot.Set<TunableVariant>("timing", "at_beginning");

            var secondLoot = basicExtras
                .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot");
            secondLoot
                .Get<TunableList>("loot_list")
                    .Add<TunableBasic>("162331");
            // The second loot has a base chance of 15 and two multiplier entries: 0 with its test
            // groups, and 3 with its statistic tests. As plain arithmetic, a multiplier of 3 turns
            // 15 into 45 and a multiplier of 0 turns it into 0. How the entries combine when both
            // match is left to whatever reads the tuning.
            var successChance = secondLoot.Get<TunableTuple>("success_chance");
            successChance.Set<TunableBasic>("base_chance", "15");
            var multipliers = successChance.Get<TunableList>("multipliers");

            // The zero multiplier gets three test groups, each in its own inner list: a whitelist
            // of nine buff ids, a sim_info test with npc enabled and set to True, and a trait
            // blacklist holding 160265.
            var zeroMultiplier = multipliers.Add<TunableTuple>();
            zeroMultiplier.Set<TunableBasic>("multiplier", "0");
            var zeroMultiplierTests = zeroMultiplier.Get<TunableList>("tests");
            var buffWhitelist = zeroMultiplierTests
                .Add<TunableList>()
                    .Add<TunableVariant>("buff")
                .Get<TunableTuple>("buff")
                    .Set<TunableVariant>("whitelist", "enabled")
                .Get<TunableList>("enabled");
            buffWhitelist.Add<TunableBasic>("162334");
            buffWhitelist.Add<TunableBasic>("162337");
            buffWhitelist.Add<TunableBasic>("162336");
            buffWhitelist.Add<TunableBasic>("162335");
            buffWhitelist.Add<TunableBasic>("162346");
            buffWhitelist.Add<TunableBasic>("164632");
            buffWhitelist.Add<TunableBasic>("164634");
            buffWhitelist.Add<TunableBasic>("164636");
            buffWhitelist.Add<TunableBasic>("164638");
            zeroMultiplierTests
                .Add<TunableList>()
                    .Add<TunableVariant>("sim_info")
                .Get<TunableTuple>("sim_info")
                    .Set<TunableVariant>("npc", "enabled")
                        .Set<TunableBasic>("enabled", "True");
            zeroMultiplierTests
                .Add<TunableList>()
                    .Add<TunableVariant>("trait")
                .Get<TunableTuple>("trait")
                .Get<TunableList>("blacklist_traits")
                    .Add<TunableBasic>("160265");

            // The triple multiplier's tests are two statistic tests, on stats 16654 and 16656.
            // Each sits in its own inner list and uses a LESS comparison against -75.
            var tripleMultiplier = multipliers.Add<TunableTuple>();
            tripleMultiplier.Set<TunableBasic>("multiplier", "3");
            var tripleMultiplierTests = tripleMultiplier.Get<TunableList>("tests");
            var statisticTest = tripleMultiplierTests
                .Add<TunableList>()
                    .Add<TunableVariant>("statistic")
                .Get<TunableTuple>("statistic");
            statisticTest.Set<TunableBasic>("stat", "16654");
            var valueThreshold = statisticTest
                .Set<TunableVariant>("threshold", "value_threshold")
                .Get<TunableTuple>("value_threshold");
            valueThreshold.Set<TunableEnum>("comparison", "LESS");
            valueThreshold.Set<TunableBasic>("value", "-75");
            // statisticTest and valueThreshold are reused for the second group. Each comes from a
            // new Add, so the first test's stat and threshold are not touched.
            statisticTest = tripleMultiplierTests
                .Add<TunableList>()
                    .Add<TunableVariant>("statistic")
                .Get<TunableTuple>("statistic");
            statisticTest.Set<TunableBasic>("stat", "16656");
            valueThreshold = statisticTest
                .Set<TunableVariant>("threshold", "value_threshold")
                .Get<TunableTuple>("value_threshold");
            valueThreshold.Set<TunableEnum>("comparison", "LESS");
            valueThreshold.Set<TunableBasic>("value", "-75");

            // The first buff extra grants buff_type 185938 behind a statistic test on stat 185283
            // that requires the stat to exist and sets a threshold value of -100. Unlike the two
            // LESS thresholds above, no comparison option is written here, so the threshold keeps
            // whatever comparison the tuning model holds by default.
            var buffExtra = basicExtras
                .Add<TunableVariant>("buff")
                    .Get<TunableTuple>("buff");
            buffExtra
                .Get<TunableTuple>("buff_type")
                    .Set<TunableBasic>("buff_type", "185938");
            var buffStatisticTest = buffExtra
                .Get<TunableList>("tests")
                    .Add<TunableList>()
                        .Add<TunableVariant>("statistic")
                .Get<TunableTuple>("statistic");
            buffStatisticTest.Set<TunableBasic>("must_have_stat", "True");
            buffStatisticTest.Set<TunableBasic>("stat", "185283");
            buffStatisticTest
                .Set<TunableVariant>("threshold", "value_threshold")
                .Get<TunableTuple>("value_threshold")
                    .Set<TunableBasic>("value", "-100");
            // The second buff extra sets buff_type 185065 and adds no tests.
            basicExtras
                .Add<TunableVariant>("buff")
                    .Get<TunableTuple>("buff")
                        .Get<TunableTuple>("buff_type")
                            .Set<TunableBasic>("buff_type", "185065");

            //== Liabilities
            var liabilities = tuning.Get<TunableList>("basic_liabilities");
            // Adds a game_speed liability at SUPER_SPEED3 and configures its species speed
            // requirements: two exempt buff ids, CAT and DOG mapped to the same affordance 171288,
            // and two speed affordance tags.
            var gameSpeed = liabilities
                .Add<TunableVariant>("game_speed")
                .Get<TunableTuple>("game_speed");
            gameSpeed.Set<TunableEnum>("game_speed", "SUPER_SPEED3");
            var speedRequirements = gameSpeed
                .Get<TunableTuple>("species_interaction_speed_requirements");
            var exemptSimBuffs = speedRequirements.Get<TunableList>("exempt_sim_buffs");
            exemptSimBuffs.Add<TunableBasic>("167047");
            exemptSimBuffs.Add<TunableBasic>("167048");
            var speciesMapping = speedRequirements.Get<TunableList>("species_affordance_mapping");
            // Each species mapping is its own key/value tuple. Adding a species means appending
            // another tuple, and nothing here checks for a duplicate key.
            var catMapping = speciesMapping.Add<TunableTuple>();
            catMapping.Set<TunableEnum>("key", "CAT");
            catMapping.Set<TunableBasic>("value", "171288");
            var dogMapping = speciesMapping.Add<TunableTuple>();
            dogMapping.Set<TunableEnum>("key", "DOG");
            dogMapping.Set<TunableBasic>("value", "171288");
            var speedAffordanceTags = speedRequirements.Get<TunableList>("speed_affordance_tags");
            speedAffordanceTags.Add<TunableEnum>("Interaction_Sleep");
            speedAffordanceTags.Add<TunableEnum>("Interaction_Pets_SS3Allowed");

            // hide_whims enables its _reset_time option with the value 240.
            var hideWhims = liabilities.Add<TunableVariant>("hide_whims").Get<TunableTuple>("hide_whims");
            hideWhims.Set<TunableVariant>("_reset_time", "enabled")
                .Set<TunableBasic>("enabled", "240");

            // basic_reserve_object is set to its enabled option with nothing beneath it.
            tuning.Set<TunableVariant>("basic_reserve_object", "enabled");

            // The fields from here to disable_autonomous_multitasking_if_user_directed are
            // top-level flags. Booleans are written as the strings True and False, and
            // canonical_animation and content_score take their disabled options.
            tuning.Set<TunableBasic>("can_shoo", "False");
            tuning.Set<TunableVariant>("canonical_animation", "disabled");
            tuning.Set<TunableBasic>("collapsible", "True");
            tuning.Set<TunableVariant>("content_score", "disabled");
            tuning.Set<TunableBasic>("counts_as_inside", "True");
            tuning.Set<TunableBasic>("disable_autonomous_multitasking_if_user_directed", "True");

            // Sets the display name string id and two text tokens. The tokens are appended Actor
            // first and Object second, so swapping the two Add calls swaps which participant fills
            // which token position.
            tuning.Set<TunableBasic>("display_name", "0xBEA3F010");
            var setNameTokens = tuning.Get<TunableTuple>("display_name_text_tokens")
                .Get<TunableList>("tokens");
            setNameTokens.Add<TunableVariant>("participant_type")
                .Get<TunableTuple>("participant_type")
                .Set<TunableVariant>("objects", "from_participant")
                .Get<TunableTuple>("from_participant")
                    .Set<TunableEnum>("participant", "Actor");
            setNameTokens.Add<TunableVariant>("participant_type")
                .Get<TunableTuple>("participant_type")
                .Set<TunableVariant>("objects", "from_participant")
                .Get<TunableTuple>("from_participant")
                    .Set<TunableEnum>("participant", "Object");

            // fade_sim_out is True and force_exit_on_inertia is False; both are top-level flags
            // outside flexible_length.
            tuning.Set<TunableBasic>("fade_sim_out", "True");
            tuning.Set<TunableBasic>("force_exit_on_inertia", "False");

            // Three category tags are appended to interaction_category_tags.
            var categoryTags = tuning.Get<TunableList>("interaction_category_tags");
            categoryTags.Add<TunableEnum>("Interaction_Super");
            categoryTags.Add<TunableEnum>("Interaction_All");
            categoryTags.Add<TunableEnum>("Interaction_IgnoreGrounding");

            // outcome uses the test_based option: one fallback outcome plus three tested outcomes.
            // The fallback's sixteen loot ids are repeated, in the same order, in the loot list of
            // each tested outcome. Adding or removing a loot id means editing all four lists to
            // keep them identical.
            var outcome = tuning.Set<TunableVariant>("outcome", "test_based")
                .Get<TunableTuple>("test_based");
            var fallbackLootList = outcome
                .Get<TunableList>("fallback_outcomes")
                    .Add<TunableTuple>()
                .Get<TunableTuple>("outcome")
                .Get<TunableList>("loot_list");
            fallbackLootList.Add<TunableBasic>("23925");
            fallbackLootList.Add<TunableBasic>("27270");
            fallbackLootList.Add<TunableBasic>("27252");
            fallbackLootList.Add<TunableBasic>("28740");
            fallbackLootList.Add<TunableBasic>("28742");
            fallbackLootList.Add<TunableBasic>("27421");
            fallbackLootList.Add<TunableBasic>("28741");
            fallbackLootList.Add<TunableBasic>("27439");
            fallbackLootList.Add<TunableBasic>("27271");
            fallbackLootList.Add<TunableBasic>("27272");
            fallbackLootList.Add<TunableBasic>("105742");
            fallbackLootList.Add<TunableBasic>("111107");
            fallbackLootList.Add<TunableBasic>("126197");
            fallbackLootList.Add<TunableBasic>("154979");
            fallbackLootList.Add<TunableBasic>("196737");
            fallbackLootList.Add<TunableBasic>("170993");

            // Each tested outcome holds one potential outcome with a create_object extra, a
            // notification extra and the shared loot list. Each also has a test group with trait
            // whitelist 131783 and a skill_test on skill 16707. The three outcomes differ only in
            // their definition lists and skill intervals.
            var testedOutcomeList = outcome
                .Get<TunableList>("tested_outcomes");

            //== First tested outcome
            var firstTestedOutcome = testedOutcomeList.Add<TunableTuple>();
            var firstPotentialOutcome = firstTestedOutcome
                .Get<TunableList>("potential_outcomes")
                    .Add<TunableTuple>()
                .Get<TunableTuple>("outcome");
            var firstExtras = firstPotentialOutcome.Get<TunableList>("basic_extras");
            var firstCreateObject = firstExtras
                .Add<TunableVariant>("create_object")
                .Get<TunableTuple>("create_object");
            // creation_data uses definition_tested. Each entry names a definition and may set a
            // weight base_value; entries without a weight written here keep the tuning model's
            // default weight.
            var firstDefinitions = firstCreateObject
                .Set<TunableVariant>("creation_data", "definition_tested")
                .Get<TunableTuple>("definition_tested")
                .Get<TunableList>("definitions");
            // The first outcome's list has 18 definitions. 63476, 18172, 74196, 49072 and 36983
            // get base_value 5, and the other 13 are left unweighted. weightedDefinition is
            // declared here and reused by all three outcomes, each Add starting a new entry.
            var weightedDefinition = firstDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "63476");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            weightedDefinition = firstDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "18172");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "63045");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32544");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32513");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32517");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32567");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "18572");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32569");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32540");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "18620");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32511");
            weightedDefinition = firstDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "74196");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            weightedDefinition = firstDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "49072");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "49066");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "49069");
            weightedDefinition = firstDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "36983");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            firstDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "57920");
            // Every created object in the three outcomes gets initial state 131794, goes to the
            // inventory with mark_object_as_stolen_from_career set to True, and is timed
            // at_beginning. These settings are repeated identically in each outcome.
            firstCreateObject
                .Get<TunableList>("initial_states")
                    .Add<TunableTuple>()
                        .Set<TunableBasic>("state", "131794");
            firstCreateObject
                .Set<TunableVariant>("location", "inventory")
                .Get<TunableTuple>("inventory")
                    .Set<TunableBasic>("mark_object_as_stolen_from_career", "True");
            firstCreateObject
                .Set<TunableVariant>("timing", "at_beginning");
            // The notification uses the single/literal dialog path. Its icon points at the
            // CreatedObject participant, and its secondary icon is enabled with the participant
            // option and nothing further set. Its text id 0xC5EBAE91 is the same in all three
            // outcomes.
            var firstNotification = firstExtras
                .Add<TunableVariant>("notification")
                .Get<TunableTuple>("notification")
                    .Set<TunableVariant>("dialog", "single")
                        .Set<TunableVariant>("single", "literal")
                .Get<TunableTuple>("literal");
            firstNotification
                .Set<TunableVariant>("icon", "enabled")
                    .Set<TunableVariant>("enabled", "participant")
                .Get<TunableTuple>("participant")
                .Get<TunableList>("participant_type")
                    .Add<TunableEnum>("CreatedObject");
            firstNotification
                .Set<TunableVariant>("secondary_icon", "enabled")
                    .Set<TunableVariant>("enabled", "participant");
            firstNotification
                .Set<TunableVariant>("text", "single")
                    .Set<TunableBasic>("single", "0xC5EBAE91");
            // Same sixteen loot ids, in the same order, as the fallback outcome's list.
            var firstLootListOutcome = firstPotentialOutcome.Get<TunableList>("loot_list");
            firstLootListOutcome.Add<TunableBasic>("23925");
            firstLootListOutcome.Add<TunableBasic>("27270");
            firstLootListOutcome.Add<TunableBasic>("27252");
            firstLootListOutcome.Add<TunableBasic>("28740");
            firstLootListOutcome.Add<TunableBasic>("28742");
            firstLootListOutcome.Add<TunableBasic>("27421");
            firstLootListOutcome.Add<TunableBasic>("28741");
            firstLootListOutcome.Add<TunableBasic>("27439");
            firstLootListOutcome.Add<TunableBasic>("27271");
            firstLootListOutcome.Add<TunableBasic>("27272");
            firstLootListOutcome.Add<TunableBasic>("105742");
            firstLootListOutcome.Add<TunableBasic>("111107");
            firstLootListOutcome.Add<TunableBasic>("126197");
            firstLootListOutcome.Add<TunableBasic>("154979");
            firstLootListOutcome.Add<TunableBasic>("196737");
            firstLootListOutcome.Add<TunableBasic>("170993");
            // One inner test list holds both the trait test and the skill test for this outcome.
            // This differs from the zero-multiplier tests above, which gave each test its own
            // inner list.
            var firstTests = firstTestedOutcome
                .Get<TunableList>("tests")
                    .Add<TunableList>();
            firstTests
                .Add<TunableVariant>("trait")
                .Get<TunableTuple>("trait")
                .Get<TunableList>("whitelist_traits")
                    .Add<TunableBasic>("131783");
            var firstSkillTest = firstTests
                .Add<TunableVariant>("skill_test")
                .Get<TunableTuple>("skill_test");
            firstSkillTest.Set<TunableBasic>("skill", "16707");
            // Only upper_bound is written, so the lower bound stays at the model's default. The
            // next two outcomes start at 5 and at 8, which are also the upper bounds of the
            // outcome before each. A skill level of exactly 5 or 8 lies on the edge of two
            // intervals, and which outcome it matches depends on how the bounds are compared by
            // whatever reads the tuning.
            firstSkillTest
                .Set<TunableVariant>("skill_range", "interval")
                .Get<TunableTuple>("interval")
                .Get<TunableTuple>("skill_interval")
                    .Set<TunableBasic>("upper_bound", "5");

            //== Second tested outcome
            var secondTestedOutcome = testedOutcomeList.Add<TunableTuple>();
            var secondPotentialOutcome = secondTestedOutcome
                .Get<TunableList>("potential_outcomes")
                    .Add<TunableTuple>()
                .Get<TunableTuple>("outcome");
            var secondExtras = secondPotentialOutcome.Get<TunableList>("basic_extras");
            var secondCreateObject = secondExtras
                .Add<TunableVariant>("create_object")
                .Get<TunableTuple>("create_object");
            // The second outcome's list has 34 definitions: 63476 and 18172 at weight 5, 57939 and
            // 37244 at weight 2, and 30 unweighted. Between the weighted entries, a weight-5 entry
            // counts 2.5 times a weight-2 entry, since 5 divided by 2 is 2.5.
            var secondDefinitions = secondCreateObject
                .Set<TunableVariant>("creation_data", "definition_tested")
                .Get<TunableTuple>("definition_tested")
                .Get<TunableList>("definitions");
            // The first twelve entries match the first outcome's list in order. From 22321 onward
            // the list diverges.
            weightedDefinition = secondDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "63476");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            weightedDefinition = secondDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "18172");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "63045");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32544");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32513");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32517");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32567");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "18572");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32569");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32540");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "18620");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32511");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "22321");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "24541");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "12071");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "25043");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "29594");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "23438");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "45299");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "22467");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "37858");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "23440");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "23442");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "22466");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "45311");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "46396");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "23445");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "22468");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "23439");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "45295");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "23437");
            secondDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "46336");
            weightedDefinition = secondDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "57939");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = secondDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "37244");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            // Same initial state, inventory and timing settings as the first outcome's created
            // object.
            secondCreateObject
                .Get<TunableList>("initial_states")
                    .Add<TunableTuple>()
                        .Set<TunableBasic>("state", "131794");
            secondCreateObject
                .Set<TunableVariant>("location", "inventory")
                .Get<TunableTuple>("inventory")
                    .Set<TunableBasic>("mark_object_as_stolen_from_career", "True");
            secondCreateObject
                .Set<TunableVariant>("timing", "at_beginning");
            // Same notification setup and text id as the first outcome.
            var secondNotification = secondExtras
                .Add<TunableVariant>("notification")
                .Get<TunableTuple>("notification")
                    .Set<TunableVariant>("dialog", "single")
                        .Set<TunableVariant>("single", "literal")
                .Get<TunableTuple>("literal");
            secondNotification
                .Set<TunableVariant>("icon", "enabled")
                    .Set<TunableVariant>("enabled", "participant")
                .Get<TunableTuple>("participant")
                .Get<TunableList>("participant_type")
                    .Add<TunableEnum>("CreatedObject");
            secondNotification
                .Set<TunableVariant>("secondary_icon", "enabled")
                    .Set<TunableVariant>("enabled", "participant");
            secondNotification
                .Set<TunableVariant>("text", "single")
                    .Set<TunableBasic>("single", "0xC5EBAE91");
            // Loot list identical to the fallback's and to the first outcome's, in the same order.
            var secondLootListOutcome = secondPotentialOutcome.Get<TunableList>("loot_list");
            secondLootListOutcome.Add<TunableBasic>("23925");
            secondLootListOutcome.Add<TunableBasic>("27270");
            secondLootListOutcome.Add<TunableBasic>("27252");
            secondLootListOutcome.Add<TunableBasic>("28740");
            secondLootListOutcome.Add<TunableBasic>("28742");
            secondLootListOutcome.Add<TunableBasic>("27421");
            secondLootListOutcome.Add<TunableBasic>("28741");
            secondLootListOutcome.Add<TunableBasic>("27439");
            secondLootListOutcome.Add<TunableBasic>("27271");
            secondLootListOutcome.Add<TunableBasic>("27272");
            secondLootListOutcome.Add<TunableBasic>("105742");
            secondLootListOutcome.Add<TunableBasic>("111107");
            secondLootListOutcome.Add<TunableBasic>("126197");
            secondLootListOutcome.Add<TunableBasic>("154979");
            secondLootListOutcome.Add<TunableBasic>("196737");
            secondLootListOutcome.Add<TunableBasic>("170993");
            var secondTests = secondTestedOutcome
                .Get<TunableList>("tests")
                    .Add<TunableList>();
            secondTests
                .Add<TunableVariant>("trait")
                .Get<TunableTuple>("trait")
                .Get<TunableList>("whitelist_traits")
                    .Add<TunableBasic>("131783");
            var secondSkillTest = secondTests
                .Add<TunableVariant>("skill_test")
                .Get<TunableTuple>("skill_test");
            secondSkillTest.Set<TunableBasic>("skill", "16707");
            var secondSkillInterval = secondSkillTest
                .Set<TunableVariant>("skill_range", "interval")
                .Get<TunableTuple>("interval")
                .Get<TunableTuple>("skill_interval");
            // Both bounds are written, 5 to 8, so this interval starts at the value where the
            // first outcome's upper bound ends.
            secondSkillInterval.Set<TunableBasic>("lower_bound", "5");
            secondSkillInterval.Set<TunableBasic>("upper_bound", "8");

            //== Third tested outcome
            var thirdTestedOutcome = testedOutcomeList.Add<TunableTuple>();
            var thirdPotentialOutcome = thirdTestedOutcome
                .Get<TunableList>("potential_outcomes")
                    .Add<TunableTuple>()
                .Get<TunableTuple>("outcome");
            var thirdExtras = thirdPotentialOutcome.Get<TunableList>("basic_extras");
            var thirdCreateObject = thirdExtras
                .Add<TunableVariant>("create_object")
                .Get<TunableTuple>("create_object");
            // The third outcome's list has 75 definitions. Five are at weight 5 (63476, 18172,
            // 36919, 31060, 38293), fifteen at weight 2, twenty at weight 3 and 35 unweighted.
            // Between the weighted entries, a weight-3 entry counts 1.5 times a weight-2 entry and
            // a weight-5 entry 2.5 times.
            var thirdDefinitions = thirdCreateObject
                .Set<TunableVariant>("creation_data", "definition_tested")
                .Get<TunableTuple>("definition_tested")
                .Get<TunableList>("definitions");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "63476");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "18172");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "63045");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32544");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32513");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32517");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32567");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "18572");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32569");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32540");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "18620");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "32511");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "22321");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "24541");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "12071");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "25043");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "29594");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "36919");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "31060");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "38293");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "5");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28738");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28739");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28740");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28741");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28743");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28744");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28747");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28748");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28749");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28750");
            // A block of fifteen definitions at base_value 2 begins here. It is followed by twenty
            // at base_value 3 and then ten unweighted entries.
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28925");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28928");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28927");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28921");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28919");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28390");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28926");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28924");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28920");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28923");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28918");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28916");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28917");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28423");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28922");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");
            // The twenty entries at base_value 3 start here and run through 28776.
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28777");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28778");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28779");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28780");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28781");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28782");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28783");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28784");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28785");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28786");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28759");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28760");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28761");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28764");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28771");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28772");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28773");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28774");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28775");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            weightedDefinition = thirdDefinitions.Add<TunableTuple>();
            weightedDefinition.Set<TunableBasic>("definition", "28776");
            weightedDefinition.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");
            // These final ten definitions set no weight and end the third outcome's list.
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28727");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28728");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28729");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28730");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28731");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28732");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28733");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28734");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28735");
            thirdDefinitions.Add<TunableTuple>().Set<TunableBasic>("definition", "28736");
            // Same initial state, inventory and timing settings as the other two outcomes' created
            // objects.
            thirdCreateObject
                .Get<TunableList>("initial_states")
                    .Add<TunableTuple>()
                        .Set<TunableBasic>("state", "131794");
            thirdCreateObject
                .Set<TunableVariant>("location", "inventory")
                .Get<TunableTuple>("inventory")
                    .Set<TunableBasic>("mark_object_as_stolen_from_career", "True");
            thirdCreateObject
                .Set<TunableVariant>("timing", "at_beginning");
            // Same notification setup and text id as the first two outcomes.
            var thirdNotification = thirdExtras
                .Add<TunableVariant>("notification")
                .Get<TunableTuple>("notification")
                    .Set<TunableVariant>("dialog", "single")
                        .Set<TunableVariant>("single", "literal")
                .Get<TunableTuple>("literal");
            thirdNotification
                .Set<TunableVariant>("icon", "enabled")
                    .Set<TunableVariant>("enabled", "participant")
                .Get<TunableTuple>("participant")
                .Get<TunableList>("participant_type")
                    .Add<TunableEnum>("CreatedObject");
            thirdNotification
                .Set<TunableVariant>("secondary_icon", "enabled")
                    .Set<TunableVariant>("enabled", "participant");
            thirdNotification
                .Set<TunableVariant>("text", "single")
                    .Set<TunableBasic>("single", "0xC5EBAE91");
            // Loot list identical to the fallback's and to the other two outcomes', in the same
            // order.
            var thirdLootListOutcome = thirdPotentialOutcome.Get<TunableList>("loot_list");
            thirdLootListOutcome.Add<TunableBasic>("23925");
            thirdLootListOutcome.Add<TunableBasic>("27270");
            thirdLootListOutcome.Add<TunableBasic>("27252");
            thirdLootListOutcome.Add<TunableBasic>("28740");
            thirdLootListOutcome.Add<TunableBasic>("28742");
            thirdLootListOutcome.Add<TunableBasic>("27421");
            thirdLootListOutcome.Add<TunableBasic>("28741");
            thirdLootListOutcome.Add<TunableBasic>("27439");
            thirdLootListOutcome.Add<TunableBasic>("27271");
            thirdLootListOutcome.Add<TunableBasic>("27272");
            thirdLootListOutcome.Add<TunableBasic>("105742");
            thirdLootListOutcome.Add<TunableBasic>("111107");
            thirdLootListOutcome.Add<TunableBasic>("126197");
            thirdLootListOutcome.Add<TunableBasic>("154979");
            thirdLootListOutcome.Add<TunableBasic>("196737");
            thirdLootListOutcome.Add<TunableBasic>("170993");
            var thirdTests = thirdTestedOutcome
                .Get<TunableList>("tests")
                    .Add<TunableList>();
            thirdTests
                .Add<TunableVariant>("trait")
                .Get<TunableTuple>("trait")
                .Get<TunableList>("whitelist_traits")
                    .Add<TunableBasic>("131783");
            var thirdSkillTest = thirdTests
                .Add<TunableVariant>("skill_test")
                .Get<TunableTuple>("skill_test");
            thirdSkillTest.Set<TunableBasic>("skill", "16707");
            var thirdSkillInterval = thirdSkillTest
                .Set<TunableVariant>("skill_range", "interval")
                .Get<TunableTuple>("interval")
                .Get<TunableTuple>("skill_interval");
            // Interval 8 to 10, starting at the second outcome's upper bound.
            thirdSkillInterval.Set<TunableBasic>("lower_bound", "8");
            thirdSkillInterval.Set<TunableBasic>("upper_bound", "10");

            // outfit_change uses the for_reason option on route change, with GoToWork on entry; no
            // exit reason is written.
            var outfitChange = tuning.Get<TunableTuple>("outfit_change");
            outfitChange
                .Set<TunableVariant>("on_route_change", "for_reason")
                    .Get<TunableTuple>("for_reason")
                        .Set<TunableEnum>("on_entry", "GoToWork");

            // Only remember_progress is set under progress_bar_enabled.
            var progress = tuning.Get<TunableTuple>("progress_bar_enabled");
            progress.Set<TunableBasic>("remember_progress", "True");

            // Scoring priority and subaction weight are plain top-level values, the weight written
            // as the string 1.
            tuning.Set<TunableEnum>("scoring_priority", "NORMAL");
            tuning.Set<TunableBasic>("subaction_selection_weight", "1");

            // super_affordance_compatibility uses a literal with exclude_all as the default
            // inclusion. No explicit inclusions or exclusions are added after it.
            var superAffordanceCompatibility = tuning
                .Set<TunableVariant>("super_affordance_compatibility", "literal")
                .Get<TunableTuple>("literal");
            superAffordanceCompatibility
                .Set<TunableVariant>("default_inclusion", "exclude_all");

            // The target type is the actor; the identity test in test_globals below sets
            // subjects_match to True.
            tuning.Set<TunableEnum>("target_type", "ACTOR");

            // test_disallow_while_running is enabled with test_self set to True.
            tuning.Set<TunableVariant>("test_disallow_while_running", "enabled")
                .Get<TunableTuple>("enabled")
                    .Set<TunableBasic>("test_self", "True");
            // test_globals receives, in order, a sim_info test on the Actor, an identity test, and
            // two buff blacklists. The first blacklist holds 98878 alone; the second holds 75271
            // and a tooltip. 75271 is also one of the buffs paired with EXIT_NATURALLY in the
            // conditional actions above, so it appears in both places.
            var testGlobals = tuning.Get<TunableList>("test_globals");
            var simInfo1 = testGlobals.Add<TunableVariant>("sim_info").Get<TunableTuple>("sim_info");
            simInfo1.Set<TunableVariant>("species", "specified")
                .Get<TunableTuple>("specified")
                .Get<TunableList>("species")
                    .Add<TunableEnum>(string.Empty);
            // The sim_info test applies to the Actor participant, the same participant used for
            // the interaction icon.
            simInfo1.Set<TunableEnum>("who", "Actor");

            var identity = testGlobals.Add<TunableVariant>("identity").Get<TunableTuple>("identity");
            identity.Set<TunableBasic>("subjects_match", "True");

            var buff1 = testGlobals.Add<TunableVariant>("buff").Get<TunableTuple>("buff");
            buff1.Get<TunableList>("blacklist")
                .Add<TunableBasic>("98878");

            var buff2 = testGlobals.Add<TunableVariant>("buff").Get<TunableTuple>("buff");
            buff2.Get<TunableList>("blacklist")
                .Add<TunableBasic>("75271");
            // Only this second blacklist carries a tooltip string id; the first has none.
            buff2.Set<TunableVariant>("tooltip", "enabled")
                .Set<TunableBasic>("enabled", "0x894E151E");

            // tests gets one inner list holding a during_work_hours test. It requires
            // is_during_work to be True and sets fail_if_taking_day_off_during_work to False.
            var workHoursTest = tuning
                .Get<TunableList>("tests")
                .Add<TunableList>()
                .Add<TunableVariant>("during_work_hours")
                .Get<TunableTuple>("during_work_hours");
            workHoursTest
                .Set<TunableBasic>("fail_if_taking_day_off_during_work", "False");
            workHoursTest.Set<TunableBasic>("is_during_work", "True");

            // time_overhead is written as the string 30, like every other numeric value here.
            tuning.Set<TunableBasic>("time_overhead", "30");

            // visual_type_override_data sets only its tooltip text id, the last field this method
            // writes.
            var visualTypeOverride = tuning.Get<TunableTuple>("visual_type_override_data");
            visualTypeOverride
                .Set<TunableBasic>("tooltip_text", "0xCA90B728");
        }
        #endregion Methods
    }
}
