/*
 * Defines an editable social interaction whose export writes a full tuning tree for telling a
 * funny story. The outer class adds three animation references to the property schema.
 * GetExportScript returns BaseExportScript, whose Run calls the base script first and then a fixed
 * series of Tune helpers. Each helper writes into the shared Tuning tree and reads the animation
 * references back from Compo by their schema keys. LootValue declares five boolean flags, and the
 * outcome helpers pass those same flag names to TuneLootList. In every helper the order of the Add
 * calls sets the order of entries in the exported lists.
 */
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Social.Templates.Bases;
using StandardContent.Shared.Utilities;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using System;
using System.Collections.Generic;

namespace StandardContent.Interactions.Social.Templates {
	/// <summary>
	/// The attribute limits where this element is accepted to SocialInteraction parents. The class
	/// adds its own animation properties to those of SocialOutcome and supplies the script that
	/// turns a configured component into tuning.
	/// </summary>
	[AcceptedByElement(typeof(SocialInteraction))]
	/// <summary>
	/// Creates the option for a sim to tell a funny story.
	/// </summary>
	public class TellFunnyStorySocialnteraction : SocialOutcome {

		public override string Label { get; } = "Tell Funny Story Interaction";

		/// <summary>
		/// Points the base class at the nested LootValue type, so each loot entry on this outcome
		/// carries the five outcome flags that LootValue defines.
		/// </summary>
		public override Type LootType { get; } = typeof(LootValue);

		/// <summary>
		/// Ignores both the component and the optional parameter and returns a fresh
		/// BaseExportScript on each call. The script reads its data through its own Tuning and
		/// Compo members.
		/// </summary>
		public override ExportScript GetExportScript(Component component, object parameter = null) {
			return new BaseExportScript();
		}

		protected override void OnSetup(PropSchema schema) {
			// Calls the base setup before adding anything, so the inherited properties come first
			// in the schema. The three references that follow default to input mode with a fixed
			// preset string and are offered from the Animation preset directory. Their keys must
			// match the strings that BaseExportScript later passes to Compo.GetRefInt.
			base.OnSetup(schema);
			//
			// LOOPING ANIMATION
			//
			schema.Add(new RefSchemaItemCreator("LoopingAnimation", typeof(Animation)) {
				Label = "Looping Animation",
				DefaultType = RefTypes.Input,
				DefaultInput = "11957 <<< Tell Story",
				PresetDir = "Animation"
			});
			//
			// SUCCESS ANIMATION
			//
			schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation)) {
				Label = "Success Animation",
				DefaultType = RefTypes.Input,
				DefaultInput = "11958 <<< Tell Story Success",
				PresetDir = "Animation"
			});
			//
			// FAIL ANIMATION
			//
			schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation)) {
				Label = "Failure Animation",
				DefaultType = RefTypes.Input,
				DefaultInput = "11956 <<< Tell Story Failure",
				PresetDir = "Animation"
			});
		}

		/// <summary>
		/// Repeats the three schema keys from OnSetup exactly. A key renamed there must be renamed
		/// here as well.
		/// </summary>
		protected override IEnumerable<string> ExtraPropsToBuildDeprecated { get; } = new[] {
			"LoopingAnimation",
			"SuccessAnimation",
			"FailureAnimation",
		};

		/// <summary>
		/// Turns one configured component into tuning. Every helper writes to the same Tuning tree,
		/// and no helper removes or checks for entries that an earlier call added.
		/// </summary>
		protected class BaseExportScript : SocialExportScript {

			protected override void Run() {

				// The base Run executes first, so everything below adds to or overwrites what the
				// base script has already set up.
				base.Run();
				// The helpers run in this order, so their entries appear in the output in this
				// order too.
				TuneStaticCommodities();
				TuneBasicExtras();
				TuneContentScore();
				// Fills the test-based outcome, including all four tested branches. This reads the
				// SuccessAnimation and FailureAnimation references, so those must resolve on the
				// component.
				TuneOutcome();
				// Sets the base weight inside the sub_action tuple to the fixed string "2". Like
				// every value in this script, it is written as text, not as a number.
				Tuning.Get<TunableTuple>("sub_action").Set("base_weight", "2");
				TuneAutonomyTestConditions();
				TuneTestConditions();
				// Both arguments are passed through unchanged to the inherited AddToSnippet.
				AddToSnippet(24509, 163704);
			}

			/// <summary>
			/// Builds test_autonomous as a list of four inner lists, each holding its own group of
			/// tests. The id 34737 appears in three of the four groups. The buff whitelist in the
			/// last group uses the same id that TuneContentScore weights with a buff preference.
			/// </summary>
			protected void TuneAutonomyTestConditions() {
				var list = Tuning.Get<TunableList>("test_autonomous");
				// First group: three test-set references added in sequence.
				var set = list.Add<TunableList>();

				set.Add<TunableVariant>("test_set_reference").Set("test_set_reference", "31100");
				set.Add<TunableVariant>("test_set_reference").Set("test_set_reference", "34737");
				set.Add<TunableVariant>("test_set_reference").Set("test_set_reference", "100369");

				// Second group: a single buff test whose whitelist variant is switched to enabled,
				// with one id.
				list.Add<TunableList>()
					.Add<TunableVariant>("buff")
					.Get<TunableTuple>("buff")
					.Set<TunableVariant>("whitelist", "enabled")
					.Get<TunableList>("enabled")
						.Add("136654");

				// Third group: two test-set references. It shares 34737 with the first group.
				var set2 = list.Add<TunableList>();

				set2.Add<TunableVariant>("test_set_reference").Set("test_set_reference", "126907");
				set2.Add<TunableVariant>("test_set_reference").Set("test_set_reference", "34737");

				// Fourth group: a buff whitelist followed by a test-set reference, so this group
				// mixes the two kinds of test.
				var set3 = list.Add<TunableList>();

				set3.Add<TunableVariant>("buff")
					.Get<TunableTuple>("buff")
					.Set<TunableVariant>("whitelist", "enabled")
					.Get<TunableList>("enabled")
						.Add("134572");

				set3.Add<TunableVariant>("test_set_reference")
					.Set("test_set_reference", "34737");
			}

			/// <summary>
			/// Turns basic_content into a looping animation and then appends seven entries to
			/// basic_extras. The order is loot, loot, broadcaster, broadcaster, loot, loot.
			/// </summary>
			protected void TuneBasicExtras() {
				// Set chooses the looping_animation branch of the variant, and Get then returns
				// that branch's tuple, so the following calls tune the branch that was just
				// chosen.
				var looping = Tuning
					.Set<TunableVariant>("basic_content", "looping_animation")
					.Get<TunableTuple>("looping_animation");

				// Passes three more arguments than the other TuneSimpleAnimation calls in this
				// file, which use only the tuple, the balloon category and the animation.
				InteractionTuningUtil.TuneSimpleAnimation(looping, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("LoopingAnimation"), 0, false, true);

				// Adds one literal conditional action. This is a time-based condition whose action
				// is EXIT_NATURALLY.
				var conditionalActions = looping.Get<TunableList>("conditional_actions");
				var literal = conditionalActions.Add<TunableVariant>("literal").Get<TunableTuple>("literal");
				var timeCondition = literal.Get<TunableList>("conditions").Add<TunableVariant>("time_based").Get<TunableTuple>("time_based");

				// Setting max_time and min_time to the same value, 7, gives a single fixed point
				// in place of a range. Changing only one of them turns it into a window.
				timeCondition.Set("max_time", "7");
				timeCondition.Set("min_time", "7");
				literal.Set<TunableEnum>("interaction_action", "EXIT_NATURALLY");

				var list = Tuning.Get<TunableList>("basic_extras");

				// First loot extra: a single loot id with no timing set.
				list.Add<TunableVariant>("loot")
					.Get<TunableTuple>("loot")
					.Get<TunableList>("loot_list")
						.Add("162659");

				// Second loot extra, with its timing explicitly set to at_beginning.
				var tunableTuple = list.Add<TunableVariant>("loot").Get<TunableTuple>("loot");

				tunableTuple.Get<TunableList>("loot_list").Add("165621");
				tunableTuple.Set<TunableVariant>("timing", "at_beginning");

				// First broadcaster: one broadcaster type, with no participant set.
				list.Add<TunableVariant>("broadcaster")
					.Get<TunableTuple>("broadcaster")
					.Get<TunableList>("broadcaster_types")
						.Add<TunableTuple>()
						.Set("item", "125441") ;

				// Second broadcaster: the same broadcaster type as the first, but it also sets the
				// participant to TargetSim.
				var broadcaster = list.Add<TunableVariant>("broadcaster").Get<TunableTuple>("broadcaster");

				broadcaster.Get<TunableList>("broadcaster_types")
					.Add<TunableTuple>()
					.Set("item", "125441");

				broadcaster.Set("participant", "TargetSim");

				// Two more plain loot extras, each holding one id and no timing.
				list.Add<TunableVariant>("loot")
					.Get<TunableTuple>("loot")
					.Get<TunableList>("loot_list")
						.Add("195995");

				list.Add<TunableVariant>("loot")
					.Get<TunableTuple>("loot")
					.Get<TunableList>("loot_list")
						.Add("199466");
			}

			/// <summary>
			/// Switches content_score to enabled and fills the scoring tables. Each table entry is
			/// a key/value tuple. Where only the key is set, the value stays at whatever default
			/// the tuple carries.
			/// </summary>
			protected void TuneContentScore() {
				var content = Tuning.Set<TunableVariant>("content_score", "enabled")
									.Get<TunableTuple>("enabled");

				// The base score is 1. The preferences below add to it or subtract from it.
				content.Set("base_score", "1");

				// A single buff preference with value 10. It is the same id that the fourth
				// autonomy test group whitelists.
				var dynamicScore = content.Get<TunableList>("buff_preference").Add<TunableTuple>();

				dynamicScore.Set("key", "134572");
				dynamicScore.Set("value", "10");

				// Enables the front-page cooldown. Because lower_bound and upper_bound are both
				// 60, the interval is a single value, and the penalty is -4.
				var frontPageCooldown = content.Set<TunableVariant>("front_page_cooldown", "enabled")
												.Get<TunableTuple>("enabled");
				var interval = frontPageCooldown.Get<TunableTuple>("interval");

				interval.Set("lower_bound", "60");
				interval.Set("upper_bound", "60");

				frontPageCooldown.Set("penalty", "-4");

				// Fifteen mood preferences with consecutive keys from 14632 to 14646. The variable
				// names are only labels for the tuples. The values run from -5, on key 14635, to
				// 5, on key 14642.
				var moodPreferences = content.Get<TunableList>("mood_preference");

				var javascript = moodPreferences.Add<TunableTuple>();

				javascript.Set("key", "14632");
				javascript.Set("value", "0");

				var csharp = moodPreferences.Add<TunableTuple>();

				csharp.Set("key", "14633");
				csharp.Set("value", "1");

				var qbasic = moodPreferences.Add<TunableTuple>();

				qbasic.Set("key", "14634");
				qbasic.Set("value", "1");

				var python = moodPreferences.Add<TunableTuple>();

				python.Set("key", "14635");
				python.Set("value", "-5");

				var lua = moodPreferences.Add<TunableTuple>();

				lua.Set("key", "14636");
				lua.Set("value", "2");

				var scratch = moodPreferences.Add<TunableTuple>();

				scratch.Set("key", "14637");
				scratch.Set("value", "0");

				var cPlusPlus = moodPreferences.Add<TunableTuple>();

				cPlusPlus.Set("key", "14638");
				cPlusPlus.Set("value", "2");

				var java = moodPreferences.Add<TunableTuple>();

				java.Set("key", "14639");
				java.Set("value", "1");

				var html = moodPreferences.Add<TunableTuple>();

				html.Set("key", "14640");
				html.Set("value", "4");

				var css = moodPreferences.Add<TunableTuple>();

				css.Set("key", "14641");
				css.Set("value", "1");

				var sql = moodPreferences.Add<TunableTuple>();

				sql.Set("key", "14642");
				sql.Set("value", "5");

				var basic = moodPreferences.Add<TunableTuple>();

				basic.Set("key", "14643");
				basic.Set("value", "0");

				var assemblyLanguage = moodPreferences.Add<TunableTuple>();

				assemblyLanguage.Set("key", "14644");
				assemblyLanguage.Set("value", "3");

				var logo = moodPreferences.Add<TunableTuple>();

				logo.Set("key", "14645");
				logo.Set("value", "0");

				var fortran = moodPreferences.Add<TunableTuple>();

				fortran.Set("key", "14646");
				fortran.Set("value", "0");

				// Relationship bit preferences. Most entries set only a key. The entries held in
				// named variables, including the one called third, also set a value of 3.
				var relationshipPreferences = content.Get<TunableList>("relationship_bit_preference");

				relationshipPreferences.Add<TunableTuple>().Set("key", "10150");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15792");
				var bestFriendOfTuple = relationshipPreferences.Add<TunableTuple>();
				bestFriendOfTuple.Set("key", "15794");
				bestFriendOfTuple.Set("value", "3");
				var mentorOfTuple = relationshipPreferences.Add<TunableTuple>();
				mentorOfTuple.Set("key", "15795");
				mentorOfTuple.Set("value", "3");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15796");
				var menteeOfTuple = relationshipPreferences.Add<TunableTuple>();
				menteeOfTuple.Set("key", "15797");
				menteeOfTuple.Set("value", "3");
				var stepGreatGrandparentOfTuple = relationshipPreferences.Add<TunableTuple>();
				stepGreatGrandparentOfTuple.Set("key", "15798");
				stepGreatGrandparentOfTuple.Set("value", "3");
				var stepGreatGrandchildOfTuple = relationshipPreferences.Add<TunableTuple>();
				stepGreatGrandchildOfTuple.Set("key", "15799");
				stepGreatGrandchildOfTuple.Set("value", "3");
				var cousinOnceRemovedTuple = relationshipPreferences.Add<TunableTuple>();
				cousinOnceRemovedTuple.Set("key", "15800");
				cousinOnceRemovedTuple.Set("value", "3");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15802");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15811");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15812");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15814");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15815");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15816");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15817");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15822");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15825");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15828");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15829");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15830");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15831");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15832");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15833");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15834");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15835");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15836");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15837");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15838");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15839");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15840");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15841");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15842");
				relationshipPreferences.Add<TunableTuple>().Set("key", "15843");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161909");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161910");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161911");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161922");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161923");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161924");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161930");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161931");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161932");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161933");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161934");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161935");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161968");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161969");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161970");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161971");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161972");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161973");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161974");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161975");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161976");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161977");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161978");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161979");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161980");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161981");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161982");
				relationshipPreferences.Add<TunableTuple>().Set("key", "161983");
				relationshipPreferences.Add<TunableTuple>().Set("key", "162482");
				relationshipPreferences.Add<TunableTuple>().Set("key", "26560");
				relationshipPreferences.Add<TunableTuple>().Set("key", "34619");
				var third = relationshipPreferences.Add<TunableTuple>();

				third.Set("key", "75294");
				third.Set("value", "3");
				relationshipPreferences.Add<TunableTuple>().Set("key", "77585");
				relationshipPreferences.Add<TunableTuple>().Set("key", "77633");
				relationshipPreferences.Add<TunableTuple>().Set("key", "77634");
				relationshipPreferences.Add<TunableTuple>().Set("key", "77647");
				relationshipPreferences.Add<TunableTuple>().Set("key", "77648");
				relationshipPreferences.Add<TunableTuple>().Set("key", "8802");
				relationshipPreferences.Add<TunableTuple>().Set("key", "8805");
				relationshipPreferences.Add<TunableTuple>().Set("key", "8807");
				relationshipPreferences.Add<TunableTuple>().Set("key", "8808");
				relationshipPreferences.Add<TunableTuple>().Set("key", "8809");
				relationshipPreferences.Add<TunableTuple>().Set("key", "8812");
				relationshipPreferences.Add<TunableTuple>().Set("key", "8824");
				relationshipPreferences.Add<TunableTuple>().Set("key", "8826");
				relationshipPreferences.Add<TunableTuple>().Set("key", "8829");
				relationshipPreferences.Add<TunableTuple>().Set("key", "99429");
				relationshipPreferences.Add<TunableTuple>().Set("key", "9989");

				// Social context preferences. Six entries carry values: 5, 10, 13, 7, 3 and 3. The
				// rest set only a key.
				var context = content.Get<TunableList>("social_context_preference");

				context.Add<TunableTuple>().Set("key", "111600");
				context.Add<TunableTuple>().Set("key", "111601");
				context.Add<TunableTuple>().Set("key", "111602");
				var music = context.Add<TunableTuple>();

				music.Set("key", "24032");
				music.Set("value", "5");
				context.Add<TunableTuple>().Set("key", "24076");
				var theater = context.Add<TunableTuple>();

				theater.Set("key", "24077");
				theater.Set("value", "10");
				context.Add<TunableTuple>().Set("key", "24078");
				var food = context.Add<TunableTuple>();

				food.Set("key", "24079");
				food.Set("value", "13");
				context.Add<TunableTuple>().Set("key", "24080");
				context.Add<TunableTuple>().Set("key", "24081");
				context.Add<TunableTuple>().Set("key", "24082");
				context.Add<TunableTuple>().Set("key", "24083");
				var corruption = context.Add<TunableTuple>();

				corruption.Set("key", "24085");
				corruption.Set("value", "7");
				var cuisine = context.Add<TunableTuple>();

				cuisine.Set("key", "24086");
				cuisine.Set("value", "3");
				var costuming = context.Add<TunableTuple>();

				costuming.Set("key", "24087");
				costuming.Set("value", "3");
				context.Add<TunableTuple>().Set("key", "24088");
				context.Add<TunableTuple>().Set("key", "24089");
				context.Add<TunableTuple>().Set("key", "24090");

				// Trait preferences. Three keys get -4 (16836, 16857 and 9332), one key gets 4
				// (9337), and the rest set only a key.
				var traits = content.Get<TunableList>("trait_preference");

				traits.Add<TunableTuple>().Set("key", "102336");
				traits.Add<TunableTuple>().Set("key", "124879");
				traits.Add<TunableTuple>().Set("key", "125437");
				traits.Add<TunableTuple>().Set("key", "126088");
				traits.Add<TunableTuple>().Set("key", "131783");
				traits.Add<TunableTuple>().Set("key", "132589");
				traits.Add<TunableTuple>().Set("key", "132627");
				traits.Add<TunableTuple>().Set("key", "157978");
				traits.Add<TunableTuple>().Set("key", "157979");
				traits.Add<TunableTuple>().Set("key", "16823");
				traits.Add<TunableTuple>().Set("key", "16824");
				traits.Add<TunableTuple>().Set("key", "16826");
				traits.Add<TunableTuple>().Set("key", "16830");
				traits.Add<TunableTuple>().Set("key", "16832");
				traits.Add<TunableTuple>().Set("key", "16833");
				var player = traits.Add<TunableTuple>();

				player.Set("key", "16836");
				player.Set("value", "-4");
				traits.Add<TunableTuple>().Set("key", "16838");
				traits.Add<TunableTuple>().Set("key", "16841");
				traits.Add<TunableTuple>().Set("key", "16843");
				traits.Add<TunableTuple>().Set("key", "16844");
				traits.Add<TunableTuple>().Set("key", "16845");
				traits.Add<TunableTuple>().Set("key", "16848");
				traits.Add<TunableTuple>().Set("key", "16850");
				var professedDislike = traits.Add<TunableTuple>();

				professedDislike.Set("key", "16857");
				professedDislike.Set("value", "-4");
				traits.Add<TunableTuple>().Set("key", "16858");
				traits.Add<TunableTuple>().Set("key", "16860");
				traits.Add<TunableTuple>().Set("key", "27176");
				traits.Add<TunableTuple>().Set("key", "27419");
				traits.Add<TunableTuple>().Set("key", "27454");
				traits.Add<TunableTuple>().Set("key", "27913");
				traits.Add<TunableTuple>().Set("key", "27914");
				traits.Add<TunableTuple>().Set("key", "27915");
				traits.Add<TunableTuple>().Set("key", "27916");
				traits.Add<TunableTuple>().Set("key", "27917");
				traits.Add<TunableTuple>().Set("key", "27918");
				traits.Add<TunableTuple>().Set("key", "29571");
				traits.Add<TunableTuple>().Set("key", "34316");
				traits.Add<TunableTuple>().Set("key", "34317");
				traits.Add<TunableTuple>().Set("key", "34318");
				traits.Add<TunableTuple>().Set("key", "34319");
				traits.Add<TunableTuple>().Set("key", "34320");
				traits.Add<TunableTuple>().Set("key", "9322");
				var overrunswithJokes = traits.Add<TunableTuple>();

				overrunswithJokes.Set("key", "9332");
				overrunswithJokes.Set("value", "-4");
				var telling = traits.Add<TunableTuple>();

				telling.Set("key", "9337");
				telling.Set("value", "4");
				traits.Add<TunableTuple>().Set("key", "9599");
				traits.Add<TunableTuple>().Set("key", "9602");
				traits.Add<TunableTuple>().Set("key", "9604");
				traits.Add<TunableTuple>().Set("key", "9617");
				traits.Add<TunableTuple>().Set("key", "9620");
			}

			/// <summary>
			/// Appends three static commodity tuples, each pairing a commodity id with a desire
			/// value of 4, 2 or 100. The entries are added in that order.
			/// </summary>
			protected void TuneStaticCommodities() {
				var list = Tuning.Get<TunableList>("_static_commodities");

				var autoflirt = list.Add<TunableTuple>();

				autoflirt.Set("desire", "4");
				autoflirt.Set("static_commodity", "137859");

				var stopAutoFlirt = list.Add<TunableTuple>();

				stopAutoFlirt.Set("desire", "2");
				stopAutoFlirt.Set("static_commodity", "120613");

				var lameFlirtJoke = list.Add<TunableTuple>();

				lameFlirtJoke.Set("desire", "100");
				lameFlirtJoke.Set("static_commodity", "134723");
			}

			/// <summary>
			/// Fills test_globals with a series of tests. There are two buff blacklists, a trait
			/// blacklist, a test-set reference, a not-running check, two sim_info tests and two
			/// relationship tests.
			/// </summary>
			protected void TuneTestConditions() {
				var list = Tuning.Get<TunableList>("test_globals");

				// The variable name blacklist refers to the whole buff tuple. The blacklist list
				// inside it gets one id, and the subject is set to TargetSim.
				var blacklist = list.Add<TunableVariant>("buff").Get<TunableTuple>("buff");

				blacklist.Get<TunableList>("blacklist").Add("99711");
				blacklist.Set<TunableEnum>("subject", "TargetSim");

				var blacklisttraits = list.Add<TunableVariant>("trait").Get<TunableTuple>("trait");

				blacklisttraits.Get<TunableList>("blacklist_traits").Add("133798");
				blacklisttraits.Set<TunableEnum>("subject", "TargetSim");

				list.Add<TunableVariant>("test_set_reference").Set("test_set_reference", "98923");

				// With test_for_not_running set to "True", this entry checks that the Actor is not
				// running the listed affordance.
				var running = list.Add<TunableVariant>("user_running_interaction").Get<TunableTuple>("user_running_interaction");

				running.Get<TunableList>("affordances").Add("106223");
				running.Set<TunableEnum>("participant", "Actor");
				running.Set("test_for_not_running", "True");

				// First sim_info test. Its ages are switched to an explicit list of five life
				// stages, and its species list gets one entry built from an empty string. Because
				// "who" is never set on this tuple, it keeps its default subject.
				var tsimInfo = list.Add<TunableVariant>("sim_info")
					.Get<TunableTuple>("sim_info");

				var tsimAges = tsimInfo
					.Set<TunableVariant>("ages", "specified")
					.Get<TunableList>("specified");

				tsimAges.Add<TunableEnum>("CHILD");
				tsimAges.Add<TunableEnum>("TEEN");
				tsimAges.Add<TunableEnum>("YOUNGADULT");
				tsimAges.Add<TunableEnum>("ADULT");
				tsimAges.Add<TunableEnum>("ELDER");

				var tsimSpecies = tsimInfo
					.Set<TunableVariant>("species", "specified")
					.Get<TunableTuple>("specified");

				tsimSpecies
					.Get<TunableList>("species")
					.Add<TunableEnum>("");    // add none

				// Second sim_info test. It has the same ages and species as the first, but its
				// "who" is set to TargetSim, so the two tests apply the same limits to different
				// sims.
				var asimInfo = list.Add<TunableVariant>("sim_info")
					.Get<TunableTuple>("sim_info");

				var asimAges = asimInfo
					.Set<TunableVariant>("ages", "specified")
					.Get<TunableList>("specified");

				asimAges.Add<TunableEnum>("CHILD");
				asimAges.Add<TunableEnum>("TEEN");
				asimAges.Add<TunableEnum>("YOUNGADULT");
				asimAges.Add<TunableEnum>("ADULT");
				asimAges.Add<TunableEnum>("ELDER");

				var asimSpecies = asimInfo
					.Set<TunableVariant>("species", "specified")
					.Get<TunableTuple>("specified");

				asimSpecies
					.Get<TunableList>("species")
					.Add<TunableEnum>("");    // add none

				asimInfo.Set<TunableEnum>("who", "TargetSim");

				// Both relationship tests require bit 15803. This one sets num_relations to 0 and
				// puts Actor in the subject list.
				var steppingConditions = list.Add<TunableVariant>("relationship").Get<TunableTuple>("relationship");

				steppingConditions.Set("num_relations", "0");
				steppingConditions.Get<TunableTuple>("required_relationship_bits").Get<TunableList>("match_all").Add("15803");
				steppingConditions.Get<TunableList>("subject").Add<TunableEnum>("Actor");

				// This one sets num_relations to 1 and puts Listeners in target_sim. Together with
				// the previous test, it describes the Actor side and the Listeners side of the
				// same bit.
				var nonSteppingConditions = list.Add<TunableVariant>("relationship").Get<TunableTuple>("relationship");

				nonSteppingConditions.Set("num_relations", "1");
				nonSteppingConditions.Get<TunableTuple>("required_relationship_bits").Get<TunableList>("match_all").Add("15803");
				nonSteppingConditions.Get<TunableList>("target_sim").Add<TunableEnum>("Listeners");

				// Two buff blacklist tests, each with an enabled tooltip. The hexadecimal tooltip
				// strings are written exactly as given.
				var tooltip = list.Add<TunableVariant>("buff").Get<TunableTuple>("buff");

				tooltip.Get<TunableList>("blacklist").Add("12847");
				tooltip.Set<TunableVariant>("tooltip", "enabled")
					.Set("enabled", "0x6F4EDF44");

				var extraCompatibilitySupport = list.Add<TunableVariant>("buff").Get<TunableTuple>("buff");

				extraCompatibilitySupport.Get<TunableList>("blacklist").Add("12832");
				extraCompatibilitySupport.Set<TunableVariant>("tooltip", "enabled")
						.Set("enabled", "0x43592AEF");
			}

			/// <summary>
			/// Chooses the test_based branch of outcome. It first builds one fallback outcome,
			/// tuned like the extreme success but flagged SomewhatSuccess. It then adds four tested
			/// outcomes, in the order of the four calls at the end.
			/// </summary>
			protected void TuneOutcome() {
				var outcome = Tuning.SetVariant<TunableTuple>("outcome", "test_based");
				var tuple = outcome
							.Get<TunableList>("fallback_outcomes")
							.Add<TunableTuple>()
							.Get<TunableTuple>("outcome");

				// The fallback plays the SuccessAnimation reference. It sends the same two events
				// as every outcome here.
				InteractionTuningUtil.TuneSimpleAnimation(tuple, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"));
				tuple.Get<TunableList>("events_to_send").AddRange("actorCareer_PrePerformance_Funny", "actorCareer_PrePerformance_TellStory");
				// The last argument is the LootValue flag name for this outcome. The same twelve
				// loot ids are used again for ExtremeSuccess.
				InteractionTuningUtil.TuneLootList(tuple, Compo, new[] {
							"10954", "39109", "36121",
							"11036", "31828", "11080",
							"24121", "23800", "37839",
							"104567",
							"165502",
							"110164",
						}, "SomewhatSuccess");

				var outcomesList = outcome.Get<TunableList>("tested_outcomes");

				// Each helper appends one tested outcome, so this call order is the order of
				// entries in tested_outcomes.
				TuneOutcome1ExtremeSuccess(outcomesList);
				TuneOutcome2SomewhatFailure(outcomesList);
				TuneOutcome3ExtremeFailure(outcomesList);
				TuneOutcome4SocialFailure(outcomesList);
			}

			/// <summary>
			/// Appends a tested outcome that holds one potential outcome with weight 3. Its test
			/// list holds one score-threshold test on score 24570 with a threshold value of 40.
			/// This is the only tested outcome that does not blacklist trait 103263 and does not
			/// set outcome_result.
			/// </summary>
			private void TuneOutcome1ExtremeSuccess(TunableList outcomesList) {
				var outcome1 = outcomesList.Add<TunableTuple>();

				var result1 = outcome1.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
				var outcome1Tuple = result1.Get<TunableTuple>("outcome");

				InteractionTuningUtil.TuneSimpleAnimation(outcome1Tuple, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"));
				outcome1Tuple.Get<TunableList>("events_to_send").AddRange("actorCareer_PrePerformance_Funny", "actorCareer_PrePerformance_TellStory");
				InteractionTuningUtil.TuneLootList(outcome1Tuple, Compo, new[] {
							"10954", "39109", "36121",
							"11036", "31828", "11080",
							"24121", "23800", "37839",
							"104567",
							"165502",
							"110164",
				}, "ExtremeSuccess");

				// The weight sits on the potential-outcome entry (result1), not on the inner
				// outcome tuple.
				result1.Get<TunableTuple>("weight").Set("base_value", "3");

				// The test list is a list of lists, and this inner list holds just the threshold
				// test. The comparison is not set, so it keeps the tuple's default.
				var test1 = outcome1.Get<TunableList>("tests").Add<TunableList>()
										.Add<TunableVariant>("test_based_score_threshold")
										.Get<TunableTuple>("test_based_score_threshold");
				test1.Set("test_based_score", "24570");
				test1.Get<TunableTuple>("threshold").Set("value", "40");
			}

			/// <summary>
			/// Appends a failure outcome with weight 2. It plays the FailureAnimation reference and
			/// gives the SomewhatFailure loot list, which is shared with ExtremeFailure.
			/// </summary>
			private void TuneOutcome2SomewhatFailure(TunableList outcomesList) {
				var outcome2 = outcomesList.Add<TunableTuple>();

				var result2 = outcome2
					.Get<TunableList>("potential_outcomes")
					.Add<TunableTuple>();

				var outcome2Tuple = result2
					.Get<TunableTuple>("outcome");

				InteractionTuningUtil.TuneSimpleAnimation(outcome2Tuple, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));
				outcome2Tuple
					.Get<TunableList>("events_to_send")
					.AddRange("actorCareer_PrePerformance_Funny", "actorCareer_PrePerformance_TellStory");
				InteractionTuningUtil.TuneLootList(outcome2Tuple, Compo, new[] {
							"10954", "39109", "36121",
							"24122", "31828",
							"37832", "38109", "38110",
							"11042",
							"104567",
						}, "SomewhatFailure");

				// Unlike the success outcomes, this entry marks its result as FAILURE explicitly.
				outcome2Tuple.Set<TunableEnum>("outcome_result", "FAILURE");

				result2.Get<TunableTuple>("weight").Set("base_value", "2");

				// One inner test list that holds two tests. The first is score 24570 at
				// LESS_OR_EQUAL 5, so a score of 3 meets it. The second blacklists trait 103263.
				var test2 = outcome2
					.Get<TunableList>("tests")
					.Add<TunableList>();
				
				var test2a = test2
					.Add<TunableVariant>("test_based_score_threshold")
					.Get<TunableTuple>("test_based_score_threshold");

				test2a.Set("test_based_score", "24570");

				var t2at = test2a.Get<TunableTuple>("threshold");

				t2at.Set<TunableEnum>("comparison", "LESS_OR_EQUAL");
				t2at.Set("value", "5");

				test2
					.Add<TunableVariant>("trait")
					.Get<TunableTuple>("trait")
					.Get<TunableList>("blacklist_traits")
					.Add("103263");
			}

			/// <summary>
			/// Same shape as the SomewhatFailure outcome, with weight 1 and the ExtremeFailure
			/// flag.
			/// </summary>
			private void TuneOutcome3ExtremeFailure(TunableList outcomesList) {
				var outcome3 = outcomesList.Add<TunableTuple>();

				var result3 = outcome3
					.Get<TunableList>("potential_outcomes")
					.Add<TunableTuple>();

				var outcome3Tuple = result3
					.Get<TunableTuple>("outcome");

				InteractionTuningUtil.TuneSimpleAnimation(outcome3Tuple, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));
				outcome3Tuple
					.Get<TunableList>("events_to_send")
					.AddRange("actorCareer_PrePerformance_Funny", "actorCareer_PrePerformance_TellStory");
				InteractionTuningUtil.TuneLootList(outcome3Tuple, Compo, new[] {
							"10954", "39109", "36121",
							"24122", "31828",
							"37832", "38109", "38110",
							"11042",
							"104567",
						}, "ExtremeFailure");

				outcome3Tuple.Set<TunableEnum>("outcome_result", "FAILURE");

				result3.Get<TunableTuple>("weight").Set("base_value", "1");

				var test3 = outcome3
					.Get<TunableList>("tests")
					.Add<TunableList>();

				// The threshold is LESS_OR_EQUAL -5. A score of -10 therefore meets both this test
				// and the 5 threshold of the previous outcome, while a score of 3 meets only that
				// previous one.
				var test3a = test3
					.Add<TunableVariant>("test_based_score_threshold")
					.Get<TunableTuple>("test_based_score_threshold");

				test3a.Set("test_based_score", "24570");

				var t3at = test3a.Get<TunableTuple>("threshold");

				t3at.Set<TunableEnum>("comparison", "LESS_OR_EQUAL");
				t3at.Set("value", "-5");

				test3
					.Add<TunableVariant>("trait")
					.Get<TunableTuple>("trait")
					.Get<TunableList>("blacklist_traits")
					.Add("103263");
			}

			/// <summary>
			/// Appends the last tested outcome, with weight 999. It uses a shorter loot list under
			/// the BoredomFailure flag and is tested by test set 31850 and the 103263 trait
			/// blacklist, not by a score.
			/// </summary>
			private void TuneOutcome4SocialFailure(TunableList outcomesList) {
				var outcome4 = outcomesList.Add<TunableTuple>();

				var result4 = outcome4
					.Get<TunableList>("potential_outcomes")
					.Add<TunableTuple>();

				var outcome4Tuple = result4
					.Get<TunableTuple>("outcome");

				InteractionTuningUtil.TuneSimpleAnimation(outcome4Tuple, Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"));
				outcome4Tuple
					.Get<TunableList>("events_to_send")
					.AddRange("actorCareer_PrePerformance_Funny", "actorCareer_PrePerformance_TellStory");
				InteractionTuningUtil.TuneLootList(outcome4Tuple, Compo, new[] {
							"36121", "10954",
							"23796", "31828",
							"11042",
							"104567",
						}, "BoredomFailure");

				outcome4Tuple.Set<TunableEnum>("outcome_result", "FAILURE");

				result4.Get<TunableTuple>("weight").Set("base_value", "999");

				// Turns on an individual response for this outcome and adds two reaction
				// animations, one for Actor and one for Listeners. No other outcome in this file
				// sets a response.
				var animations = outcome4Tuple
					.Get<TunableVariant>("response")
					.SetVariant<TunableTuple>("enabled", "individual")
					.Get<TunableList>("animations");

				InteractionTuningUtil.TuneReactionAnimation(animations, 28356, "Actor");
				InteractionTuningUtil.TuneReactionAnimation(animations, 28354, "Listeners");

				var test4 = outcome4
					.Get<TunableList>("tests")
					.Add<TunableList>();

				// The test-set reference and the trait blacklist share one inner list.
				test4
					.Add<TunableVariant>("test_set_reference")
					.Set("test_set_reference", "31850");

				test4
					.Add<TunableVariant>("trait")
					.Get<TunableTuple>("trait")
					.Get<TunableList>("blacklist_traits")
					.Add("103263");
			}

			/// <summary>
			/// A resource id one higher than the score 24570 that the outcome tests compare
			/// against. The two values are separate settings.
			/// </summary>
			public override string AvailabilityScoreResource { get; } = "24571";

			/// <summary>
			/// Nine category tags, exported exactly as written.
			/// </summary>
			public override IEnumerable<string> CategoryTags { get; } = new[] {
				"Interaction_Funny", "Interaction_Chat", "Interaction_Mixer", "Interaction_All",
				"Interaction_SocialAll", "Interaction_SocialMixer", "Interaction_Social_Contagious",
				"Interaction_Skill_Child_Social", "Interaction_TellStory",
			};

			public override ulong PieMenuCategory { get; } = 15508;

			/// <summary>
			/// The icon key is passed through exactly as written.
			/// </summary>
			public override string QueueIcon { get; } = "2f7d0004:00000000:4b90d2a210f78639";

		}

		/// <summary>
		/// Loot options for this outcome. Each flag names one outcome branch, and the flag names
		/// are the labels that the outcome helpers pass to TuneLootList.
		/// </summary>
		public class LootValue : SocialLootValue {

			protected override void OnSetup(PropSchema schema) {
				// Base setup runs first, so these five flags follow the inherited loot properties.
				base.OnSetup(schema);
				// Only the two success flags default to true. The three failure flags, including
				// BoredomFailure, default to false.
				schema.Add("ExtremeSuccess", new BooleanPlug("Run if the interaction is very successful", true));
				schema.Add("SomewhatSuccess", new BooleanPlug("Run if the interaction is somewhat successful", true));
				schema.Add("SomewhatFailure", new BooleanPlug("Run if the interaction somewhat fails", false));
				schema.Add("ExtremeFailure", new BooleanPlug("Run if the interaction badly fails", false));
				schema.Add("BoredomFailure", new BooleanPlug("Run if the interaction fails due to a negative social context (worst type of failure)", false));
			}

		}

	}

}
