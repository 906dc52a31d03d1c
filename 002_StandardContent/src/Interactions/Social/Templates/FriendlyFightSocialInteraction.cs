/*
 * Builds the game tuning for a friendly practice-fight social interaction. The outer class
 * declares three editable animation references and, through LootValue, four loot toggles. Its
 * nested export script writes the interaction's tuning tree when Run is called: base.Run first,
 * then static commodities, basic content and extras, content score, outcomes, sub-action weight,
 * autonomy and global tests, and finally a snippet entry. The outcome is test-based, with two
 * fallback outcomes (won, then lost) and two tested groups, each choosing among weighted potential
 * outcomes. Animation props are read back by name through Compo, and every loot list is tagged
 * with a key string matching a toggle that LootValue registers, so names must stay in step across
 * all three places.
 */
using System;
using System.Collections.Generic;
using Constructor;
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

namespace StandardContent.Interactions.Social.Templates
{
    /// <summary>
    /// Limits this outcome template to SocialInteraction elements. Everything it exports comes from
    /// the BaseExportScript returned by GetExportScript and from the props declared in OnSetup.
    /// </summary>
    [AcceptedByElement(typeof(SocialInteraction))]
    public class FriendlyFightSocialInteraction : SocialOutcome
    {
        /// <summary>
        /// Fixed display text for the template. No other member in this class reads it.
        /// </summary>
        public override string Label { get; } = "Practice Fighting Interaction";
        /// <summary>
        /// Points the base at the nested LootValue type. Its four boolean plugs are named
        /// "WonFight", "LostFight1", "LostFight2" and "SocialFailure", the same strings passed as
        /// the last argument of every InteractionTuningUtil.TuneLootList call in the export script.
        /// </summary>
        public override Type LootType { get; } = typeof(LootValue);

        /// <summary>
        /// Returns a new BaseExportScript on every call and ignores both component and parameter.
        /// Any per-component data the script needs therefore comes from its inherited Compo and
        /// Tuning members, not from these arguments.
        /// </summary>
        public override ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        #region Plugs

        /// <summary>
        /// Names exactly the three props that OnSetup adds below. Renaming one means changing this
        /// list, the schema key in OnSetup, and the Compo.GetObject or Compo.GetRefInt lookups in
        /// BaseExportScript, or those lookups will no longer find the prop.
        /// </summary>
        protected override IEnumerable<string> ExtraPropsToBuildDeprecated { get; } = new[]
        {
            "LoopingAnimation",
            "SuccessAnimation",
            "FailureAnimation"
        };

        /// <summary>
        /// Calls base.OnSetup before appending anything, so the three animation references come
        /// after whatever the base registers. The order of the three schema.Add calls decides the
        /// order in which they are added to the schema.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            base.OnSetup(schema);

            // Read back only by TuneBasicExtras through Compo.GetObject("LoopingAnimation"). The
            // first argument here must match that lookup string character for character. Each
            // reference defaults to Input mode, with the given input text, and uses the Animation
            // preset directory.
            schema.Add(new RefSchemaItemCreator("LoopingAnimation", typeof(Animation))
            {
                Label = "Looping Animation",
                DefaultType = RefTypes.Input,
                DefaultInput = "11971 <<< Fisticuffs",
                PresetDir = "Animation"
            });

            // Read through Compo.GetRefInt("SuccessAnimation") in two places: the won fallback
            // outcome in TuneOutcome and the won potential outcome in TuneOutcome1LostFight.
            schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation))
            {
                Label = "Success Animation",
                DefaultType = RefTypes.Input,
                DefaultInput = "11972 <<< Fisticuffs Success",
                PresetDir = "Animation"
            });

            // Read through Compo.GetRefInt("FailureAnimation") in three places: the lost fallback
            // outcome, the lost potential outcome of the first tested group, and the single
            // outcome of the social-failure group.
            schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation))
            {
                Label = "Failure Animation",
                DefaultType = RefTypes.Input,
                DefaultInput = "11970 <<< Fisticuffs Failure",
                PresetDir = "Animation"
            });
        }

        #endregion Plugs

        #region Export Script
        /// <summary>
        /// Holds no fields of its own. The constant overrides are handed to SocialExportScript, and
        /// Run writes the remaining tuning through the inherited Tuning tree, reading prop values
        /// through Compo.
        /// </summary>
        protected class BaseExportScript : SocialExportScript
        {
            #region Constants
            /// <summary>
            /// Kept as a string, while PieMenuCategory and Skill are ulong values. Each type
            /// follows the declaration of the overridden base property, so the id's form cannot be
            /// swapped between them.
            /// </summary>
            public override string AvailabilityScoreResource { get; } = "24557";

            /// <summary>
            /// Supplies ten tags to the base class. Nothing else in this script reads the list, so
            /// adding or removing a tag only changes what the base receives.
            /// </summary>
            public override IEnumerable<string> CategoryTags { get; } = new[]
            {
                "Interaction_Friendly",
                "Interaction_Chat",
                "Interaction_Mixer",
                "Interaction_All",
                "Interaction_SocialAll",
                "Interaction_SocialMixer",
                "Interaction_Social_Contagious",
                "Interaction_Skill_Child_Social",
                "Interaction_TransferFireleafRash",
                "Interaction_Social_Touching",
            };

            /// <summary>
            /// The numeric id is passed to the base exactly as written. No method in this script
            /// refers to it again.
            /// </summary>
            public override ulong PieMenuCategory { get; } = 15507;

            /// <summary>
            /// The whole resource key is a single string in the form the base property expects. It
            /// is not split or checked here.
            /// </summary>
            public override string QueueIcon { get; } = "2f7d0004:00000000:8baf7893abd95bda";

            /// <summary>
            /// Uses the same id that the three relative_statistic tests in TuneOutcome1LostFight
            /// compare. Changing one without the others would make outcomes compare a different
            /// statistic from the one this interaction names as its skill.
            /// </summary>
            public override ulong Skill { get; } = 16659; // Fitness

            /// <summary>
            /// Stored as free text, so a misspelt value passes the compiler and is only handed on
            /// to the base as is.
            /// </summary>
            public override string SkillEffectiveness { get; } = "STANDARD";
            #endregion Constants


            #region Run
            /// <summary>
            /// Calls base.Run before any section method, so whatever the base writes already exists
            /// when the methods below extend lists such as basic_extras and test_globals. Every Add
            /// call creates a new entry, so calling Run twice on one Tuning tree would duplicate
            /// list entries instead of replacing them.
            /// </summary>
            protected override void Run()
            {
                base.Run();

                // Writes only the _static_commodities list, so moving this call earlier or later
                // changes no other section.
                TuneStaticCommodities();
                // Appends one appropriateness tag. The autonomy test sets built later each include
                // an appropriateness test variant of their own.
                Tuning.Get<TunableList>("appropriateness_tags").Add<TunableEnum>("Appropriateness_Touching");
                // Sets basic_content to its looping-animation variant and appends four entries to
                // basic_extras.
                TuneBasicExtras();
                // Turns on content scoring and fills its preference lists. See TuneContentScore
                // for the per-list rules.
                TuneContentScore();
                // Builds the whole test_based outcome. It must run after base.Run but does not
                // depend on the content score or extras sections.
                TuneOutcome();

                // A single inline value: the sub_action tuple's base_weight becomes 10.
                Tuning.Get<TunableTuple>("sub_action").Set<TunableBasic>("base_weight", "10");
                // Autonomy tests go into test_autonomous, while TuneTestConditions writes
                // test_globals. The two calls touch separate keys, so their order does not matter.
                TuneAutonomyTestConditions();
                TuneTestConditions();

                // Runs last, once all tuning is written, and passes the two ids straight to the
                // inherited AddToSnippet.
                AddToSnippet(24503, 163717);
            }

            #region Static Commodities
            /// <summary>
            /// Adds two static commodity entries in order. The first sets only static_commodity
            /// 136762; the second also sets desire to 2 for commodity 123949, which is the only
            /// weighting visible in this method.
            /// </summary>
            protected void TuneStaticCommodities()
            {
                var staticCommodities = Tuning.Get<TunableList>("_static_commodities");
                // Only the commodity id is set on this tuple, so its desire is whatever the tuple
                // holds when nothing is written.
                staticCommodities.Add<TunableTuple>().Set<TunableBasic>("static_commodity", "136762");
                // Kept in a local because two fields must be written on the same new tuple; a
                // second Add would start a separate entry.
                var weightedCommodity = staticCommodities.Add<TunableTuple>();
                weightedCommodity.Set<TunableBasic>("desire", "2");
                weightedCommodity.Set<TunableBasic>("static_commodity", "123949");
            }
            #endregion Static Commodities

            #region Extras
            /// <summary>
            /// Switches basic_content to looping_animation and points its animation_ref factory at
            /// the LoopingAnimation prop. It then adds one conditional action and four basic
            /// extras, in a fixed order.
            /// </summary>
            protected void TuneBasicExtras()
            {
                // Set selects the looping_animation variant, and Get then opens that variant's
                // tuple. Both calls use the same name, because the chosen branch is stored under
                // the variant's own key.
                var loopingAnimation = Tuning.Set<TunableVariant>("basic_content", "looping_animation").Get<TunableTuple>("looping_animation");
                loopingAnimation
                    .Get<TunableTuple>("animation_ref")
                    .Set<TunableBasic>("factory", Compo.GetObject("LoopingAnimation"));

                // Adds one literal conditional action. The conditions and interaction_action below
                // are written into that single literal tuple.
                var conditionalActions = loopingAnimation
                    .Get<TunableList>("conditional_actions")
                    .Add<TunableVariant>("literal")
                    .Get<TunableTuple>("literal");

                // The time_based condition is the only condition on the action, so it alone
                // decides when the action fires.
                var timeBased = conditionalActions
                    .Get<TunableList>("conditions")
                    .Add<TunableVariant>("time_based")
                    .Get<TunableTuple>("time_based");
                // max_time and min_time are both 4, so the window collapses to a fixed time of 4
                // instead of a range. For example, raising only max_time to 6 would turn it into a
                // 4–6 window.
                timeBased.Set<TunableBasic>("max_time", "4");
                timeBased.Set<TunableBasic>("min_time", "4");

                // Once the time condition is met, the interaction ends with EXIT_NATURALLY instead
                // of running on.
                conditionalActions
                    .Set<TunableEnum>("interaction_action", "EXIT_NATURALLY");

                // Four extras are appended in this order: loot 162659 with no timing set, loot
                // 165621 timed at_beginning, a broadcaster 125441 with no participant set, and a
                // second broadcaster 125441 for TargetSim.
                var basicExtras = Tuning.Get<TunableList>("basic_extras");

                // This loot extra never sets timing, unlike the next one, which is explicitly
                // at_beginning.
                basicExtras
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list")
                    .Add<TunableBasic>("162659");

                // Kept in a local so that both its loot_list and its timing variant can be written
                // on the same extra.
                var loot = basicExtras.Add<TunableVariant>("loot").Get<TunableTuple>("loot");
                loot.Get<TunableList>("loot_list")
                    .Add<TunableBasic>("165621");
                loot.Set<TunableVariant>("timing", "at_beginning");

                // First broadcaster: it sets only the broadcaster type, so its participant field
                // is left unwritten.
                basicExtras
                    .Add<TunableVariant>("broadcaster")
                    .Get<TunableTuple>("broadcaster")
                    .Get<TunableList>("broadcaster_types")
                    .Add<TunableTuple>()
                    .Set<TunableBasic>("item", "125441");

                // Second broadcaster, with the same type id as the first. It is kept in a local so
                // that its participant can be set to TargetSim after its type is added.
                var targetBroadcaster = basicExtras
                    .Add<TunableVariant>("broadcaster")
                    .Get<TunableTuple>("broadcaster");
                targetBroadcaster
                    .Get<TunableList>("broadcaster_types")
                    .Add<TunableTuple>()
                    .Set<TunableBasic>("item", "125441");
                targetBroadcaster
                    .Set<TunableEnum>("participant", "TargetSim");
            }
            #endregion Extras

            #region Content Score
            /// <summary>
            /// Enables content_score with base_score 5, a front-page cooldown, and four preference
            /// lists: mood, relationship bit, social context and trait. Entries that set only a key
            /// leave their value unwritten, while keyed-and-valued entries carry the weights shown.
            /// </summary>
            protected void TuneContentScore()
            {
                // Selecting the "enabled" variant is what makes the rest of the content-score
                // tuple exist. Every later write in this method hangs off contentScoreEnabled.
                var contentScoreEnabled = Tuning.Set<TunableVariant>("content_score", "enabled").Get<TunableTuple>("enabled");
                contentScoreEnabled.Set<TunableBasic>("base_score", "5");

                // The cooldown is itself a variant inside the enabled tuple, so it has to be
                // switched to "enabled" before its interval and penalty can be written.
                var cooldownEnabled = contentScoreEnabled
                    .Set<TunableVariant>("front_page_cooldown", "enabled")
                    .Get<TunableTuple>("enabled");

                var cooldownInterval = cooldownEnabled.Get<TunableTuple>("interval");
                // lower_bound and upper_bound are both 60, so the cooldown length is fixed at 60
                // rather than drawn from a range. The penalty of -4 applies within that fixed
                // window.
                cooldownInterval.Set<TunableBasic>("lower_bound", "60");
                cooldownInterval.Set<TunableBasic>("upper_bound", "60");
                cooldownEnabled.Set<TunableBasic>("penalty", "-4");

                // Fifteen consecutive keys, 14632 through 14646, each given an explicit value from
                // 0 to 3. For example, 14637, 14640, 14645 and 14646 get 3, and four keys get 0.
                var moodPreferenceList = contentScoreEnabled.Get<TunableList>("mood_preference");

                // The same local is reassigned after each Add. Dropping a reassignment would write
                // the next key and value into the previous tuple, overwriting it instead of adding
                // an entry.
                var moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14632");
                moodPreference.Set<TunableBasic>("value", "0");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14633");
                moodPreference.Set<TunableBasic>("value", "0");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14634");
                moodPreference.Set<TunableBasic>("value", "2");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14635");
                moodPreference.Set<TunableBasic>("value", "0");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14636");
                moodPreference.Set<TunableBasic>("value", "2");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14637");
                moodPreference.Set<TunableBasic>("value", "3");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14638");
                moodPreference.Set<TunableBasic>("value", "1");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14639");
                moodPreference.Set<TunableBasic>("value", "2");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14640");
                moodPreference.Set<TunableBasic>("value", "3");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14641");
                moodPreference.Set<TunableBasic>("value", "2");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14642");
                moodPreference.Set<TunableBasic>("value", "2");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14643");
                moodPreference.Set<TunableBasic>("value", "0");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14644");
                moodPreference.Set<TunableBasic>("value", "1");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14645");
                moodPreference.Set<TunableBasic>("value", "3");
                moodPreference = moodPreferenceList.Add<TunableTuple>();
                moodPreference.Set<TunableBasic>("key", "14646");
                moodPreference.Set<TunableBasic>("value", "3");

                // Each relationship-bit entry sets only a key. The keys are in string order rather
                // than numeric order (for example "162482" comes before "26560", and "99429"
                // before "9989"), and the code does not enforce that ordering.
                var relationshipBitPreferenceList = contentScoreEnabled.Get<TunableList>("relationship_bit_preference");

                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "10150");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15792");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15794");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15795");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15796");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15797");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15798");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15799");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15800");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15802");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15811");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15812");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15814");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15815");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15816");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15817");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15822");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15825");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15828");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15829");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15830");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15831");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15832");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15833");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15834");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15835");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15836");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15837");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15838");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15839");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15840");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15841");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15842");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "15843");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161909");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161910");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161911");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161922");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161923");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161924");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161930");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161931");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161932");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161933");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161934");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161935");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161968");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161969");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161970");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161971");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161972");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161973");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161974");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161975");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161976");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161977");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161978");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161979");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161980");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161981");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161982");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "161983");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "162482");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "26560");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "34619");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "75294");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "77585");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "77633");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "77634");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "77647");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "77648");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "8802");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "8805");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "8807");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "8808");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "8809");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "8812");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "8824");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "8826");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "8829");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "99429");
                relationshipBitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "9989");

                // Mixes key-only entries with weighted ones. For example, 24032 gets 10, 24080
                // gets -15, 24085 gets 15, and 24078, 24082, 24083, 24086 and 24087 set only a
                // key.
                var socialContextPreferenceList = contentScoreEnabled.Get<TunableList>("social_context_preference");

                socialContextPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "111600");
                socialContextPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "111601");
                socialContextPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "111602");
                // A weighted entry needs its tuple kept in a local so that both key and value land
                // on the same element. Key-only entries are chained straight off Add.
                var socialContextPreference = socialContextPreferenceList.Add<TunableTuple>();
                socialContextPreference.Set<TunableBasic>("key", "24032");
                socialContextPreference.Set<TunableBasic>("value", "10");
                socialContextPreference = socialContextPreferenceList.Add<TunableTuple>();
                socialContextPreference.Set<TunableBasic>("key", "24076");
                socialContextPreference.Set<TunableBasic>("value", "-10");
                socialContextPreference = socialContextPreferenceList.Add<TunableTuple>();
                socialContextPreference.Set<TunableBasic>("key", "24077");
                socialContextPreference.Set<TunableBasic>("value", "3");
                // Key-only entry placed between two weighted ones. List order follows the order of
                // the calls.
                socialContextPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "24078");
                socialContextPreference = socialContextPreferenceList.Add<TunableTuple>();
                socialContextPreference.Set<TunableBasic>("key", "24079");
                socialContextPreference.Set<TunableBasic>("value", "3");
                socialContextPreference = socialContextPreferenceList.Add<TunableTuple>();
                socialContextPreference.Set<TunableBasic>("key", "24080");
                socialContextPreference.Set<TunableBasic>("value", "-15");
                socialContextPreference = socialContextPreferenceList.Add<TunableTuple>();
                socialContextPreference.Set<TunableBasic>("key", "24081");
                socialContextPreference.Set<TunableBasic>("value", "3");
                socialContextPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "24082");
                socialContextPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "24083");
                socialContextPreference = socialContextPreferenceList.Add<TunableTuple>();
                socialContextPreference.Set<TunableBasic>("key", "24085");
                socialContextPreference.Set<TunableBasic>("value", "15");
                socialContextPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "24086");
                socialContextPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "24087");
                socialContextPreference = socialContextPreferenceList.Add<TunableTuple>();
                socialContextPreference.Set<TunableBasic>("key", "24088");
                socialContextPreference.Set<TunableBasic>("value", "-10");
                socialContextPreference = socialContextPreferenceList.Add<TunableTuple>();
                socialContextPreference.Set<TunableBasic>("key", "24089");
                socialContextPreference.Set<TunableBasic>("value", "5");
                socialContextPreference = socialContextPreferenceList.Add<TunableTuple>();
                socialContextPreference.Set<TunableBasic>("key", "24090");
                socialContextPreference.Set<TunableBasic>("value", "5");

                #region Trait Array
                // Trait keys also follow string order (for example "16823" after "157979", and
                // "9322" at the end). Every entry is key-only except 27915.
                var traitPreferenceList = contentScoreEnabled.Get<TunableList>("trait_preference");

                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "102336");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "124879");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "125437");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "126088");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "131783");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "132589");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "132627");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "157978");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "157979");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16823");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16824");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16826");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16830");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16832");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16833");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16836");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16838");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16841");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16843");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16844");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16845");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16848");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16850");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16857");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16858");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "16860");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "27176");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "27419");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "27454");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "27913");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "27914");
                // The only trait with a written value, 5. Reusing a chained Add here would have
                // lost the value, because the key and value must go on one tuple.
                var weightedTrait = traitPreferenceList.Add<TunableTuple>();
                weightedTrait.Set<TunableBasic>("key", "27915");
                weightedTrait.Set<TunableBasic>("value", "5");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "27916");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "27917");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "27918");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "29571");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "34316");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "34317");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "34318");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "34319");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "34320");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "9322");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "9332");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "9337");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "9599");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "9602");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "9604");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "9617");
                traitPreferenceList.Add<TunableTuple>().Set<TunableBasic>("key", "9620");
                #endregion Trait Array
            }
            #endregion Content Score

            #region Tests
            /// <summary>
            /// Appends two inner test lists to test_autonomous. Both contain reference 34737 and an
            /// appropriateness test, and they differ only in their first reference: 31094 in one,
            /// 126907 in the other.
            /// </summary>
            protected void TuneAutonomyTestConditions()
            {
                var autonomousTests = Tuning.Get<TunableList>("test_autonomous");

                // Each Add on the outer list creates a separate inner list. The three tests below
                // are grouped together inside this first set.
                var firstTestSet = autonomousTests.Add<TunableList>();
                firstTestSet.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "31094");
                firstTestSet.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "34737");
                // Adds an appropriateness variant with no fields written. Its contents are
                // whatever the variant holds by default.
                firstTestSet.Add<TunableVariant>("appropriateness");

                // Second set, built the same way as the first. Keeping the shared 34737 and
                // appropriateness entries here means changing both sets when either one changes.
                var secondTestSet = autonomousTests.Add<TunableList>();
                secondTestSet.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "126907");
                secondTestSet.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "34737");
                secondTestSet.Add<TunableVariant>("appropriateness");
            }

            /// <summary>
            /// Appends global tests in a fixed order: a TargetSim buff blacklist, a TargetSim trait
            /// blacklist, test set 98923, a check on a running affordance, age checks on actor and
            /// target, two relationship checks, test set 36170, and a wider buff blacklist.
            /// </summary>
            protected void TuneTestConditions()
            {
                var globalTests = Tuning.Get<TunableList>("test_globals");

                // The first buff test sets its subject to TargetSim and blacklists a single buff,
                // 99711.
                var buffTest = globalTests.Add<TunableVariant>("buff").Get<TunableTuple>("buff");
                buffTest.Get<TunableList>("blacklist").Add<TunableBasic>("99711");
                buffTest.Set<TunableEnum>("subject", "TargetSim");

                // The trait test also targets TargetSim. Its only blacklisted trait is 133798.
                var traitTest = globalTests.Add<TunableVariant>("trait").Get<TunableTuple>("trait");
                traitTest.Get<TunableList>("blacklist_traits").Add<TunableBasic>("133798");
                traitTest.Set<TunableEnum>("subject", "TargetSim");

                globalTests.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "98923");

                // Checks affordance 106223 for the Actor. test_for_not_running is True, so the
                // check concerns that affordance not running.
                var runningInteractionTest = globalTests.Add<TunableVariant>("user_running_interaction").Get<TunableTuple>("user_running_interaction");
                runningInteractionTest.Get<TunableList>("affordances").Add<TunableBasic>("106223");
                runningInteractionTest.Set<TunableEnum>("participant", "Actor");
                runningInteractionTest.Set<TunableBasic>("test_for_not_running", "True");

                // This sim_info test never writes "who", whereas the next one sets it to
                // TargetSim. The ages list names five age values, from CHILD to ELDER.
                var actorInfoTest = globalTests.Add<TunableVariant>("sim_info").Get<TunableTuple>("sim_info");
                var actorAges = actorInfoTest.Set<TunableVariant>("ages", "specified").Get<TunableList>("specified");
                actorAges.Add<TunableEnum>("CHILD");
                actorAges.Add<TunableEnum>("TEEN");
                actorAges.Add<TunableEnum>("YOUNGADULT");
                actorAges.Add<TunableEnum>("ADULT");
                actorAges.Add<TunableEnum>("ELDER");
                actorInfoTest.Set<TunableVariant>("species", "specified").Get<TunableTuple>("specified").Get<TunableList>("species").Add<TunableEnum>("");

                // Same five ages as the actor check, built by a separate Add, so the two tests do
                // not share a list.
                var targetInfoTest = globalTests.Add<TunableVariant>("sim_info").Get<TunableTuple>("sim_info");
                var targetAges = targetInfoTest.Set<TunableVariant>("ages", "specified").Get<TunableList>("specified");
                targetAges.Add<TunableEnum>("CHILD");
                targetAges.Add<TunableEnum>("TEEN");
                targetAges.Add<TunableEnum>("YOUNGADULT");
                targetAges.Add<TunableEnum>("ADULT");
                targetAges.Add<TunableEnum>("ELDER");
                targetInfoTest.Set<TunableVariant>("species", "specified").Get<TunableTuple>("specified").Get<TunableList>("species").Add<TunableEnum>("");
                // Points this second sim_info test at TargetSim. This is the only difference from
                // the first one apart from being a separate entry.
                targetInfoTest.Set<TunableEnum>("who", "TargetSim");

                // Requires relationship bit 15803 for subject Actor, with num_relations 0.
                var actorRelationshipTest = globalTests.Add<TunableVariant>("relationship").Get<TunableTuple>("relationship");
                actorRelationshipTest.Set<TunableBasic>("num_relations", "0");
                actorRelationshipTest.Get<TunableTuple>("required_relationship_bits").Get<TunableList>("match_all").Add<TunableBasic>("15803");
                actorRelationshipTest.Get<TunableList>("subject").Add<TunableEnum>("Actor");

                // Same required bit, 15803, but checked against Listeners through target_sim, with
                // num_relations 1. Both relationship tests use match_all, so every listed bit must
                // be present.
                var listenerRelationshipTest = globalTests.Add<TunableVariant>("relationship").Get<TunableTuple>("relationship");
                listenerRelationshipTest.Set<TunableBasic>("num_relations", "1");
                listenerRelationshipTest.Get<TunableTuple>("required_relationship_bits").Get<TunableList>("match_all").Add<TunableBasic>("15803");
                listenerRelationshipTest.Get<TunableList>("target_sim").Add<TunableEnum>("Listeners");

                // A second test set reference, placed after the relationship checks. The list
                // keeps the order of the calls.
                globalTests.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "36170");

                // A separate buff test that writes only its blacklist, eight buff ids, and sets no
                // subject, unlike the TargetSim buff test at the start.
                var buffBlacklist = globalTests.Add<TunableVariant>("buff").Get<TunableTuple>("buff").Get<TunableList>("blacklist");
                buffBlacklist.Add<TunableBasic>("75271");
                buffBlacklist.Add<TunableBasic>("12560");
                buffBlacklist.Add<TunableBasic>("12561");
                buffBlacklist.Add<TunableBasic>("97309");
                buffBlacklist.Add<TunableBasic>("12562");
                buffBlacklist.Add<TunableBasic>("97310");
                buffBlacklist.Add<TunableBasic>("12563");
                buffBlacklist.Add<TunableBasic>("97311");
            }
            #endregion Tests

            #region Content Script
            protected void TuneDiscipline()
            {
                var templateAffordances = Tuning
                    .Set<TunableVariant>("provided_template_affordances", "enabled")
                    .Get<TunableTuple>("enabled")
                    .Get<TunableList>("template_affordances");

                var openedI = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                openedI.Set<TunableBasic>("display_name_override", "0x7E02D3A5");
                var openedILoot = openedI
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                openedILoot.Add<TunableBasic>("167130");
                openedILoot.Add<TunableBasic>("130279");

                openedI.Set<TunableBasic>("template_affordance", "163246");

                var openedIU = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                openedIU.Set<TunableBasic>("display_name_override", "0x7E02D3A5");
                var openedIULoot = openedIU
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                openedIULoot.Add<TunableBasic>("167130");
                openedIULoot.Add<TunableBasic>("130277");
                openedIU.Set<TunableBasic>("template_affordance", "163247");

                var openedU = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                openedU.Set<TunableBasic>("display_name_override", "0x7E02D3A5");
                openedU
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list")
                    .Add<TunableBasic>("130277");

                openedU.Set<TunableBasic>("template_affordance", "162517");

                var accepted = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                accepted.Set<TunableBasic>("display_name_override", "0xFB7A4F17");
                var acceptedLoot = accepted
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                acceptedLoot.Add<TunableBasic>("167130");
                acceptedLoot.Add<TunableBasic>("130279");

                accepted.Set<TunableBasic>("template_affordance", "163258");

                var acceptedU = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                acceptedU.Set<TunableBasic>("display_name_override", "0xFB7A4F17");
                var acceptedULoot = acceptedU
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                acceptedULoot.Add<TunableBasic>("167130");
                acceptedULoot.Add<TunableBasic>("130277");

                acceptedU.Set<TunableBasic>("template_affordance", "163259");

                var acceptedCU = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                acceptedCU.Set<TunableBasic>("display_name_override", "0xFB7A4F17");
                acceptedCU
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list")
                    .Add<TunableBasic>("130277");

                acceptedCU.Set<TunableBasic>("template_affordance", "162822");

                var togetherI = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                togetherI.Set<TunableBasic>("display_name_override", "0xB48B3639");
                var togetherILoot = togetherI
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                togetherILoot.Add<TunableBasic>("167130");
                togetherILoot.Add<TunableBasic>("130279");

                togetherI.Set<TunableBasic>("template_affordance", "163261");

                var togetherIU = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                togetherIU.Set<TunableBasic>("display_name_override", "0xB48B3639");
                var togetherIULoot = togetherIU
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                togetherIULoot.Add<TunableBasic>("167130");
                togetherIULoot.Add<TunableBasic>("130277");

                togetherIU.Set<TunableBasic>("template_affordance", "163262");

                var togetherU = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                togetherU.Set<TunableBasic>("display_name_override", "0xB48B3639");
                togetherU
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list")
                    .Add<TunableBasic>("130277");

                togetherU.Set<TunableBasic>("template_affordance", "162832");

                var thanks = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                thanks.Set<TunableBasic>("display_name_override", "0x88B3C7C");
                var thanksLoot = thanks
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                thanksLoot.Add<TunableBasic>("167132");
                thanksLoot.Add<TunableBasic>("11032");

                thanks.Set<TunableBasic>("template_affordance", "163264");

                var thanksU = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                thanksU.Set<TunableBasic>("display_name_override", "0x88B3C7C");
                var thanksULoot = thanksU
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                thanksULoot.Add<TunableBasic>("167132");
                thanksULoot.Add<TunableBasic>("130277");
                thanksU.Set<TunableBasic>("template_affordance", "163265");

                var thanksCU = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                thanksCU.Set<TunableBasic>("display_name_override", "0x88B3C7C");
                thanksCU
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list")
                    .Add<TunableBasic>("130277");

                thanksCU.Set<TunableBasic>("template_affordance", "163073");

                var itWasMyPleasure = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                itWasMyPleasure.Set<TunableBasic>("display_name_override", "0xFC9A4680");
                itWasMyPleasure
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list")
                    .Add<TunableBasic>("167128");

                itWasMyPleasure.Set<TunableBasic>("template_affordance", "163280");

                var itWasMyPleasureU = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                itWasMyPleasureU.Set<TunableBasic>("display_name_override", "0xFC9A4680");
                var itWasMyPleasureULoot = itWasMyPleasureU
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                itWasMyPleasureULoot.Add<TunableBasic>("167128");
                itWasMyPleasureULoot.Add<TunableBasic>("130277");

                itWasMyPleasureU.Set<TunableBasic>("template_affordance", "163281");

                var heldBack = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                heldBack.Set<TunableBasic>("display_name_override", "0x40B74C8F");
                var heldBackLoot = heldBack
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                heldBackLoot.Add<TunableBasic>("167127");
                heldBackLoot.Add<TunableBasic>("130279");
                heldBackLoot.Add<TunableBasic>("163075");

                heldBack.Set<TunableBasic>("template_affordance", "166306");

                var indifferent = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                indifferent.Set<TunableBasic>("display_name_override", "0x79E086CA");
                var indifferentLoot = indifferent
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                indifferentLoot.Add<TunableBasic>("167130");
                indifferentLoot.Add<TunableBasic>("130277");

                indifferent.Set<TunableBasic>("template_affordance", "163266");

                var punchYes = templateAffordances
                    .Add<TunableVariant>("discipline")
                    .Get<TunableTuple>("discipline");

                punchYes.Set<TunableBasic>("display_name_override", "0xA600867F");
                var punchYesLoot = punchYes
                    .Get<TunableList>("outcome_basic_extras")
                    .Add<TunableVariant>("loot")
                    .Get<TunableTuple>("loot")
                    .Get<TunableList>("loot_list");
                punchYesLoot.Add<TunableBasic>("167130");
                punchYesLoot.Add<TunableBasic>("130277");

                punchYes.Set<TunableBasic>("template_affordance", "163267");
            }
            /// <summary>
            /// Selects the test_based outcome, adds two fallback outcomes (won, then lost), and
            /// then delegates two tested-outcome groups to helper methods. Each outcome pairs a
            /// balloon/animation from props, a loot list tagged with a LootValue key, and
            /// per-participant response animations.
            /// </summary>
            protected void TuneOutcome()
            {
                // SetVariant returns the test_based tuple directly, so fallback_outcomes and
                // tested_outcomes are both children of this one node.
                var testedOutcome = Tuning.SetVariant<TunableTuple>("outcome", "test_based");

                var fallbackOutcomes = testedOutcome.Get<TunableList>("fallback_outcomes");

                // Fight won
                var fallbackOutcome = fallbackOutcomes.Add<TunableTuple>().Get<TunableTuple>("outcome");
                // Uses the BalloonCategory and SuccessAnimation refs as ints. The won outcome is
                // the only fallback that takes SuccessAnimation.
                InteractionTuningUtil.TuneSimpleAnimation(fallbackOutcome, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"));
                // Six loot ids tagged "WonFight", which matches the LootValue plug that defaults
                // to true.
                InteractionTuningUtil.TuneLootList(fallbackOutcome, Compo, new[] { "11036", "36121", "10954", "11081", "109228", "104567" }, "WonFight");

                // Switches response to enabled and then to individual, so each participant can be
                // given its own animation in the list below.
                var wonAnimations = fallbackOutcome
                    .Set<TunableVariant>("response", "enabled")
                    .Set<TunableVariant>("enabled", "individual")
                    .Get<TunableTuple>("individual")
                    .Get<TunableList>("animations");

                // In the won case the actor gets 28375 and the target gets 28376. The lost cases
                // below swap these two ids.
                var wonActorAnimation = wonAnimations.Add<TunableTuple>();
                wonActorAnimation.Set<TunableEnum>("target", "Actor");
                wonActorAnimation.Get<TunableTuple>("animation").Set<TunableBasic>("factory", "28375");

                var wonTargetAnimation = wonAnimations.Add<TunableTuple>();
                wonTargetAnimation.Set<TunableEnum>("target", "TargetSim");
                wonTargetAnimation.Get<TunableTuple>("animation").Set<TunableBasic>("factory", "28376");

                // Fight lost, low relationship gain
                var lostFallbackOutcome = fallbackOutcomes.Add<TunableTuple>().Get<TunableTuple>("outcome");
                // The lost fallback uses FailureAnimation and the "LostFight1" loot key, a
                // LootValue plug that defaults to true.
                InteractionTuningUtil.TuneSimpleAnimation(lostFallbackOutcome, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));
                InteractionTuningUtil.TuneLootList(lostFallbackOutcome, Compo, new[] { "11036", "10954", "11079" }, "LostFight1");
                // Marks only this fallback as FAILURE; the won fallback leaves outcome_result
                // unwritten.
                lostFallbackOutcome.Set<TunableEnum>("outcome_result", "FAILURE");

                var lostAnimations = lostFallbackOutcome
                    .Set<TunableVariant>("response", "enabled")
                    .Set<TunableVariant>("enabled", "individual")
                    .Get<TunableTuple>("individual")
                    .Get<TunableList>("animations");

                // The reverse of the won pairing: the actor gets 28376 and the target gets 28375.
                var lostActorAnimation = lostAnimations.Add<TunableTuple>();
                lostActorAnimation.Set<TunableEnum>("target", "Actor");
                lostActorAnimation.Get<TunableTuple>("animation").Set<TunableBasic>("factory", "28376");

                var lostTargetAnimation = lostAnimations.Add<TunableTuple>();
                lostTargetAnimation.Set<TunableEnum>("target", "TargetSim");
                lostTargetAnimation.Get<TunableTuple>("animation").Set<TunableBasic>("factory", "28375");

                // Tested outcomes
                var testedOutcomeList = testedOutcome.Get<TunableList>("tested_outcomes");

                #region Lost Fight
                // The first tested group: a lost outcome and a won outcome, weighted by comparing
                // the Fitness statistic.
                TuneOutcome1LostFight(testedOutcomeList); // Medium relationship increment
                #endregion Lost Fight

                #region Lost Fight Failure
                // The second tested group: a single social-failure outcome gated by test set
                // 31850.
                TuneOutcome2Failure(testedOutcomeList);
                #endregion Lost Fight Failure
            }
            #region Outcomes
            #region 1 Lost Fight
            /// <summary>
            /// Adds one tested group whose tests list holds two inner lists: a relative Fitness
            /// check, and a club gathering check together with a club check. It offers two
            /// potential outcomes: lost, with base weight 1, and won, weighted by multipliers 8 and
            /// 0 attached to GREATER and LESS Fitness comparisons.
            /// </summary>
            private void TuneOutcome1LostFight(TunableList outcomesList)
            {
                // tunableTuple is the group itself. Its potential_outcomes and tests are filled
                // separately below, and both belong to this one group.
                var tunableTuple = outcomesList.Add<TunableTuple>();
                var potentialOutcomes = tunableTuple.Get<TunableList>("potential_outcomes");
                var potentialOutcome = potentialOutcomes.Add<TunableTuple>(); // Lost fight

                var outcome = potentialOutcome.Get<TunableTuple>("outcome");
                // Same FailureAnimation pairing as the lost fallback, but tagged "LostFight2",
                // whose LootValue plug defaults to false.
                InteractionTuningUtil.TuneSimpleAnimation(outcome, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));
                InteractionTuningUtil.TuneLootList(outcome, Compo, new[] { "10954", "11032", "24123", "36121", "11081", "109228", "104567" }, "LostFight2");

                // Same swapped animation ids as the lost fallback: the actor gets 28376 and the
                // target gets 28375.
                var animations = outcome
                    .Set<TunableVariant>("response", "enabled")
                    .Set<TunableVariant>("enabled", "individual")
                    .Get<TunableTuple>("individual")
                    .Get<TunableList>("animations");

                var actorAnimation = animations.Add<TunableTuple>();
                actorAnimation.Set<TunableEnum>("target", "Actor");
                actorAnimation.Get<TunableTuple>("animation").Set<TunableBasic>("factory", "28376");

                var targetAnimation = animations.Add<TunableTuple>();
                targetAnimation.Set<TunableEnum>("target", "TargetSim");
                targetAnimation.Get<TunableTuple>("animation").Set<TunableBasic>("factory", "28375");

                // Base weight 1 for the lost outcome. No multipliers are added to it, so its
                // weight stays 1 whatever the stat tests return.
                potentialOutcome
                    .Get<TunableTuple>("weight")
                    .Set<TunableBasic>("base_value", "1");

                // The group's first test list holds one relative_statistic test. It compares
                // TargetSim as source against Actor as target, with GREATER_OR_EQUAL.
                var relativeStat = tunableTuple.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relative_statistic").Get<TunableTuple>("relative_statistic");
                relativeStat.Set<TunableEnum>("comparison", "GREATER_OR_EQUAL");
                relativeStat.Set<TunableEnum>("source", "TargetSim");
                relativeStat.Set<TunableBasic>("stat", "16659"); // Fitness
                relativeStat.Set<TunableEnum>("target", "Actor");

                var wonPotentialOutcome = potentialOutcomes.Add<TunableTuple>(); // Fight won
                var fightWon = wonPotentialOutcome
                    .Get<TunableTuple>("outcome");
                // The won potential outcome in this group uses SuccessAnimation, the same as the
                // won fallback.
                InteractionTuningUtil.TuneSimpleAnimation(fightWon, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"));
                // force_outcome_on_exit is True only on this won outcome in the whole file.
                fightWon.Set<TunableBasic>("force_outcome_on_exit", "True");
                InteractionTuningUtil.TuneLootList(fightWon, Compo, new[] { "27896", "36121", "10894", "11022", "76173", "76190", "33957", "33531", "99553", "99714", "104567", "112684", "103012", "102716" }, "LostFight2");

                // The won outcome writes no base_value and relies on multipliers. For example, if
                // the LESS test passes, its weight is multiplied by 0, leaving only the lost
                // outcome's weight of 1 in play.
                var winWeightMultipliers = wonPotentialOutcome.Get<TunableTuple>("weight").Get<TunableList>("multipliers");
                var winWeightMultiplierK1 = winWeightMultipliers.Add<TunableTuple>();
                // A multiplier of 8 is tied to a GREATER comparison, which scales the won
                // outcome's weight up when that test passes.
                winWeightMultiplierK1.Set<TunableBasic>("multiplier", "8");

                // This test sets only comparison and stat; source and target are left unwritten,
                // unlike the group-level test above.
                var greaterStat = winWeightMultiplierK1.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relative_statistic").Get<TunableTuple>("relative_statistic");
                greaterStat.Set<TunableEnum>("comparison", "GREATER");
                greaterStat.Set<TunableBasic>("stat", "16659"); // Fitness

                // Weight multiplier 0, tied to a LESS comparison. The local name is used as it
                // stands.
                var withBelowWeightMultiplier = winWeightMultipliers.Add<TunableTuple>();
                withBelowWeightMultiplier.Set<TunableBasic>("multiplier", "0");

                // Mirrors greaterStat with LESS. A tie fails both GREATER and LESS, so neither
                // multiplier's test passes.
                var lessStat = withBelowWeightMultiplier.Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("relative_statistic").Get<TunableTuple>("relative_statistic");
                lessStat.Set<TunableEnum>("comparison", "LESS");
                lessStat.Set<TunableBasic>("stat", "16659"); // Fitness

                // Adds a second inner list to the same tests key. The club gathering test and the
                // club test share this list.
                var groupTests = tunableTuple // Group fight
                    .Get<TunableList>("tests").Add<TunableList>();

                // use_any_club means no specific club is named. The gathering must exist, and both
                // subject and target must be in it.
                var clubGatheringTest = groupTests
                    .Add<TunableVariant>("club_gathering_test").Get<TunableTuple>("club_gathering_test");

                clubGatheringTest.Set<TunableVariant>("club", "use_any_club");
                clubGatheringTest.Set<TunableVariant>("club_gathering_status", "enabled").Set<TunableVariant>("enabled", "Gathering Exists");
                clubGatheringTest.Set<TunableVariant>("subject_club_gathering_status", "enabled").Set<TunableVariant>("enabled", "In Gathering");
                clubGatheringTest.Set<TunableVariant>("target_club_gathering_status", "enabled").Set<TunableVariant>("enabled", "In Gathering");

                // Uses any club and enables affordance_rule set to is_encouraged.
                var clubTest = groupTests
                    .Add<TunableVariant>("club_test").Get<TunableTuple>("club_test");
                clubTest.Set<TunableVariant>("affordance_rule", "enabled").Set<TunableVariant>("enabled", "is_encouraged");
                clubTest.Set<TunableVariant>("club", "use_any_club");
            }
            #endregion 1 Lost Fight
            #region 2 Lost fight Failure
            /// <summary>
            /// Adds the second tested group: one potential outcome with weight 999, FAILURE result,
            /// FailureAnimation, and "SocialFailure" loot, gated by test set 31850.
            /// </summary>
            private void TuneOutcome2Failure(TunableList outcomesList)
            {
                var tunableTuple = outcomesList.Add<TunableTuple>();
                // The only potential outcome in this group, so its weight never competes with
                // another entry inside the group.
                var potentialOutcome = tunableTuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>();

                var outcome = potentialOutcome.Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(outcome, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));
                // Six loot ids tagged "SocialFailure", whose LootValue plug defaults to false.
                InteractionTuningUtil.TuneLootList(outcome, Compo, new[] { "36121", "11042", "10954", "31828", "109228", "104567" }, "SocialFailure");
                // FAILURE is written here and on the lost fallback. The lost potential outcome in
                // the first group leaves it unwritten.
                outcome.Set<TunableEnum>("outcome_result", "FAILURE");

                var animations = outcome
                    .Set<TunableVariant>("response", "enabled")
                    .Set<TunableVariant>("enabled", "individual")
                    .Get<TunableTuple>("individual")
                    .Get<TunableList>("animations");

                // Unlike the other outcomes, this one animates the actor (28356) and the Listeners
                // (28354) instead of TargetSim.
                var actorAnimation = animations.Add<TunableTuple>();
                actorAnimation.Set<TunableEnum>("target", "Actor");
                actorAnimation.Get<TunableTuple>("animation").Set<TunableBasic>("factory", "28356");

                var listenersAnimation = animations.Add<TunableTuple>();
                listenersAnimation.Set<TunableEnum>("target", "Listeners");
                listenersAnimation.Get<TunableTuple>("animation").Set<TunableBasic>("factory", "28354");

                var testfailWeight = potentialOutcome
                    .Get<TunableTuple>("weight");

                // 999 is written as a string like every other tuning value in this file, and the
                // writer does no numeric check.
                testfailWeight
                    .Set<TunableBasic>("base_value", "999");

                // The group's single test list contains one entry, a reference to test set 31850.
                tunableTuple
                    .Get<TunableList>("tests").Add<TunableList>()
                    .Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "31850");
            }
            #endregion 2 Lost Fight Failure
            #endregion Outcomes
            #endregion Content Script
            #endregion Run
        }
        #endregion Export Script
        #region Data Classes

        /// <summary>
        /// Supplies the four boolean toggles whose names are the keys passed to TuneLootList. The
        /// defaults are true for WonFight and LostFight1, and false for LostFight2 and
        /// SocialFailure.
        /// </summary>
        public class LootValue : SocialLootValue
        {
            /// <summary>
            /// Calls base.OnSetup first, so the base's own loot settings are registered before
            /// these four toggles.
            /// </summary>
            protected override void OnSetup(PropSchema schema)
            {
                base.OnSetup(schema);

                // Key "WonFight" is used by the won fallback outcome only.
                schema.Add("WonFight", new BooleanPlug("Run if fight is won", true));
                // Key "LostFight1" is used by the lost fallback outcome only, which is also the
                // outcome set to FAILURE.
                schema.Add("LostFight1", new BooleanPlug("Run if fight is lost (low relationship gain, tagged as failure by the game)", true));
                // Key "LostFight2" is passed in TuneOutcome1LostFight for both of that group's
                // potential outcomes.
                schema.Add("LostFight2", new BooleanPlug("Run if fight is lost (medium relationship gain)", false));
                // Key "SocialFailure" is used only by the group that TuneOutcome2Failure builds.
                schema.Add("SocialFailure", new BooleanPlug("Run on failure due to social context", false));
            }
        }
        #endregion Data Classes
    }
}
