/*
 * Defines a template for mean social interactions: its component properties, the per-level loot
 * switches and the tuning written when the interaction is exported. `GetExportScript` returns a
 * `BaseExportScript`, whose `Run` first lets the base script run and then fills the shared
 * `Tuning` tree step by step. The steps cover static commodities, basic extras, content score,
 * outcomes, sub-action weight, discipline affordances, autonomy and global tests, and a
 * display-name wrapper. Outcome and animation data come from the component through `Compo`, read
 * by the reference names declared in `SetupSchema` and listed in `ExtraPropsToBuild`. The
 * `LootValue` flag keys match the level names passed to `TuneLootList`, which ties each loot entry
 * to the outcome levels it runs on.
 */
using Constructor.Attributes;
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

namespace StandardContent.SocialInteractions.Templates
{
	/// <summary>
	/// The attribute marks this template as one that `SocialInteraction` elements accept. The class
	/// adds no state of its own; everything it adds is declared through the schema and the export
	/// script.
	/// </summary>
	[AcceptedByElement(typeof(SocialInteraction))]
	public class MeanSocialInteraction : SocialTemplate
	{
		/// <summary>
		/// Loot entry type for this template, made available through `LootType`. On top of the base
		/// social loot schema it adds three boolean switches, one per outcome level, so each loot
		/// item can be limited to the levels it should run on.
		/// </summary>
		public class LootValue : SocialLootValue
		{
			/// <summary>
			/// The base schema is set up first so these switches are added after the inherited
			/// items. Each switch is created by `BooleanPlug.CreateSimple` with a label and a
			/// default of true, so new loot runs on every level until a switch is turned off.
			/// </summary>
			protected override void SetupSchema(PropSchema schema)
			{
				base.SetupSchema(schema);
				// The "SuccessLevel1" key must match the string passed with the fallback outcome
				// in `TuneOutcome`; renaming one side alone breaks the link between the switch and
				// that loot list.
				schema.Add("SuccessLevel1", BooleanPlug.CreateSimple("Run on level 1 success", true));
				// The "SuccessLevel2" key is the one passed to `TuneLootList` in
				// `TuneOutcomeLevel2Success`.
				schema.Add("SuccessLevel2", BooleanPlug.CreateSimple("Run on level 2 success", true));
				// The "SuccessLevel3" key is the one passed to `TuneLootList` in
				// `TuneOutcomeLevel3Success`.
				schema.Add("SuccessLevel3", BooleanPlug.CreateSimple("Run on level 3 success", true));
			}
		}

		/// <summary>
		/// Export script that writes this interaction's tuning. It relies on the `Tuning` root and
		/// the `Compo` component supplied by the base `SocialExportScript`, and on the helpers in
		/// `InteractionTuningUtil` and `TestConTuningUtil`.
		/// </summary>
		public class BaseExportScript : SocialExportScript
		{
			/// <summary>
			/// Tag strings handed to the base script as this interaction's category tags. The array
			/// is built once per script instance.
			/// </summary>
			public override IEnumerable<string> CategoryTags { get; } = new string[]
			{
				"Interaction_Chat",
				"Interaction_Mean",
				"Interaction_Mixer",
				"Interaction_All",
				"Interaction_SocialAll",
				"Interaction_SocialMixer",
				"Interaction_Social_Contagious",
				"Interaction_Skill_Child_Social"
			};
			/// <summary>
			/// Pie menu category id, kept as the literal number the base script reads.
			/// </summary>
			public override ulong PieMenuCategory { get; } = 15509ul;
			/// <summary>
			/// Queue icon key, kept as a literal string and given to the base script unchanged.
			/// </summary>
			public override string QueueIcon { get; } = "2f7d0004:00000000:3d35761f11f0418c";

			/// <summary>
			/// `base.Run()` goes first so the shared tuning exists before the steps below add to
			/// it. Each later step reads or creates its own named node under `Tuning`, so
			/// reordering the steps mostly changes the order of entries rather than the result.
			/// Steps that call `Add` append entries, so running this method twice on one tuning
			/// tree would duplicate those entries.
			/// </summary>
			protected override void Run()
			{
				base.Run();
				TuneStaticCommodities();
				TuneBasicExtras();
				TuneContentScore();
				TuneOutcome();
				// Tunable values are written as strings; here `sub_action.base_weight` becomes
				// "15".
				Tuning.Get<TunableTuple>("sub_action").Set<TunableBasic>("base_weight", "15", null);
				TuneDiscipline();
				TuneAutonomyTestConditions();
				TuneTestConditions();
				// Registers this interaction with a snippet through the base helper, passing two
				// fixed ids.
				AddToSnippet(24511, 163706);
				// Switches `display_name_wrappers` to its "enabled" variant and appends one
				// wrapper tuple. That tuple's test list and wrapper key are filled in below.
				TunableTuple wrapper = Tuning.Set<TunableVariant>("display_name_wrappers", "enabled", null).Get<TunableTuple>("enabled").Get<TunableList>("wrappers").Add<TunableTuple>(null);
				// Two inner lists are appended to this `test` list, so the wrapper carries two
				// separate groups of tests.
				TunableList test = wrapper.Get<TunableList>("test");
				// First group: a gameplay-options variant, a relationship test and a trait test.
				// Despite the variable's name, it holds no buff test.
				TunableList hasABuffList = test.Add<TunableList>(null);
				hasABuffList.Add<TunableVariant>("sim_info_gameplay_options");
				// The relationship test needs any one of the listed relationship bits (only one is
				// added) between `Actor` and `TargetSim`.
				TunableTuple hasRomanceRelationship = hasABuffList.Add<TunableVariant>("relationship").Get<TunableTuple>("relationship");
				hasRomanceRelationship.Get<TunableTuple>("required_relationship_bits").Get<TunableList>("match_any").Add<TunableBasic>("193944");
				hasRomanceRelationship.Get<TunableList>("subject").Add<TunableEnum>("Actor");
				hasRomanceRelationship.Get<TunableList>("target_sim").Add<TunableEnum>("TargetSim");
				// The trait test in the first group blacklists a single trait.
				hasABuffList.Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("blacklist_traits").Add<TunableBasic>("200510");
				// Second group: a gameplay-options variant, a bucks perk test with one perk id,
				// and the same trait blacklist as the first group.
				TunableList hasARequisiteCheck = test.Add<TunableList>(null);
				hasARequisiteCheck.Add<TunableVariant>("sim_info_gameplay_options");
				hasARequisiteCheck.Add<TunableVariant>("bucks_perks_test").Get<TunableTuple>("bucks_perks_test").Set<TunableBasic>("bucks_perk", "193738", null);
				hasARequisiteCheck.Add<TunableVariant>("trait").Get<TunableTuple>("trait").Get<TunableList>("blacklist_traits").Add<TunableBasic>("200510");
				// The wrapper key is set last, as a hex string. The tuple is already in the list,
				// so the order of these setters does not matter.
				wrapper.Set<TunableBasic>("wrapper", "0xD20B3C9B", null);
			}

			/// <summary>
			/// Fills `test_autonomous` with four appended groups of tests, one `Add` per group,
			/// with each helper call adding its test to the group it receives. Group one has two
			/// mood tests and two test-set references. Group two has two test-set references. Group
			/// three has a buff whitelist and a test-set reference. Group four has only a buff
			/// whitelist. The same test-set id 34737 is referenced by the first three groups, so it
			/// must be added to each group separately.
			/// </summary>
			protected void TuneAutonomyTestConditions()
			{
				TunableList test = Tuning.Get<TunableList>("test_autonomous");
				TunableList sim1Moods = test.Add<TunableList>(null);
				TestConTuningUtil.TuneMoodTest(sim1Moods, 14640ul, true);
				TestConTuningUtil.TuneMoodTest(sim1Moods, 14638ul, true);
				TestConTuningUtil.TuneTestSetRef(sim1Moods, 27928ul);
				TestConTuningUtil.TuneTestSetRef(sim1Moods, 34737ul);
				TunableList sim2Moods = test.Add<TunableList>(null);
				TestConTuningUtil.TuneTestSetRef(sim2Moods, 126907ul);
				TestConTuningUtil.TuneTestSetRef(sim2Moods, 34737ul);
				TunableList sim1Buffs = test.Add<TunableList>(null);
				TestConTuningUtil.TuneBuffWhitelistTest(sim1Buffs, new string[]
					{
						"134573"
					});
				TestConTuningUtil.TuneTestSetRef(sim1Buffs, 34737ul);
				TunableList sim2Buffs = test.Add<TunableList>(null);
				TestConTuningUtil.TuneBuffWhitelistTest(sim2Buffs, new string[]
					{
						"164898"
					});
			}

			/// <summary>
			/// Appends entries to `basic_extras`, one per `TuneBasicExtrasLoot` call, with loot
			/// given as ids. Calls without the extra flag use the helper's default for it.
			/// </summary>
			protected void TuneBasicExtras()
			{
				TunableList basicExtras = Tuning.Get<TunableList>("basic_extras");
				InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 162659ul);
				// This entry passes `true` as the third argument to the helper, unlike the other
				// entries.
				InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 165621ul, true);
				// This overload takes several loot ids as strings in one call, here five.
				InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, new string[]
					{
						"162037",
						"161598",
						"165686",
						"163441",
						"168412"
					});
				InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 199496ul);
				InteractionTuningUtil.TuneBasicExtrasLoot(basicExtras, 163443ul);
			}

			/// <summary>
			/// Switches `content_score` to its "enabled" variant and writes the base score of 8. It
			/// then adds a front-page cooldown and one preference list per source (buffs, mood,
			/// relationship bits, social context, topic, traits). The private helpers below each
			/// receive this same tuple and fill only their own list.
			/// </summary>
			protected void TuneContentScore()
			{
				TunableTuple contentScore = Tuning.SetVariant<TunableTuple>("content_score", "enabled", null);
				contentScore.Set<TunableBasic>("base_score", "8", null);
				// Passes the cooldown numbers 60, 60 and -4 to the helper unchanged.
				InteractionTuningUtil.TuneFrontPageCooldown(contentScore, 60, 60, -4);
				TuneContentScoreForBuffs(contentScore);
				TuneContentScoreForMood(contentScore);
				TuneContentScoreForRelationships(contentScore);
				TuneContentScoreForSocialContext(contentScore);
				// Adds the single topic preference inline, as a string id.
				contentScore.Get<TunableList>("topic_preferences").Add<TunableBasic>("29383");
				TuneContentScoreForTraits(contentScore);
			}

			/// <summary>
			/// Enables `provided_template_affordances` and appends one template affordance per
			/// call. Each call passes a hex key string, an array of ids and one numeric id to
			/// `InteractionTuningUtil.TuneDiscipline`. Calls that share a hex key differ only in
			/// their id arrays and final id.
			/// </summary>
			protected void TuneDiscipline()
			{
				TunableList templateAffordances = Tuning.SetVariant<TunableTuple>("provided_template_affordances", "enabled", null).Get<TunableList>("template_affordances");
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0x2C16E327", new string[] { "167148", "130279", "165688" }, 163246ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0x2C16E327", new string[] { "167148", "130277", "165688" }, 163247ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0x2C16E327", new string[] { "130277", "165688" }, 162517ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xDBA9BFBB", new string[] { "167148", "130279", "165688" }, 163258ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xDBA9BFBB", new string[] { "167148", "130277", "165688" }, 163259ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xDBA9BFBB", new string[] { "130277", "165688" }, 162822ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xDDB6B0F9", new string[] { "167148", "130279", "165688" }, 163261ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xDDB6B0F9", new string[] { "167148", "130277", "165688" }, 163262ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xDDB6B0F9", new string[] { "130277", "165688" }, 162832ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xF9395984", new string[] { "167146", "11032", "165688" }, 163264ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xF9395984", new string[] { "167146", "130277", "165688" }, 163265ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xF9395984", new string[] { "130277", "165688" }, 163073ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xF9395984", new string[] { "167146", "11032", "165688" }, 163264ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xF9395984", new string[] { "167146", "130277", "165688" }, 163265ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xF9395984", new string[] { "130277", "165688" }, 163073ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0x97F8CAF0", new string[] { "167150", "165688" }, 163280ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0x97F8CAF0", new string[] { "167150", "130277", "165688" }, 163281ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0x6A65241A", new string[] { "167145", "130279", "163075", "165688" }, 166304ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xC8F57F3", new string[] { "167148", "130277", "165688" }, 163266ul);
				InteractionTuningUtil.TuneDiscipline(templateAffordances, "0xE0565613", new string[] { "167148", "130277", "165688" }, 163267ul);
			}

			/// <summary>
			/// Switches the outcome to "test_based". It writes one fallback outcome (level 1) and
			/// then appends two tested outcomes, level 2 before level 3, so tested outcome entries
			/// come out in that order.
			/// </summary>
			protected void TuneOutcome()
			{
				TunableTuple outcome = Tuning.SetVariant<TunableTuple>("outcome", "test_based", null);
				// Appends exactly one fallback entry and works on its inner `outcome` tuple.
				TunableTuple fallbackOutcome = outcome.Get<TunableList>("fallback_outcomes").Add<TunableTuple>(null).Get<TunableTuple>("outcome");
				// The balloon category and the animation both come from the component's reference
				// properties. Level 1 uses the property named "FailureAnimation", whose schema
				// label is "Level 1 Success Animation".
				InteractionTuningUtil.TuneSimpleAnimation(fallbackOutcome, Compo.GetReferenceUInt64Value("BalloonCategory"), Compo.GetReferenceUInt64Value("FailureAnimation"));
				// Loot for level 1 is passed as an id list together with `Compo` and the key
				// "SuccessLevel1", which names the `LootValue` switch for this level.
				InteractionTuningUtil.TuneLootList(fallbackOutcome, Compo, new string[]
					{
						"10954",
						"27896",
						"36121",
						"26086",
						"29384",
						"77582",
						"11040",
						"23791",
						"99498",
						"76173",
						"76190",
						"33957",
						"33531",
						"99553",
						"99714",
						"104567",
						"112684",
						"155203"
					}, "SuccessLevel1");
				TunableList testedOutcomesList = outcome.Get<TunableList>("tested_outcomes");
				TuneOutcomeLevel2Success(testedOutcomesList);
				TuneOutcomeLevel3Success(testedOutcomesList);
			}

			/// <summary>
			/// Appends three static commodity entries. The third call gives no second number and so
			/// uses the helper's default.
			/// </summary>
			protected void TuneStaticCommodities()
			{
				TunableList staticCommodities = Tuning.Get<TunableList>("_static_commodities");
				InteractionTuningUtil.TuneStaticCommodity(staticCommodities, 153045ul, 4);
				InteractionTuningUtil.TuneStaticCommodity(staticCommodities, 120613ul, 2);
				InteractionTuningUtil.TuneStaticCommodity(staticCommodities, 137514ul);
			}

			/// <summary>
			/// Fills `test_globals`. It adds a buff blacklist and a trait blacklist, both checked
			/// on `TargetSim`, then a test-set reference, and an interaction test on `Actor` with
			/// its flag set to true. It then adds an age test for the default subject and the same
			/// five ages for `TargetSim`, and finishes with the base class's met-status test.
			/// </summary>
			protected void TuneTestConditions()
			{
				TunableList testGlobals = Tuning.Get<TunableList>("test_globals");
				TestConTuningUtil.TuneBuffBlacklistTest(testGlobals, new string[]
					{
						"99711"
					}, "TargetSim");
				TestConTuningUtil.TuneTraitBlacklistTest(testGlobals, new string[]
					{
						"133798"
					}, "TargetSim");
				TestConTuningUtil.TuneTestSetRef(testGlobals, 98923ul);
				TestConTuningUtil.TuneInteractionTest(testGlobals, new string[]
					{
						"106223"
					}, true, "Actor");
				// No subject is passed here, so this age test uses the helper's default subject,
				// while the next call names `TargetSim` explicitly.
				TestConTuningUtil.TuneSimInfoTest(testGlobals, new string[]
					{
						"CHILD",
						"TEEN",
						"YOUNGADULT",
						"ADULT",
						"ELDER"
					});
				TestConTuningUtil.TuneSimInfoTest(testGlobals, new string[]
					{
						"CHILD",
						"TEEN",
						"YOUNGADULT",
						"ADULT",
						"ELDER"
					}, "TargetSim");
				TuneMetStatus(testGlobals);
			}

			/// <summary>
			/// Appends buff preferences as id and score pairs; for example, id 196436 adds 20 to
			/// the content score.
			/// </summary>
			private void TuneContentScoreForBuffs(TunableTuple tuple)
			{
				TunableList buffPreference = tuple.Get<TunableList>("buff_preference");
				InteractionTuningUtil.TuneContentScoreValue(buffPreference, 163778, 10);
				InteractionTuningUtil.TuneContentScoreValue(buffPreference, 164898, 15);
				InteractionTuningUtil.TuneContentScoreValue(buffPreference, 168265, 15);
				InteractionTuningUtil.TuneContentScoreValue(buffPreference, 196436, 20);
			}

			/// <summary>
			/// Appends one mood preference per call. Calls without a score, such as id 14635, use
			/// the helper's default value; negative scores lower the content score.
			/// </summary>
			private void TuneContentScoreForMood(TunableTuple tuple)
			{
				TunableList moodPreference = tuple.Get<TunableList>("mood_preference");
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14632ul, 5);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14633ul, -2);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14634ul, 2);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14635ul);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14636ul, -3);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14637ul);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14638ul, -5);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14639ul, -5);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14640ul, -5);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14641ul, -5);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14642ul, -3);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14643ul, 3);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14644ul, 2);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14645ul, 3);
				InteractionTuningUtil.TuneContentScoreValue(moodPreference, 14646ul, 2);
			}

			/// <summary>
			/// Appends one relationship-bit preference per call with its score. Most ids score 1,
			/// and a few carry larger positive or negative weights, such as 9 for 15796 and -8 for
			/// 15839.
			/// </summary>
			private void TuneContentScoreForRelationships(TunableTuple tuple)
			{
				TunableList relationshipBitPreference = tuple.Get<TunableList>("relationship_bit_preference");
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 10150, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15792, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15794, -3);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15795, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15796, 9);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15797, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15798, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15799, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15800, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15802, 6);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15811, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15812, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15814, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15815, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15816, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15817, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15822, -5);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15825, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15828, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15829, -5);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15830, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15831, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15832, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15833, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15834, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15835, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15836, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15837, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15838, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15839, -8);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15840, -5);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15841, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15842, 3);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 15843, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161909, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161910, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161911, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161922, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161923, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161924, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161930, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161931, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161932, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161933, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161934, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161935, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161968, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161969, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161970, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161971, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161972, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161973, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161974, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161975, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161976, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161977, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161978, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161979, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161980, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161981, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161982, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 161983, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 162482, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 26560, 5);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 34619, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 75294, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 77585, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 77633, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 77634, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 77647, 3);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 77648, 3);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 8802, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 8805, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 8807, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 8808, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 8809, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 8812, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 8824, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 8826, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 8829, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 99429, 1);
				InteractionTuningUtil.TuneContentScoreValue(relationshipBitPreference, 9989, 1);
			}

			/// <summary>
			/// Appends social-context preferences; calls without a score use the helper's default.
			/// Scores here range from -4 to 10.
			/// </summary>
			private void TuneContentScoreForSocialContext(TunableTuple tuple)
			{
				TunableList socialContextPreference = tuple.Get<TunableList>("social_context_preference");
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 111600ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 111601ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 111602ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24032ul, -4);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24076ul, -4);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24077ul, -4);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24078ul, -4);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24079ul, -4);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24080ul, -4);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24081ul);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24082ul, 5);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24083ul, 5);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24085ul, -4);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24086ul, 5);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24087ul, 10);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24088ul, 10);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24089ul);
				InteractionTuningUtil.TuneContentScoreValue(socialContextPreference, 24090ul);
			}

			/// <summary>
			/// Appends trait preferences. Most score 1, a few score 3 or 5, and id 27915 scores -3.
			/// </summary>
			private void TuneContentScoreForTraits(TunableTuple tuple)
			{
				TunableList traitPreference = tuple.Get<TunableList>("trait_preference");
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 102336ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 124879ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 125437ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 126088ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 131783ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 132589ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 132627ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 157978ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 157979ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 160954ul, 5);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16823ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16824ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16826ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16830ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16832ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16833ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16836ul, 5);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16838ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16841ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16843ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16844ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16845ul, 3);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16848ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16850ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16857ul, 5);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16858ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 16860ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 27176ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 27419ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 27454ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 27913ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 27914ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 27915ul, -3);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 27916ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 27917ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 27918ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 29571ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 34316ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 34317ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 34318ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 34319ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 34320ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 9322ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 9332ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 9337ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 9599ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 9602ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 9604ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 9617ul, 1);
				InteractionTuningUtil.TuneContentScoreValue(traitPreference, 9620ul, 1);
			}

			/// <summary>
			/// Appends one tested outcome for level 2, containing a single potential outcome with
			/// the "SuccessAnimation" reference and this level's loot list.
			/// </summary>
			private void TuneOutcomeLevel2Success(TunableList outcomesList)
			{
				TunableTuple outcome = outcomesList.Add<TunableTuple>(null);
				TunableTuple potentialOutcome = outcome.Get<TunableList>("potential_outcomes").Add<TunableTuple>(null);
				TunableTuple outcome2 = potentialOutcome.Get<TunableTuple>("outcome");
				// Levels 2 and 3 share the same animation property, so changing "SuccessAnimation"
				// on the component changes both levels.
				InteractionTuningUtil.TuneSimpleAnimation(outcome2, Compo.GetReferenceUInt64Value("BalloonCategory"), Compo.GetReferenceUInt64Value("SuccessAnimation"));
				// The loot is switched per item through "SuccessLevel2". This list differs from
				// the level 1 list in a few ids.
				InteractionTuningUtil.TuneLootList(outcome2, Compo, new string[]
					{
						"27896",
						"36121",
						"33457",
						"26086",
						"29384",
						"77582",
						"11038",
						"23791",
						"10954",
						"99498",
						"76173",
						"76190",
						"33957",
						"33531",
						"99553",
						"99714",
						"104567",
						"112684",
						"201718",
						"155203"
					}, "SuccessLevel2");
				// Gives this potential outcome a base weight of "2". Level 3 sets no weight and so
				// keeps whatever the tuning defaults to.
				TunableTuple weight = potentialOutcome.Get<TunableTuple>("weight");
				weight.Set<TunableBasic>("base_value", "2", null);
				// Appends one test group to this outcome's `tests` that scores against id 24572
				// with the number 15; level 3 passes 25 for the same id.
				TestConTuningUtil.TuneTestBasedScore(outcome.Get<TunableList>("tests").Add<TunableList>(null), 24572ul, 15);
			}

			/// <summary>
			/// Built like level 2, with its own loot list, the "SuccessLevel3" switch and a test
			/// score of 25, but with no explicit weight.
			/// </summary>
			private void TuneOutcomeLevel3Success(TunableList outcomesList)
			{
				TunableTuple outcome = outcomesList.Add<TunableTuple>(null);
				TunableTuple innerOutcome = outcome.Get<TunableList>("potential_outcomes").Add<TunableTuple>(null).Get<TunableTuple>("outcome");
				InteractionTuningUtil.TuneSimpleAnimation(innerOutcome, Compo.GetReferenceUInt64Value("BalloonCategory"), Compo.GetReferenceUInt64Value("SuccessAnimation"));
				InteractionTuningUtil.TuneLootList(innerOutcome, Compo, new string[]
					{
						"10954",
						"27896",
						"36121",
						"33519",
						"26087",
						"29384",
						"77582",
						"11038",
						"23791",
						"99498",
						"76173",
						"76190",
						"33957",
						"33531",
						"99553",
						"99714",
						"104567",
						"112684",
						"201718",
						"155203"
					}, "SuccessLevel3");
				TestConTuningUtil.TuneTestBasedScore(outcome.Get<TunableList>("tests").Add<TunableList>(null), 24572ul, 25);
			}
		}

		/// <summary>
		/// Names the two animation reference properties that get built beyond the base set. They
		/// must match the keys added in `SetupSchema` and read through `Compo` in the outcome
		/// methods.
		/// </summary>
		protected override IEnumerable<string> ExtraPropsToBuild { get; } = new string[]
		{
			"SuccessAnimation",
			"FailureAnimation"
		};
		/// <summary>
		/// Display label for this template.
		/// </summary>
		public override string Label { get; } = "Mean Interaction";
		/// <summary>
		/// Makes `LootValue`, with its three level switches, the loot entry type for this template.
		/// </summary>
		public override System.Type LootType { get; } = typeof(LootValue);

		/// <summary>
		/// Returns a new script on each call and does not use `component` or `parameter`.
		/// </summary>
		public override ExportScript GetExportScript(Constructor.Components.Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		/// <summary>
		/// Adds the two animation reference items after the base schema items. Both are typed as
		/// `Animation`, default to SimData references and start from the Animation preset
		/// directory.
		/// </summary>
		protected override void SetupSchema(PropSchema schema)
		{
			base.SetupSchema(schema);
			// The default input is an id followed by text after "<<<"; the text notes that this
			// failure-named animation still counts as a level 1 success.
			schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation))
			{
				Label = "Level 1 Success Animation",
				DefaultType = RefTypes.SimData,
				DefaultInput = "11939 <<< Insult Failure (despite how the animation is named, the interaction is still considered a success by the game)",
				PresetDir = "Animation"
			});
			// A single property serves both the level 2 and level 3 outcomes, as its label states.
			schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation))
			{
				Label = "Level 2 and 3 Success Animation",
				DefaultType = RefTypes.SimData,
				DefaultInput = "11947 <<< Insult Success",
				PresetDir = "Animation"
			});
		}
	}
}
