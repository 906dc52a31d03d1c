/*
 * Defines a friendly social interaction template. The outer class declares the editable properties
 * (five animation references and a hidden list of follow-up interactions) and names the loot flag
 * type, while BaseExportScript writes the game tuning. On export, Run calls the base run and then
 * fills sections in turn: static commodities, basic extras, content score, outcomes, sub-action
 * weight, autonomy tests and global tests. The outcome step builds one fallback outcome and four
 * tested outcomes. Each reads the animation references and Next Interactions items from the
 * component and passes a LootValue flag name to TuneLootList. Property keys declared in the
 * OnSetup methods must match the keys the script reads back.
 */
using Constructor.Attributes;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using System.Collections.Generic;
using Constructor.PropertyNodes.Plugs.References;
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Social.Templates.Bases;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.Elements;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Utilities;
using System;
using Constructor.Interfaces;
using StandardContent.Shared;
using StandardContent.Shared.Utilities;

namespace StandardContent.Interactions.Social.Templates
{
	/// <summary>
	/// The attribute ties this outcome type to SocialInteraction elements; the outer class supplies
	/// the schema and loot type, and GetExportScript hands all tuning work to BaseExportScript.
	/// </summary>
	[AcceptedByElement(typeof(SocialInteraction))]
	public class FriendlySocialInteraction : SocialOutcome
	{
		/// <summary>
		/// Loot entries of this outcome type use this plug, because LootType below points here.
		/// Each boolean key appears verbatim as the last argument of a TuneLootList call in the
		/// export script, so a key and its matching string must be renamed together.
		/// </summary>
		public class LootValue : SocialLootValue
		{
			protected override void OnSetup(PropSchema schema)
			{
				base.OnSetup(schema);

				// The two success flags default to true and the three failure flags to false, so a
				// newly added loot entry starts marked for the success results and not for the
				// failure ones.
				schema.Add("ExtremeSuccess", new BooleanPlug("Run if the interaction is very successful", true));
				schema.Add("SomewhatSuccess", new BooleanPlug("Run if the interaction is somewhat successful", true));
				schema.Add("SomewhatFailure", new BooleanPlug("Run if the interaction somewhat fails", false));
				schema.Add("ExtremeFailure", new BooleanPlug("Run if the interaction badly fails", false));
				// This key is the one passed by the social failure outcome, the fourth tested
				// outcome.
				schema.Add("BoredomFailure", new BooleanPlug("Run if the interaction fails due to a negative social context (worst type of failure)", false));
			}
		}

		/// <summary>
		/// Writes the tuning for one component. The four property overrides are fixed for every
		/// friendly interaction, and Run does the rest. The protected Tune methods can be reused by
		/// a subclass that overrides Run; the private ones only serve TuneContentScore, TuneOutcome
		/// and TuneTestConditions.
		/// </summary>
		public class BaseExportScript : SocialExportScript
		{
			public override string AvailabilityScoreResource { get; } = "24557";
			public override IEnumerable<string> CategoryTags { get; } = new string[]{ "Interaction_Friendly", "Interaction_Chat", "Interaction_Mixer", "Interaction_All", "Interaction_SocialAll", "Interaction_SocialMixer", "Interaction_Social_Contagious", "Interaction_Skill_Child_Social" };
			public override ulong PieMenuCategory { get; } = 15507;
			public override string QueueIcon { get; } = "2f7d0004:00000000:8baf7893abd95bda";

			protected override void Run()
			{
				// Calling the base run first means every setting below is applied after whatever
				// it has already set in Tuning.
				base.Run();

				TuneStaticCommodities();
				TuneBasicExtras();
				TuneContentScore();
				TuneOutcome();

				// The sub-action weight is written as the string "2", like every basic value in
				// this script.
				Tuning.Get<TunableTuple>("sub_action").Set<TunableBasic>("base_weight", "2");

				TuneAutonomyTestConditions();
				TuneTestConditions();

				AddToSnippet(24508, 163702);
			}

			/// <summary>
			/// Appends two separate test lists to test_autonomous, each holding two test-set
			/// references. 34737 is in both lists, so changing it means editing both calls.
			/// </summary>
			protected void TuneAutonomyTestConditions()
			{
				var testGlobals = Tuning.Get<TunableList>("test_autonomous");
				var testSetList = testGlobals.Add<TunableList>();
				testSetList.TuneTestSetRef(31094);
				testSetList.TuneTestSetRef(34737);
				var testSetList2 = testGlobals.Add<TunableList>();
				testSetList2.TuneTestSetRef(126907);
				testSetList2.TuneTestSetRef(34737);
			}

			/// <summary>
			/// Adds two loot extras, the second passing true for the helper's extra flag. The same
			/// broadcaster reference is added twice: once with the helper's default participant and
			/// once for TargetSim.
			/// </summary>
			protected void TuneBasicExtras()
			{
				var basicExtrasList = Tuning.Get<TunableList>("basic_extras");

				basicExtrasList.TuneBasicExtrasLoot(162659);
				basicExtrasList.TuneBasicExtrasLoot(165621, true);

				basicExtrasList.TuneBasicExtrasBroadcaster(125441);
				basicExtrasList.TuneBasicExtrasBroadcaster(125441, "TargetSim");
			}

			/// <summary>
			/// Switches content_score to its enabled variant, sets a base score of 5 and a
			/// front-page cooldown, then fills the four preference lists on this same tuple through
			/// the private helpers below.
			/// </summary>
			protected void TuneContentScore()
			{
				var contentScore = Tuning.SetVariant<TunableTuple>("content_score", "enabled");
				contentScore.Set<TunableBasic>("base_score", "5");

				contentScore.TuneFrontPageCooldown(60, 60, -4);

				TuneContentScoreForMood(contentScore);
				TuneContentScoreForRelationships(contentScore);
				TuneContentScoreForSocialContext(contentScore);
				TuneContentScoreForTraits(contentScore);
			}

			/// <summary>
			/// Selects the test_based outcome variant. The first part builds a single fallback
			/// outcome with the success animations, SomewhatSuccess loot and continuations; the
			/// second appends four tested outcomes.
			/// </summary>
			protected void TuneOutcome()
			{
				var outcome = Tuning.SetVariant<TunableTuple>("outcome", "test_based");

				// Only one entry is added to fallback_outcomes, and its inner outcome tuple is
				// what the following steps configure.
				var outcomesList = outcome.Get<TunableList>("fallback_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");

				// BalloonCategory and the two success animation references are read from the
				// component's properties, the latter declared in the outer OnSetup.
				outcomesList.TuneSimpleAnimation(Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"), Compo.GetRefInt("TargetSuccessAnimation"));

				outcomesList.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance");

				// The component is passed with a fixed set of loot IDs, and the last argument
				// matches the SomewhatSuccess key of LootValue.
				outcomesList.TuneLootList(Compo, new string[]{ "11036", "24123", "36121", "10954", "109228", "104567", "165339" }, "SomewhatSuccess");

				// One continuation entry is appended per item of the hidden Next Interactions
				// list, copying its Value, Participant and TargetParticipant keys. An empty list
				// adds no continuation.
				foreach (var component in Compo.GetCollection("NextInteractions").GetAllCompos())
				{
					var basicExtra = outcomesList.Get<TunableList>("continuation").Add<TunableTuple>();
					basicExtra.Set<TunableBasic>("affordance", component.GetObject("Value"));
					basicExtra.Set<TunableBasic>("actor", component.GetObject("Participant"));
					basicExtra.Set<TunableBasic>("target", component.GetObject("TargetParticipant"));
				}

				// Each of the four calls appends one entry, so tested_outcomes ends up ordered as
				// extreme success, somewhat failure, extreme failure, social failure.
				var outcomesList2 = outcome.Get<TunableList>("tested_outcomes");
				TuneOutcome1ExtremeSuccess(outcomesList2);
				TuneOutcome2SomewhatFailure(outcomesList2);
				TuneOutcome3ExtremeFailure(outcomesList2);
				TuneOutcome4SocialFailure(outcomesList2);
			}

			/// <summary>
			/// Adds two static commodities; the first passes an extra argument of 2, the second
			/// relies on the helper's default.
			/// </summary>
			protected void TuneStaticCommodities()
			{
				var staticCommoditiesList = Tuning.Get<TunableList>("_static_commodities");

				staticCommoditiesList.TuneStaticCommodity(120613, 2);
				staticCommoditiesList.TuneStaticCommodity(136762);
			}

			/// <summary>
			/// Adds one mood preference per reference with scores from 0 to 3. Entries scored 0 are
			/// still written.
			/// </summary>
			private void TuneContentScoreForMood(TunableTuple tuple)
			{
				var moodPreferenceList = tuple.Get<TunableList>("mood_preference");

				moodPreferenceList.TuneContentScoreValue(14632, 0);
				moodPreferenceList.TuneContentScoreValue(14633, 0);
				moodPreferenceList.TuneContentScoreValue(14634, 2);
				moodPreferenceList.TuneContentScoreValue(14635, 0);
				moodPreferenceList.TuneContentScoreValue(14636, 2);
				moodPreferenceList.TuneContentScoreValue(14637, 3);
				moodPreferenceList.TuneContentScoreValue(14638, 1);
				moodPreferenceList.TuneContentScoreValue(14639, 2);
				moodPreferenceList.TuneContentScoreValue(14640, 3);
				moodPreferenceList.TuneContentScoreValue(14641, 2);
				moodPreferenceList.TuneContentScoreValue(14642, 2);
				moodPreferenceList.TuneContentScoreValue(14643, 0);
				moodPreferenceList.TuneContentScoreValue(14644, 1);
				moodPreferenceList.TuneContentScoreValue(14645, 3);
				moodPreferenceList.TuneContentScoreValue(14646, 3);
			}

			/// <summary>
			/// No score is passed for any relationship bit, so every entry takes the helper's
			/// default. The blank lines only group the calls and change nothing.
			/// </summary>
			private void TuneContentScoreForRelationships(TunableTuple tuple)
			{
				var relationshipBitPreferenceList = tuple.Get<TunableList>("relationship_bit_preference");

				relationshipBitPreferenceList.TuneContentScoreValue(10150);

				relationshipBitPreferenceList.TuneContentScoreValue(15792);
				relationshipBitPreferenceList.TuneContentScoreValue(15794);
				relationshipBitPreferenceList.TuneContentScoreValue(15795);
				relationshipBitPreferenceList.TuneContentScoreValue(15796);
				relationshipBitPreferenceList.TuneContentScoreValue(15797);
				relationshipBitPreferenceList.TuneContentScoreValue(15798);
				relationshipBitPreferenceList.TuneContentScoreValue(15799);
				relationshipBitPreferenceList.TuneContentScoreValue(15800);
				relationshipBitPreferenceList.TuneContentScoreValue(15802);
				relationshipBitPreferenceList.TuneContentScoreValue(15811);
				relationshipBitPreferenceList.TuneContentScoreValue(15812);
				relationshipBitPreferenceList.TuneContentScoreValue(15814);
				relationshipBitPreferenceList.TuneContentScoreValue(15815);
				relationshipBitPreferenceList.TuneContentScoreValue(15816);
				relationshipBitPreferenceList.TuneContentScoreValue(15817);
				relationshipBitPreferenceList.TuneContentScoreValue(15822);
				relationshipBitPreferenceList.TuneContentScoreValue(15825);
				relationshipBitPreferenceList.TuneContentScoreValue(15828);
				relationshipBitPreferenceList.TuneContentScoreValue(15829);
				relationshipBitPreferenceList.TuneContentScoreValue(15830);
				relationshipBitPreferenceList.TuneContentScoreValue(15831);
				relationshipBitPreferenceList.TuneContentScoreValue(15832);
				relationshipBitPreferenceList.TuneContentScoreValue(15833);
				relationshipBitPreferenceList.TuneContentScoreValue(15834);
				relationshipBitPreferenceList.TuneContentScoreValue(15835);
				relationshipBitPreferenceList.TuneContentScoreValue(15836);
				relationshipBitPreferenceList.TuneContentScoreValue(15837);
				relationshipBitPreferenceList.TuneContentScoreValue(15838);
				relationshipBitPreferenceList.TuneContentScoreValue(15839);
				relationshipBitPreferenceList.TuneContentScoreValue(15840);
				relationshipBitPreferenceList.TuneContentScoreValue(15841);
				relationshipBitPreferenceList.TuneContentScoreValue(15842);
				relationshipBitPreferenceList.TuneContentScoreValue(15843);

				relationshipBitPreferenceList.TuneContentScoreValue(161909);
				relationshipBitPreferenceList.TuneContentScoreValue(161910);
				relationshipBitPreferenceList.TuneContentScoreValue(161911);
				relationshipBitPreferenceList.TuneContentScoreValue(161922);
				relationshipBitPreferenceList.TuneContentScoreValue(161923);
				relationshipBitPreferenceList.TuneContentScoreValue(161924);
				relationshipBitPreferenceList.TuneContentScoreValue(161930);
				relationshipBitPreferenceList.TuneContentScoreValue(161931);
				relationshipBitPreferenceList.TuneContentScoreValue(161932);
				relationshipBitPreferenceList.TuneContentScoreValue(161933);
				relationshipBitPreferenceList.TuneContentScoreValue(161934);
				relationshipBitPreferenceList.TuneContentScoreValue(161935);
				relationshipBitPreferenceList.TuneContentScoreValue(161968);
				relationshipBitPreferenceList.TuneContentScoreValue(161969);
				relationshipBitPreferenceList.TuneContentScoreValue(161970);
				relationshipBitPreferenceList.TuneContentScoreValue(161971);
				relationshipBitPreferenceList.TuneContentScoreValue(161972);
				relationshipBitPreferenceList.TuneContentScoreValue(161973);
				relationshipBitPreferenceList.TuneContentScoreValue(161974);
				relationshipBitPreferenceList.TuneContentScoreValue(161975);
				relationshipBitPreferenceList.TuneContentScoreValue(161976);
				relationshipBitPreferenceList.TuneContentScoreValue(161977);
				relationshipBitPreferenceList.TuneContentScoreValue(161978);
				relationshipBitPreferenceList.TuneContentScoreValue(161979);
				relationshipBitPreferenceList.TuneContentScoreValue(161980);
				relationshipBitPreferenceList.TuneContentScoreValue(161981);
				relationshipBitPreferenceList.TuneContentScoreValue(161982);
				relationshipBitPreferenceList.TuneContentScoreValue(161983);
				relationshipBitPreferenceList.TuneContentScoreValue(162482);

				relationshipBitPreferenceList.TuneContentScoreValue(26560);
				relationshipBitPreferenceList.TuneContentScoreValue(34619);
				relationshipBitPreferenceList.TuneContentScoreValue(75294);
				relationshipBitPreferenceList.TuneContentScoreValue(77585);
				relationshipBitPreferenceList.TuneContentScoreValue(77633);
				relationshipBitPreferenceList.TuneContentScoreValue(77634);
				relationshipBitPreferenceList.TuneContentScoreValue(77647);
				relationshipBitPreferenceList.TuneContentScoreValue(77648);

				relationshipBitPreferenceList.TuneContentScoreValue(8802);
				relationshipBitPreferenceList.TuneContentScoreValue(8805);
				relationshipBitPreferenceList.TuneContentScoreValue(8807);
				relationshipBitPreferenceList.TuneContentScoreValue(8808);
				relationshipBitPreferenceList.TuneContentScoreValue(8809);
				relationshipBitPreferenceList.TuneContentScoreValue(8812);
				relationshipBitPreferenceList.TuneContentScoreValue(8824);
				relationshipBitPreferenceList.TuneContentScoreValue(8826);
				relationshipBitPreferenceList.TuneContentScoreValue(8829);
				relationshipBitPreferenceList.TuneContentScoreValue(99429);

				relationshipBitPreferenceList.TuneContentScoreValue(9989);
			}

			/// <summary>
			/// Social-context preferences mix explicit scores from -15 to 15 with entries that use
			/// the helper default; for example 24085 gets 15 and 24080 gets -15.
			/// </summary>
			private void TuneContentScoreForSocialContext(TunableTuple tuple)
			{
				var socialContextPreferenceList = tuple.Get<TunableList>("social_context_preference");

				socialContextPreferenceList.TuneContentScoreValue(111600);
				socialContextPreferenceList.TuneContentScoreValue(111601);
				socialContextPreferenceList.TuneContentScoreValue(111602);
				socialContextPreferenceList.TuneContentScoreValue(24032, 10);
				socialContextPreferenceList.TuneContentScoreValue(24076, -10);
				socialContextPreferenceList.TuneContentScoreValue(24077, 3);
				socialContextPreferenceList.TuneContentScoreValue(24078);
				socialContextPreferenceList.TuneContentScoreValue(24079, 3);
				socialContextPreferenceList.TuneContentScoreValue(24080, -15);
				socialContextPreferenceList.TuneContentScoreValue(24081, 3);
				socialContextPreferenceList.TuneContentScoreValue(24082);
				socialContextPreferenceList.TuneContentScoreValue(24083);
				socialContextPreferenceList.TuneContentScoreValue(24085, 15);
				socialContextPreferenceList.TuneContentScoreValue(24086);
				socialContextPreferenceList.TuneContentScoreValue(24087);
				socialContextPreferenceList.TuneContentScoreValue(24088, -10);
				socialContextPreferenceList.TuneContentScoreValue(24089, 5);
				socialContextPreferenceList.TuneContentScoreValue(24090, 5);
			}

			/// <summary>
			/// Every trait preference uses the helper default except 27915, which gets 5.
			/// </summary>
			private void TuneContentScoreForTraits(TunableTuple tuple)
			{
				var traitPreferenceList = tuple.Get<TunableList>("trait_preference");

				traitPreferenceList.TuneContentScoreValue(102336);
				traitPreferenceList.TuneContentScoreValue(124879);
				traitPreferenceList.TuneContentScoreValue(125437);
				traitPreferenceList.TuneContentScoreValue(126088);
				traitPreferenceList.TuneContentScoreValue(131783);
				traitPreferenceList.TuneContentScoreValue(132589);
				traitPreferenceList.TuneContentScoreValue(132627);
				traitPreferenceList.TuneContentScoreValue(157978);
				traitPreferenceList.TuneContentScoreValue(157979);
				traitPreferenceList.TuneContentScoreValue(16823);
				traitPreferenceList.TuneContentScoreValue(16824);
				traitPreferenceList.TuneContentScoreValue(16826);
				traitPreferenceList.TuneContentScoreValue(16830);
				traitPreferenceList.TuneContentScoreValue(16832);
				traitPreferenceList.TuneContentScoreValue(16833);
				traitPreferenceList.TuneContentScoreValue(16836);
				traitPreferenceList.TuneContentScoreValue(16838);
				traitPreferenceList.TuneContentScoreValue(16841);
				traitPreferenceList.TuneContentScoreValue(16843);
				traitPreferenceList.TuneContentScoreValue(16844);
				traitPreferenceList.TuneContentScoreValue(16845);
				traitPreferenceList.TuneContentScoreValue(16848);
				traitPreferenceList.TuneContentScoreValue(16850);
				traitPreferenceList.TuneContentScoreValue(16857);
				traitPreferenceList.TuneContentScoreValue(16858);
				traitPreferenceList.TuneContentScoreValue(16860);
				traitPreferenceList.TuneContentScoreValue(27176);
				traitPreferenceList.TuneContentScoreValue(27419);
				traitPreferenceList.TuneContentScoreValue(27454);
				traitPreferenceList.TuneContentScoreValue(27913);
				traitPreferenceList.TuneContentScoreValue(27914);
				traitPreferenceList.TuneContentScoreValue(27915, 5);
				traitPreferenceList.TuneContentScoreValue(27916);
				traitPreferenceList.TuneContentScoreValue(27917);
				traitPreferenceList.TuneContentScoreValue(27918);
				traitPreferenceList.TuneContentScoreValue(29571);
				traitPreferenceList.TuneContentScoreValue(34316);
				traitPreferenceList.TuneContentScoreValue(34317);
				traitPreferenceList.TuneContentScoreValue(34318);
				traitPreferenceList.TuneContentScoreValue(34319);
				traitPreferenceList.TuneContentScoreValue(34320);
				traitPreferenceList.TuneContentScoreValue(9322);
				traitPreferenceList.TuneContentScoreValue(9332);
				traitPreferenceList.TuneContentScoreValue(9337);
				traitPreferenceList.TuneContentScoreValue(9599);
				traitPreferenceList.TuneContentScoreValue(9602);
				traitPreferenceList.TuneContentScoreValue(9604);
				traitPreferenceList.TuneContentScoreValue(9617);
				traitPreferenceList.TuneContentScoreValue(9620);
			}

			/// <summary>
			/// Builds the first tested outcome: one potential outcome reusing the fallback's
			/// success animations and continuation loop, with ExtremeSuccess loot, a weight of 3,
			/// and a score check on 24555 with threshold 15 and the helper's default comparison.
			/// </summary>
			private void TuneOutcome1ExtremeSuccess(TunableList outcomesList)
			{
				var outcome1General = outcomesList.Add<TunableTuple>();

				var outcome1Potential = outcome1General.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
				var outcome1 = outcome1Potential.Get<TunableTuple>("outcome");

				outcome1.TuneSimpleAnimation(Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("SuccessAnimation"), Compo.GetRefInt("TargetSuccessAnimation"));

				outcome1.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance");

				// This list differs from the fallback's: 11032 replaces 11036, and the order
				// changes.
				outcome1.TuneLootList(Compo, new string[]{ "10954", "11032", "24123", "36121", "109228", "104567", "165339" }, "ExtremeSuccess");

				foreach (var component in Compo.GetCollection("NextInteractions").GetAllCompos())
				{
					var basicExtra = outcome1.Get<TunableList>("continuation").Add<TunableTuple>();
					basicExtra.Set<TunableBasic>("affordance", component.GetObject("Value"));
					basicExtra.Set<TunableBasic>("actor", component.GetObject("Participant"));
					basicExtra.Set<TunableBasic>("target", component.GetObject("TargetParticipant"));
				}

				// Weights are set across the tested outcomes: 3 here, 2 and 1 for the two
				// failures, 999 for the social failure.
				outcome1Potential.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");

				var testGlobals = outcome1General.Get<TunableList>("tests").Add<TunableList>();
				testGlobals.TuneTestBasedScore(24555, 15);
			}

			/// <summary>
			/// Same shape as the first outcome, but with the failure animations, a loot list adding
			/// 11042, 24124 and 99714, the FAILURE result, weight 2 and a LESS_OR_EQUAL check
			/// against -10. No continuation is added, so Next Interactions reach only the fallback
			/// and the extreme success.
			/// </summary>
			private void TuneOutcome2SomewhatFailure(TunableList outcomesList)
			{
				var outcome2General = outcomesList.Add<TunableTuple>();

				var outcome2Potential = outcome2General.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
				var outcome2 = outcome2Potential.Get<TunableTuple>("outcome");

				outcome2.TuneSimpleAnimation(Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"), Compo.GetRefInt("TargetFailureAnimation"));

				outcome2.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance");

				outcome2.TuneLootList(Compo, new string[]{ "10954", "11042", "24124", "36121", "99714", "109228", "104567", "165339" }, "SomewhatFailure");

				outcome2.Set<TunableEnum>("outcome_result", "FAILURE");

				outcome2Potential.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");

				var testGlobals = outcome2General.Get<TunableList>("tests").Add<TunableList>();
				testGlobals.TuneTestBasedScore(24555, -10, "LESS_OR_EQUAL");
			}

			/// <summary>
			/// Matches the somewhat-failure outcome except for the ExtremeFailure flag, weight 1
			/// and a lower threshold of -20. A score of -25, for example, passes both this test and
			/// the -10 one, since -25 is at most -20 and at most -10.
			/// </summary>
			private void TuneOutcome3ExtremeFailure(TunableList outcomesList)
			{
				var outcome3General = outcomesList.Add<TunableTuple>();

				var outcome3Potential = outcome3General.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
				var outcome3 = outcome3Potential.Get<TunableTuple>("outcome");

				outcome3.TuneSimpleAnimation(Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"), Compo.GetRefInt("TargetFailureAnimation"));

				outcome3.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance");

				outcome3.TuneLootList(Compo, new string[]{ "10954", "11042", "24124", "36121", "99714", "109228", "104567", "165339" }, "ExtremeFailure");

				outcome3.Set<TunableEnum>("outcome_result", "FAILURE");

				outcome3Potential.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "1");

				var testGlobals = outcome3General.Get<TunableList>("tests").Add<TunableList>();
				testGlobals.TuneTestBasedScore(24555, -20, "LESS_OR_EQUAL");
			}

			/// <summary>
			/// Differs from the other tested outcomes: the target uses TargetBoredomAnimation, the
			/// loot list includes 31828, the weight is 999, an individual response adds reaction
			/// animations, and a test-set reference replaces the score test.
			/// </summary>
			private void TuneOutcome4SocialFailure(TunableList outcomesList)
			{
				var outcome4General = outcomesList.Add<TunableTuple>();

				var outcome4Potential = outcome4General.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
				var outcome4 = outcome4Potential.Get<TunableTuple>("outcome");

				outcome4.TuneSimpleAnimation(Compo.GetRefInt("BalloonCategory"), Compo.GetRefInt("FailureAnimation"), Compo.GetRefInt("TargetBoredomAnimation"));

				outcome4.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance");

				outcome4.TuneLootList(Compo, new string[]{ "36121", "11042", "10954", "31828", "109228", "104567", "165339" }, "BoredomFailure");

				outcome4.Set<TunableEnum>("outcome_result", "FAILURE");

				outcome4Potential.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "999");

				// Selects the enabled variant of response, then its individual form, and returns
				// its animations list for the two reactions below, one for the actor and one for
				// the listeners.
				var individualResponseAnimationList = outcome4.Get<TunableVariant>("response").SetVariant<TunableTuple>("enabled", "individual").Get<TunableList>("animations");

				individualResponseAnimationList.TuneReactionAnimation(28356, "Actor");
				individualResponseAnimationList.TuneReactionAnimation(28354, "Listeners");

				var testGlobals = outcome4General.Get<TunableList>("tests").Add<TunableList>();
				testGlobals.TuneTestSetRef(31850);
			}

			/// <summary>
			/// Global tests cover the whole interaction: a buff and a trait blacklist on TargetSim,
			/// a test-set reference, an interaction test for the actor with true for its flag, age
			/// checks on both sims, and the inherited met-status test.
			/// </summary>
			private void TuneTestConditions()
			{
				var testGlobals = Tuning.Get<TunableList>("test_globals");

				testGlobals.TuneBuffBlacklistTest(new string[] { "99711" }, "TargetSim");
				testGlobals.TuneTraitBlacklistTest(new string[] { "133798" }, "TargetSim");
				testGlobals.TuneTestSetRef(98923);
				testGlobals.TuneInteractionTest(new string[] { "106223" }, true, "Actor");
				// The first call uses the helper's default participant; the second repeats the
				// same five ages for TargetSim.
				testGlobals.TuneSimInfoTest(new string[] { "CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER" });
				testGlobals.TuneSimInfoTest(new string[] { "CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER" }, "TargetSim");
				TuneMetStatus(testGlobals);
			}
		}

		/// <summary>
		/// One item of the Next Interactions list. Its three keys are exactly the ones the export
		/// loops read with GetObject, so renaming one here needs the same change there.
		/// </summary>
		public class ContinuationValue : ListValueComponentPlug
		{
			protected override void OnSetup(PropSchema schema)
			{
				// Value is an interaction reference that builds automatically, choosing its plug
				// from the interaction dictionary.
				schema.Add(new RefSchemaItemCreator("Value") { ShouldAutoBuild = true, OptionKeyToPlugDictionary = ElementPlugGroups.InteractionDictionary });
				// The two participant items pass different first arguments, TargetSim here and
				// Actor below; their help text says an empty value lets the game decide.
				schema.Add(ParticipantUtil.CreateParticipantSchemaItem("TargetSim", "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
				schema.Add(ParticipantUtil.CreateParticipantSchemaItem("Actor", "TargetParticipant", "Target Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
			}
		}

		public override string Label { get; } = "Friendly Interaction";
		/// <summary>
		/// Loot added to this outcome type is built with LootValue, which gives each entry the five
		/// result flags.
		/// </summary>
		public override Type LootType { get; } = typeof(LootValue);
		/// <summary>
		/// Names the same five animation keys that OnSetup declares; the two lists have to be kept
		/// in step.
		/// </summary>
		protected override IEnumerable<string> ExtraPropsToBuildDeprecated { get; } = new string[]{ "SuccessAnimation", "FailureAnimation", "TargetSuccessAnimation", "TargetFailureAnimation", "TargetBoredomAnimation" };

		/// <summary>
		/// A new script is returned on every call; the component and parameter are not used here.
		/// </summary>
		public override ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		/// <summary>
		/// After the base schema, adds the five animation references, each with a preset default
		/// input, then the Next Interactions list.
		/// </summary>
		protected override void OnSetup(PropSchema schema)
		{
			base.OnSetup(schema);

			schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation)) { Label = "Success Animation", DefaultType = RefTypes.Input, DefaultInput = "11854 <<< Ask Question Success", PresetDir = "Animation" });
			schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation)) { Label = "Failure Animation", DefaultType = RefTypes.Input, DefaultInput = "11853 <<< Ask Question Failure", PresetDir = "Animation" });
			schema.Add(new RefSchemaItemCreator("TargetSuccessAnimation", typeof(Animation)) { Label = "Target Success Animation", DefaultType = RefTypes.Input, DefaultInput = "11881 <<< Positive", PresetDir = "Animation" });
			schema.Add(new RefSchemaItemCreator("TargetFailureAnimation", typeof(Animation)) { Label = "Target animation when the interaction fails normally", DefaultType = RefTypes.Input, DefaultInput = "11878 <<< Annoyed", PresetDir = "Animation" });
			schema.Add(new RefSchemaItemCreator("TargetBoredomAnimation", typeof(Animation)) { Label = "Target animation when the interaction fails due to social context", DefaultType = RefTypes.Input, DefaultInput = "11880 <<< Neutral; for some reason, EA interactions use a neutral animation for when an interaction fails due to a bad social context", PresetDir = "Animation" });

			// The list offers only the registered ContinuationValue item and builds automatically.
			// It is flagged hidden, yet the export script still reads it through the
			// NextInteractions key, so that key must not change.
			var continuationPlug = ListPlug.Create(new ContinuationValue[]{ CompoPlugReg.Get<ContinuationValue>() }, ElementPlugGroups.Interactions, new ListPlugBuildOptions() { ShouldAutoBuild = true, Label = "Next Interactions", HelpInfo = Constructor.HelpPages.HelpInfo.CreateSimple("The Sim will be pushed to another interaction once this one completes.") });
			continuationPlug.IsHidden = true;
			schema.Add("NextInteractions", continuationPlug);
		}
	}
}
