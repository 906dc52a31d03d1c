/*
 * Defines a friendly social-interaction template and the export script that turns one configured
 * component into tuning. The template side adds editor properties: five animation references on
 * the interaction and, through the nested loot type, five boolean flags, one per outcome kind.
 * GetExportScript hands back a BaseExportScript. Its Run calls the base run and then a fixed
 * series of tuning steps. Every step fetches a node from the shared Tuning tree and appends
 * entries through the tuning helper classes. The outcome steps also read animation references and
 * loot flags back from Compo, so the keys used here must match the keys the schemas add.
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
using StandardContent.SocialInteractions.Templates.Bases;
using StandardContent.Utilities;
using System;
using System.Collections.Generic;

namespace StandardContent.SocialInteractions.Templates
{
	[AcceptedByElement(typeof(SocialInteraction))]
	public class FriendlySocialInteraction : SocialTemplate
	{
		public FriendlySocialInteraction()
        {
        }

		public override string Label { get; } = "Friendly Interaction";

		public override Type LootType { get; } = typeof(LootValue);

		/// <summary>
		/// Holds the same five keys that SetupSchema adds as animation references. Both sides are
		/// plain strings, so renaming a property means changing it here and in the matching
		/// schema.Add call.
		/// </summary>
		protected override IEnumerable<string> ExtraPropsToBuild { get; } = new[]
		{
			"SuccessAnimation", "FailureAnimation", "TargetSuccessAnimation", "TargetFailureAnimation",
			"TargetBoredomAnimation"
		};

		/// <summary>
		/// The base schema is set up first, then five animation references typed to
		/// Animations.Animation are added. Each one takes the default reference type, a fixed
		/// default input text and the "Animation" preset directory.
		/// </summary>
		protected override void SetupSchema(PropSchema schema)
		{
			base.SetupSchema(schema);
			// Read back by the fallback outcome and by the extreme-success outcome, together with
			// TargetSuccessAnimation.
			schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animations.Animation))
			{
				Label = "Success Animation", DefaultType = RefTypes.Default, DefaultInput = "11854 <<< Ask Question Success", PresetDir = "Animation"
			});
			// Shared by all three failure outcomes as the actor animation; only the target
			// animation differs among them.
			schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animations.Animation))
			{
				Label = "Failure Animation", DefaultType = RefTypes.Default, DefaultInput = "11853 <<< Ask Question Failure", PresetDir = "Animation"
			});
			schema.Add(new RefSchemaItemCreator("TargetSuccessAnimation", typeof(Animations.Animation))
			{
				Label = "Target Success Animation", DefaultType = RefTypes.Default, DefaultInput = "11881 <<< Positive", PresetDir = "Animation"
			});
			// Used as the target animation by the somewhat-failure and extreme-failure outcomes.
			schema.Add(new RefSchemaItemCreator("TargetFailureAnimation", typeof(Animations.Animation))
			{
				Label = "Target animation when the interaction fails normally", DefaultType = RefTypes.Default, DefaultInput = "11878 <<< Annoyed", PresetDir = "Animation"
			});
			// Used only by the social-context failure outcome, which pairs it with
			// FailureAnimation for the actor.
			schema.Add(new RefSchemaItemCreator("TargetBoredomAnimation", typeof(Animations.Animation))
			{
				Label = "Target animation when the interaction fails due to social context", DefaultType = RefTypes.Default, DefaultInput = "11880 <<< Neutral; for some reason, EA interactions use a neutral animation for when an interaction fails due to a bad social context", PresetDir = "Animation"
			});
		}

		/// <summary>
		/// Loot schema named by LootType. Each flag key here is passed by name to TuneLootList in
		/// one outcome method: "SomewhatSuccess" in the fallback outcome, and the other four in the
		/// four tested outcomes.
		/// </summary>
		public class LootValue : SocialLootValue
		{
			protected override void SetupSchema(PropSchema schema)
			{
				base.SetupSchema(schema);
				// The two success flags default to true and the three failure flags default to
				// false. A fresh component therefore passes true only for the fallback and
				// extreme-success loot lists.
				schema.Add("ExtremeSuccess", BooleanPlug.CreateSimple("Run if the interaction is very successful", true));
				schema.Add("SomewhatSuccess", BooleanPlug.CreateSimple("Run if the interaction is somewhat successful", true));
				schema.Add("SomewhatFailure", BooleanPlug.CreateSimple("Run if the interaction somewhat fails", false));
				schema.Add("ExtremeFailure", BooleanPlug.CreateSimple("Run if the interaction badly fails", false));
				schema.Add("BoredomFailure", BooleanPlug.CreateSimple("Run if the interaction fails due to a negative social context (worst type of failure)", false));
			}
		}

		/// <summary>
		/// The component and parameter are ignored; each call returns a new, stateless script
		/// instance.
		/// </summary>
		public override ExportScript GetExportScript(Component component, object parameter = null) => new BaseExportScript();

        public class BaseExportScript : SocialExportScript
		{
			public override IEnumerable<string> CategoryTags { get; } = new string[]
			{
				"Interaction_Friendly", "Interaction_Chat", "Interaction_Mixer", "Interaction_All", "Interaction_SocialAll",
				"Interaction_SocialMixer", "Interaction_Social_Contagious", "Interaction_Skill_Child_Social"
			};

			public override ulong PieMenuCategory { get; } = 15507;

			public override string QueueIcon { get; } = "2f7d0004:00000000:8baf7893abd95bda";

			/// <summary>
			/// The base run executes before any tuning here. After that the steps run in a fixed
			/// order, and each one appends to its own tuning list, so reordering calls only changes
			/// the order of entries within those lists.
			/// </summary>
			protected override void Run()
			{
				base.Run();
				TuneStaticCommodities();
				TuneBasicExtras();
				TuneContentScore();
				TuneOutcome();
				// The sub-action weight is written as the string "2"; every tunable value in this
				// script is passed as text, not as a number.
				Tuning.Get<TunableTuple>("sub_action").Set<TunableBasic>("base_weight", "2");
				TuneAutonomyTestConditions();
				TuneTestConditions();
				AddToSnippet(0x5FBC, 0x27F76);
            }

			/// <summary>
			/// Appends two separate inner test lists to "test_autonomous". Each gets two test-set
			/// references, and the second reference, 0x87B1, is repeated in both lists.
			/// </summary>
			protected void TuneAutonomyTestConditions()
			{
				var testList = Tuning.Get<TunableList>("test_autonomous");
				var testSet1 = testList.Add<TunableList>();
				TestConTuningUtil.TuneTestSetRef(testSet1, 0x7976);
				TestConTuningUtil.TuneTestSetRef(testSet1, 0x87B1);
				var testSet2 = testList.Add<TunableList>();
				TestConTuningUtil.TuneTestSetRef(testSet2, 0x1EFBB);
				TestConTuningUtil.TuneTestSetRef(testSet2, 0x87B1);
            }

			/// <summary>
			/// Appends four entries to "basic_extras": two loot entries, the second with repeat
			/// set, then the same broadcaster id twice. The second broadcaster call passes
			/// "TargetSim" as an extra argument.
			/// </summary>
			protected void TuneBasicExtras()
			{
				var tune = Tuning.Get<TunableList>("basic_extras");
                InteractionTuningUtil.TuneBasicExtrasLoot(tune, 0x27B63);
				InteractionTuningUtil.TuneBasicExtrasLoot(tune, 0x286F5, repeat:true);
				InteractionTuningUtil.TuneBasicExtrasBroadcaster(tune, 0x1EA01);
				InteractionTuningUtil.TuneBasicExtrasBroadcaster(tune, 0x1EA01, "TargetSim");
			}

			/// <summary>
			/// Switches "content_score" to its "enabled" variant and works on the tuple it returns.
			/// It sets a base score of "5", passes 60, 60 and -4 to the front-page cooldown helper,
			/// then fills the four preference lists in order.
			/// </summary>
			protected void TuneContentScore()
			{
				var content = Tuning.SetVariant<TunableTuple>("content_score", "enabled");
				content.Set<TunableBasic>("base_score", "5");
				InteractionTuningUtil.TuneFrontPageCooldown(content, 60, 60, -4);
				TuneContentScoreForMood(content);
				TuneContentScoreForRelationships(content);
				TuneContentScoreForSocialContext(content);
				TuneContentScoreForTraits(content);
            }

			/// <summary>
			/// Builds the "test_based" outcome variant: one fallback outcome, then four tested
			/// outcomes appended in call order. The fallback uses the success animations, sends the
			/// same event as the tested outcomes and passes the "SomewhatSuccess" flag. It sets no
			/// outcome_result and no weight.
			/// </summary>
			protected void TuneOutcome()
			{
				var outcome = Tuning.SetVariant<TunableTuple>("outcome", "test_based");
                var basicOutcome = outcome.Get<TunableList>("fallback_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");
                InteractionTuningUtil.TuneSimpleAnimation(basicOutcome, Compo.GetReferenceUInt64Value("BalloonCategory"),
					Compo.GetReferenceUInt64Value("SuccessAnimation"),
					Compo.GetReferenceUInt64Value("TargetSuccessAnimation"));
                basicOutcome.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance");
                InteractionTuningUtil.TuneLootList(basicOutcome, Compo, new[]
				{
					"11036", "24123", "36121", "10954", "109228", "104567", "165339"
				}, "SomewhatSuccess");

				// Each method below appends exactly one entry with one potential outcome. Their
				// call order is the order of the entries in "tested_outcomes".
				var outcomesList = outcome.Get<TunableList>("tested_outcomes");
				TuneOutcome1ExtremeSuccess(outcomesList);
				TuneOutcome2SomewhatFailure(outcomesList);
				TuneOutcome3ExtremeFailure(outcomesList);
				TuneOutcome4SocialFailure(outcomesList);
            }

			/// <summary>
			/// Appends two static-commodity entries, with the values 2 and 0.
			/// </summary>
			protected void TuneStaticCommodities()
			{
				var tune = Tuning.Get<TunableList>("_static_commodities");
                InteractionTuningUtil.TuneStaticCommodity(tune, 0x1D725, 2);
                InteractionTuningUtil.TuneStaticCommodity(tune, 0x2163A, 0);
            }

			/// <summary>
			/// Adds fifteen consecutive ids, 0x3928 through 0x3936, with scores from 0 to 3. Ids
			/// scored 0 are still listed explicitly.
			/// </summary>
			private void TuneContentScoreForMood(TunableTuple tuple)
			{
				var tune = tuple.Get<TunableList>("mood_preference");
                InteractionTuningUtil.TuneContentScoreValue(tune, 0x3928, 0);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3929, 0);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x392A, 2);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x392B, 0);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x392C, 2);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x392D, 3);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x392E, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x392F, 2);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3930, 3);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3931, 2);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3932, 2);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3933, 0);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3934, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3935, 3);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3936, 3);
			}

			/// <summary>
			/// Every relationship-bit entry is given the same score of 1, so the list only decides
			/// which ids are present, not how they are weighted against each other.
			/// </summary>
			private void TuneContentScoreForRelationships(TunableTuple tuple)
			{
				var tune = tuple.Get<TunableList>("relationship_bit_preference");
                InteractionTuningUtil.TuneContentScoreValue(tune, 0x27A6, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DB0, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DB2, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DB3, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DB4, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DB5, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DB6, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DB7, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DB8, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DBA, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DC3, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DC4, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DC6, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DC7, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DC8, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DC9, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DCE, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DD1, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DD4, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DD5, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DD6, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DD7, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DD8, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DD9, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DDA, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DDB, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DDC, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DDD, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DDE, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DDF, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DE0, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DE1, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DE2, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x3DE3, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x27875, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x27876, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x27877, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x27882, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x27883, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x27884, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2788A, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2788B, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2788C, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2788D, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2788E, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2788F, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278B0, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278B1, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278B2, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278B3, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278B4, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278B5, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278B6, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278B7, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278B8, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278B9, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278BA, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278BB, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278BC, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278BD, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278BE, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x278BF, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x27AB2, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x67C0, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x873B, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x1261E, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x12F11, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x12F41, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x12F42, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x12F4F, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x12F50, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2262, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2265, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2267, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2268, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2269, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x226C, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2278, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x227A, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x227D, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x18465, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2705, 1);
			}

			/// <summary>
			/// The only preference list with negative scores. Values range from -15 for 0x5E10 to
			/// 15 for 0x5E15, and 0x5E0C and 0x5E18 get -10.
			/// </summary>
			private void TuneContentScoreForSocialContext(TunableTuple tuple)
			{
				var tune = tuple.Get<TunableList>("social_context_preference");
                InteractionTuningUtil.TuneContentScoreValue(tune, 0x1B3F0, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x1B3F1, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x1B3F2, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5DE0, 10);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E0C, -10);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E0D, 3);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E0E, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E0F, 3);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E10, -15);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E11, 3);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E12, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E13, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E15, 15);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E16, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E17, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E18, -10);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E19, 5);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x5E1A, 5);
			}

			/// <summary>
			/// All trait entries score 1 except 0x6D0B, which scores 5.
			/// </summary>
			private void TuneContentScoreForTraits(TunableTuple tuple)
			{
				var tune = tuple.Get<TunableList>("trait_preference");
                InteractionTuningUtil.TuneContentScoreValue(tune, 0x18FC0, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x1E7CF, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x1E9FD, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x1EC88, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x202C7, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x205ED, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x20613, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2691A, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2691B, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41B7, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41B8, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41BA, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41BE, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41C0, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41C1, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41C4, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41C6, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41C9, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41CB, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41CC, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41CD, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41D0, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41D2, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41D9, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41DA, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x41DC, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x6A28, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x6B1B, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x6B3E, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x6D09, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x6D0A, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x6D0B, 5);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x6D0C, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x6D0D, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x6D0E, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x7383, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x860C, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x860D, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x860E, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x860F, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x8610, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x246A, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2474, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2479, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x257F, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2582, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2584, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2591, 1);
				InteractionTuningUtil.TuneContentScoreValue(tune, 0x2594, 1);
			}

			/// <summary>
			/// The only tested outcome that does not set outcome_result. It uses the success
			/// animations and the "ExtremeSuccess" flag, has weight "3", and its test list holds a
			/// score test on 0x5FEB with the value 15 and no comparison argument.
			/// </summary>
			private void TuneOutcome1ExtremeSuccess(TunableList outcomesList)
			{
				var defaultOutcome = outcomesList.Add<TunableTuple>();
				var defaultOutcomePotential = defaultOutcome.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
				var outcome = defaultOutcomePotential.Get<TunableTuple>("outcome");
				InteractionTuningUtil.TuneSimpleAnimation(outcome, Compo.GetReferenceUInt64Value("BalloonCategory"),
					Compo.GetReferenceUInt64Value("SuccessAnimation"),
					Compo.GetReferenceUInt64Value("TargetSuccessAnimation"));
				outcome.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance");
				InteractionTuningUtil.TuneLootList(outcome, Compo, new[]
				{
					"10954", "11032", "24123", "36121", "109228", "104567", "165339"
				}, "ExtremeSuccess");
				defaultOutcomePotential.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");

				var conList = defaultOutcome.Get<TunableList>("tests").Add<TunableList>();
				TestConTuningUtil.TuneTestBasedScore(conList, 0x5FEB, 15);
			}

			/// <summary>
			/// Failure outcome with weight "2". Its test compares score 0x5FEB with -10 using
			/// LESS_OR_EQUAL. For example, a score of -15 satisfies this test, since -15 &lt;= -10,
			/// but not the -20 test of the next outcome.
			/// </summary>
			private void TuneOutcome2SomewhatFailure(TunableList outcomesList)
			{
				var defaultOutcome = outcomesList.Add<TunableTuple>();
				var defaultOutcomePotential = defaultOutcome.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
				var outcome = defaultOutcomePotential.Get<TunableTuple>("outcome");
				InteractionTuningUtil.TuneSimpleAnimation(outcome, Compo.GetReferenceUInt64Value("BalloonCategory"),
					Compo.GetReferenceUInt64Value("FailureAnimation"),
					Compo.GetReferenceUInt64Value("TargetFailureAnimation"));
				outcome.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance");
				// Same loot ids as the extreme-failure outcome; the two differ only in the flag
				// key passed, the weight and the test threshold.
				InteractionTuningUtil.TuneLootList(outcome, Compo, new[]
				{
					"10954", "11042", "24124", "36121", "99714", "109228", "104567", "165339"
				}, "SomewhatFailure");
				outcome.Set<TunableEnum>("outcome_result", "FAILURE");
				defaultOutcomePotential.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");

				var conList = defaultOutcome.Get<TunableList>("tests").Add<TunableList>();
				TestConTuningUtil.TuneTestBasedScore(conList, 0x5FEB, -10, "LESS_OR_EQUAL");
			}

			/// <summary>
			/// Failure outcome with weight "1" and a LESS_OR_EQUAL threshold of -20. Any score that
			/// passes this test, such as -25, also satisfies the -10 test above.
			/// </summary>
			private void TuneOutcome3ExtremeFailure(TunableList outcomesList)
			{
				var defaultOutcome = outcomesList.Add<TunableTuple>();
				var defaultOutcomePotential = defaultOutcome.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
				var outcome = defaultOutcomePotential.Get<TunableTuple>("outcome");
				InteractionTuningUtil.TuneSimpleAnimation(outcome, Compo.GetReferenceUInt64Value("BalloonCategory"),
					Compo.GetReferenceUInt64Value("FailureAnimation"),
					Compo.GetReferenceUInt64Value("TargetFailureAnimation"));
				outcome.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance");
				InteractionTuningUtil.TuneLootList(outcome, Compo, new[]
				{
					"10954", "11042", "24124", "36121", "99714", "109228", "104567", "165339"
				}, "ExtremeFailure");
				outcome.Set<TunableEnum>("outcome_result", "FAILURE");
				defaultOutcomePotential.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "1");

				var conList = defaultOutcome.Get<TunableList>("tests").Add<TunableList>();
				TestConTuningUtil.TuneTestBasedScore(conList, 0x5FEB, -20, "LESS_OR_EQUAL");
			}

			/// <summary>
			/// Failure outcome with weight "999". Unlike the others it uses TargetBoredomAnimation
			/// for the target, adds an individual response with two reaction animations, and tests
			/// a test-set reference instead of a score threshold.
			/// </summary>
			private void TuneOutcome4SocialFailure(TunableList outcomesList)
			{
				var defaultOutcome = outcomesList.Add<TunableTuple>();
				var defaultOutcomePotential = defaultOutcome.Get<TunableList>("potential_outcomes").Add<TunableTuple>();
				var outcome = defaultOutcomePotential.Get<TunableTuple>("outcome");
				InteractionTuningUtil.TuneSimpleAnimation(outcome, Compo.GetReferenceUInt64Value("BalloonCategory"),
					Compo.GetReferenceUInt64Value("FailureAnimation"),
					Compo.GetReferenceUInt64Value("TargetBoredomAnimation"));
				outcome.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance");
				InteractionTuningUtil.TuneLootList(outcome, Compo, new[]
				{
					"36121", "11042", "10954", "31828", "109228", "104567", "165339"
				}, "BoredomFailure");
				outcome.Set<TunableEnum>("outcome_result", "FAILURE");
				defaultOutcomePotential.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "999");

				// Setting the response variant to "enabled" and its inner variant to "individual"
				// yields the list that receives one reaction animation for "Actor" and one for
				// "Listeners".
				var animations = outcome.Get<TunableVariant>("response").SetVariant<TunableTuple>("enabled", "individual").Get<TunableList>("animations");
				InteractionTuningUtil.TuneReactionAnimation(animations, 0x6EC4, "Actor");
				InteractionTuningUtil.TuneReactionAnimation(animations, 0x6EC2, "Listeners");

				var conList = defaultOutcome.Get<TunableList>("tests").Add<TunableList>();
				TestConTuningUtil.TuneTestSetRef(conList, 0x7C6A);
			}

			/// <summary>
			/// Appends global tests in order: buff and trait blacklists checked on TargetSim, a
			/// test-set reference, an interaction test for Actor with its flag set to true, and the
			/// same five-age sim-info test twice. The first of these age tests uses the helper's
			/// default subject and the second uses TargetSim. The met-status tuning comes last.
			/// </summary>
			private void TuneTestConditions()
			{
				var testGlobals = Tuning.Get<TunableList>("test_globals");
				TestConTuningUtil.TuneBuffBlacklistTest(testGlobals, new[] { "99711" }, "TargetSim");
				TestConTuningUtil.TuneTraitBlacklistTest(testGlobals, new[] { "133798" }, "TargetSim");
				TestConTuningUtil.TuneTestSetRef(testGlobals, 0x1826B);
				TestConTuningUtil.TuneInteractionTest(testGlobals, new[] { "106223" }, true, "Actor");
				TestConTuningUtil.TuneSimInfoTest(testGlobals, new[]
				{
					"CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER"
				});
				TestConTuningUtil.TuneSimInfoTest(testGlobals, new[]
				{
					"CHILD", "TEEN", "YOUNGADULT", "ADULT", "ELDER"
				}, "TargetSim");
				TuneMetStatus(testGlobals);
			}

		}
	}
}
