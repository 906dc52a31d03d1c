/*
 * Defines a social interaction template for jokes. It adds its own editor fields and, on export,
 * writes a fixed set of tuning values. The schema adds two animation references and an IsJoke
 * flag, and the nested LootValue adds five per-outcome flags. The export script reads these back
 * through Compo using the same string keys, so renaming a key in one place needs the same change
 * in the other. GetExportScript returns a BaseExportScript, whose Run fills the tuning tree in a
 * fixed sequence: commodities, extras, content score, outcomes, sub-action weight, autonomy tests,
 * global tests and a snippet entry.
 */
using StandardContent.SocialInteractions.Templates.Bases;
using System;
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Scripts.Tags;
using Constructor.Tuning;
using Constructor.Components;
using StandardContent.Utilities;
using StandardContent.Animations;
namespace StandardContent.SocialInteractions.Templates {
	/// <summary>
	/// The attribute limits this template to the SocialInteraction element. The class adds its
	/// fields and export steps on top of SocialTemplate.
	/// </summary>
	[AcceptedByElement(typeof(SocialInteraction))]
	public class FunnySocialInteraction : SocialTemplate {
		public override string Label { get; } = "Funny Interaction";
		/// <summary>
		/// LootType points at the nested LootValue, so this template's loot entries carry its five
		/// outcome flags in addition to the SocialLootValue fields.
		/// </summary>
		public override Type LootType { get; } = typeof( LootValue );

		/// <summary>
		/// Names the two animation references added in SetupSchema. The strings must match those
		/// schema keys exactly, and they are also the keys read during export.
		/// </summary>
		protected override IEnumerable<string> ExtraPropsToBuild { get; } = new string[] {
			"SuccessAnimation", "FailureAnimation"
		};

		/// <summary>
		/// Calls the base setup first, then appends this template's three fields. BalloonCategory,
		/// which the export reads for every outcome, is not added here.
		/// </summary>
		protected override void SetupSchema( PropSchema schema ) {
			base.SetupSchema( schema );
			// Both animation references use FOLLOW_DEFAULT with a preset text input and browse the
			// Animation preset folder. Export reads them back as UInt64 values through
			// GetReferenceUInt64Value.
			schema.Add( new RefSchemaItemCreator( "SuccessAnimation", typeof( Animation ) ) {Label = "Success Animation", DefaultType = RefTypes.FOLLOW_DEFAULT, DefaultInput = "11845 <<< Tell Joke Success", PresetDir = "Animation"} );
			schema.Add( new RefSchemaItemCreator( "FailureAnimation", typeof( Animation ) ) {Label = "Failure Animation", DefaultType = RefTypes.FOLLOW_DEFAULT, DefaultInput = "11844 <<< Tell Joke Failure", PresetDir = "Animation"} );
			// IsJoke defaults to false. Only when it is set does TuneExtraCategoryTags add the
			// Interaction_Joke tag.
			schema.Add( "IsJoke", BooleanPlug.CreateSimple( "Count Towards \"Tell Joke\" Goals", false ) );
		}

		/// <summary>
		/// Ignores both arguments and returns a new BaseExportScript on every call, so all export
		/// behaviour lives in that nested class.
		/// </summary>
		public override ExportScript GetExportScript( Component component, object parameter = null ) {
			return new BaseExportScript();
		}

		/// <summary>
		/// Adds five flags to the base loot fields, one per outcome branch. Each key is the last
		/// argument of one TuneLootList call: SomewhatSuccess for the fallback outcome, and the
		/// other four for the tested outcomes.
		/// </summary>
		public class LootValue : SocialLootValue {
			protected override void SetupSchema( PropSchema schema ) {
				base.SetupSchema( schema );
				// By default the two success flags are true and the three failure flags are false.
				schema.Add( "ExtremeSuccess", BooleanPlug.CreateSimple( "Run if the interaction is very successful", true ) );
				schema.Add( "SomewhatSuccess", BooleanPlug.CreateSimple( "Run if the interaction is somewhat successful", true ) );
				schema.Add( "SomewhatFailure", BooleanPlug.CreateSimple( "Run if the interaction somewhat fails", false ) );
				schema.Add( "ExtremeFailure", BooleanPlug.CreateSimple( "Run if the interaction badly fails", false ) );
				// BoredomFailure pairs with TuneOutcome4SocialFailure, the branch gated by test
				// set 31850 and given weight 999.
				schema.Add( "BoredomFailure", BooleanPlug.CreateSimple( "Run if the interaction fails due to a negative social context (worst type of failure)", false ) );
			}
		}

		/// <summary>
		/// Builds the exported tuning. Run is the entry point, and each Tune method writes one
		/// region of the Tuning tree, creating lists, tuples and variants through Get, Add and
		/// SetVariant.
		/// </summary>
		protected class BaseExportScript : SocialExportScript {

			/// <summary>
			/// Nine fixed category tags. TuneExtraCategoryTags may append Interaction_Joke to the
			/// extra tag list.
			/// </summary>
			public override IEnumerable<string> CategoryTags { get; } = new string[] {
				"Interaction_Chat",
				"Interaction_Funny",
				"Interaction_Mixer",
				"Interaction_All",
				"Interaction_SocialAll",
				"Interaction_SocialMixer",
				"Interaction_Social_Contagious",
				"Interaction_Skill_Child_Social",
				"Interaction_Party",
			};
			/// <summary>
			/// The pie menu category and queue icon are constants, identical for every component
			/// that uses this template.
			/// </summary>
			public override ulong PieMenuCategory { get; } = 15508ul;
			public override string QueueIcon { get; } = "2f7d0004:00000000:4b90d2a210f78639";

			/// <summary>
			/// base.Run comes first; then each Tune step fills its own key of the tuning tree.
			/// TuneExtraCategoryTags is not called here, only overridden.
			/// </summary>
			protected override void Run() {
				base.Run();
				TuneStaticCommodities();
				TuneBasicExtras();
				TuneContentScore();
				TuneOutcome();
				// base_weight is written as the string "2". Tunable values are passed as text
				// throughout this class, numbers included.
				Tuning.Get<TunableTuple>( "sub_action" ).Set<TunableBasic>( "base_weight", "2" );
				TuneAutonomyTestConditions();
				TuneTestConditions();
				// Registers the interaction with the inherited AddToSnippet, passing two fixed
				// ids.
				AddToSnippet( 24509ul, 163704ul );
			}
			/// <summary>
			/// Keeps the base tags and appends Interaction_Joke only when the component's IsJoke
			/// flag is true. With the default of false, nothing is added.
			/// </summary>
			protected override void TuneExtraCategoryTags( TunableList list ) {
				base.TuneExtraCategoryTags( list );
				if( Compo.GetBoolValue( "IsJoke" ) ) {
					list.Add<TunableBasic>( "Interaction_Joke" );
				}
			}
			/// <summary>
			/// Each Add&lt;TunableList&gt;() on test_autonomous starts a separate group of tests,
			/// giving four groups: test sets 31100 and 34737; a buff whitelist of 136654 alone;
			/// test sets 126907 and 34737; and a buff whitelist of 134572 with test set 34737.
			/// Passing a test to a different group variable changes which tests share a group.
			/// </summary>
			protected void TuneAutonomyTestConditions() {
				var test_autonomous = Tuning.Get<TunableList>( "test_autonomous" );
				var autoTestTraits = test_autonomous.Add<TunableList>();
				TestConTuningUtil.TuneTestSetRef( autoTestTraits, 31100ul );
				TestConTuningUtil.TuneTestSetRef( autoTestTraits, 34737ul );
				// This group holds only the whitelist. Unlike the other three groups, it gets no
				// 34737 test set.
				TestConTuningUtil.TuneBuffWhitelistTest( test_autonomous.Add<TunableList>(), new string[] { "136654" } );
				var autoTestSpouse = test_autonomous.Add<TunableList>();
				TestConTuningUtil.TuneTestSetRef( autoTestSpouse, 126907ul );
				TestConTuningUtil.TuneTestSetRef( autoTestSpouse, 34737ul );
				var autoTestFriendsSim = test_autonomous.Add<TunableList>();
				TestConTuningUtil.TuneBuffWhitelistTest( autoTestFriendsSim, new string[] { "134572" } );
				TestConTuningUtil.TuneTestSetRef( autoTestFriendsSim, 34737ul );
			}
			/// <summary>
			/// Appends six entries in order. First come two loots whose third argument differs
			/// (false, then true). Next is the same broadcaster, once for the default participant
			/// and once for TargetSim. Last are two loots that use the helper's default third
			/// argument.
			/// </summary>
			protected void TuneBasicExtras() {
				var basic_extras = Tuning.Get<TunableList>( "basic_extras" );
				InteractionTuningUtil.TuneBasicExtrasLoot( basic_extras, 162659ul, false );
				InteractionTuningUtil.TuneBasicExtrasLoot( basic_extras, 165621ul, true );
				InteractionTuningUtil.TuneBasicExtrasBroadcaster( basic_extras, 125441ul );
				InteractionTuningUtil.TuneBasicExtrasBroadcaster( basic_extras, 125441ul, "TargetSim" );
				InteractionTuningUtil.TuneBasicExtrasLoot( basic_extras, 195995ul );
				InteractionTuningUtil.TuneBasicExtrasLoot( basic_extras, 199466ul );
			}
			/// <summary>
			/// Switches content_score to its enabled variant with a base score of "1" and adds a
			/// front-page cooldown of (60, 60, -4). It then passes the same tuple to the five
			/// preference helpers, each of which fills its own list.
			/// </summary>
			protected void TuneContentScore() {
				var content_score = Tuning.SetVariant<TunableTuple>( "content_score", "enabled" );
				content_score.Set<TunableBasic>( "base_score", "1" );
				InteractionTuningUtil.TuneFrontPageCooldown( content_score, 60, 60, -4 );
				TuneContentScoreForBuffs( content_score );
				TuneContentScoreForMood( content_score );
				TuneContentScoreForRelationships( content_score );
				TuneContentScoreForSocialContext( content_score );
				TuneContentScoreForTraits( content_score );
			}
			/// <summary>
			/// Switches outcome to the test_based variant. It builds one fallback outcome, then
			/// appends four tested outcomes in the order extreme success, somewhat failure, extreme
			/// failure, social failure. The list order follows the call order below.
			/// </summary>
			protected void TuneOutcome() {
				var outcomes_varient = Tuning.SetVariant<TunableTuple>( "outcome", "test_based" );
				var outcome_fallback = outcomes_varient.Get<TunableList>( "fallback_outcomes" )
					.Add<TunableTuple>().Get<TunableTuple>( "outcome" );
				// The fallback plays SuccessAnimation and, unlike the three failure branches, sets
				// no outcome_result.
				InteractionTuningUtil.TuneSimpleAnimation( outcome_fallback, Compo.GetReferenceUInt64Value( "BalloonCategory" ), Compo.GetReferenceUInt64Value( "SuccessAnimation" ) );
				outcome_fallback.Get<TunableList>( "events_to_send" ).Add<TunableBasic>( "actorCareer_PrePerformance_Funny" );
				// The same eleven loot ids appear in TuneOutcome1ExtremeSuccess; only the flag key
				// differs, SomewhatSuccess here and ExtremeSuccess there. The two arrays are
				// separate copies, so a change to one does not reach the other.
				InteractionTuningUtil.TuneLootList( outcome_fallback, Compo, new string[] {
					"10954",
					"39109",
					"36121",
					"11036",
					"31828",
					"11080",
					"24121",
					"23800",
					"37839",
					"104567",
					"165502"
				}, "SomewhatSuccess" );

				var tested_outcomes = outcomes_varient.Get<TunableList>( "tested_outcomes" );
				TuneOutcome1ExtremeSuccess( tested_outcomes );
				TuneOutcome2SomewhatFailure( tested_outcomes );
				TuneOutcome3ExtremeFailure( tested_outcomes );
				TuneOutcome4SocialFailure( tested_outcomes );
			}
			/// <summary>
			/// Appends three static commodity entries with the fixed values 4, 2 and 100.
			/// </summary>
			protected void TuneStaticCommodities() {
				var static_commodities = Tuning.Get<TunableList>( "_static_commodities" );
				InteractionTuningUtil.TuneStaticCommodity( static_commodities, 137859ul, 4 );
				InteractionTuningUtil.TuneStaticCommodity( static_commodities, 120613ul, 2 );
				InteractionTuningUtil.TuneStaticCommodity( static_commodities, 134723ul, 100 );
			}

			/// <summary>
			/// A single buff preference, 134572, scored 10. The same id is whitelisted in the
			/// fourth autonomy test group.
			/// </summary>
			private void TuneContentScoreForBuffs( TunableTuple tuple ) {
				var buff = tuple.Get<TunableList>( "buff_preference" );
				InteractionTuningUtil.TuneContentScoreValue( buff, 134572ul, 10 );
			}
			/// <summary>
			/// Scores the fifteen consecutive mood ids from 14632 to 14646. Scores range from -5
			/// (14635) to 5 (14642), and zero scores are written explicitly rather than skipped.
			/// </summary>
			private void TuneContentScoreForMood( TunableTuple tuple ) {
				var mood = tuple.Get<TunableList>( "mood_preference" );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14632ul, 0 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14633ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14634ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14635ul, -5 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14636ul, 2 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14637ul, 0 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14638ul, 2 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14639ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14640ul, 4 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14641ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14642ul, 5 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14643ul, 0 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14644ul, 3 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14645ul, 0 );
				InteractionTuningUtil.TuneContentScoreValue( mood, 14646ul, 0 );
			}
			/// <summary>
			/// Eighty-two relationship entries, not in numeric order. Seven score 3 (15794, 15795,
			/// 15797 through 15800, and 75294) and the rest score 1.
			/// </summary>
			private void TuneContentScoreForRelationships( TunableTuple tuple ) {
				var relationship = tuple.Get<TunableList>( "relationship_bit_preference" );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 10150ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15792ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15794ul, 3 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15795ul, 3 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15796ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15797ul, 3 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15798ul, 3 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15799ul, 3 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15800ul, 3 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15802ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15811ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15812ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15814ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15815ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15816ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15817ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15822ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15825ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15828ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15829ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15830ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15831ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15832ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15833ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15834ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15835ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15836ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15837ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15838ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15839ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15840ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15841ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15842ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 15843ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161909ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161910ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161911ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161922ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161923ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161924ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161930ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161931ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161932ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161933ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161934ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161935ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161968ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161969ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161970ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161971ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161972ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161973ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161974ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161975ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161976ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161977ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161978ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161979ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161980ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161981ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161982ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 161983ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 162482ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 26560ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 34619ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 75294ul, 3 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 77585ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 77633ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 77634ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 77647ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 77648ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 8802ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 8805ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 8807ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 8808ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 8809ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 8812ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 8824ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 8826ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 8829ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 99429ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( relationship, 9989ul, 1 );
			}
			/// <summary>
			/// Eighteen social context entries. The largest scores are 13 for 24079, 10 for 24077,
			/// 7 for 24085 and 5 for 24032. Next come 3 for 24086 and 24087, and every other entry
			/// scores 1.
			/// </summary>
			private void TuneContentScoreForSocialContext( TunableTuple tuple ) {
				var social_context = tuple.Get<TunableList>( "social_context_preference" );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 111600ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 111601ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 111602ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24032ul, 5 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24076ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24077ul, 10 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24078ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24079ul, 13 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24080ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24081ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24082ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24083ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24085ul, 7 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24086ul, 3 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24087ul, 3 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24088ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24089ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( social_context, 24090ul, 1 );
			}
			/// <summary>
			/// Forty-nine trait entries. Three score -4 (16836, 16857, 9332), 9337 scores 4, and
			/// the rest score 1.
			/// </summary>
			private void TuneContentScoreForTraits( TunableTuple tuple ) {
				var trait = tuple.Get<TunableList>( "trait_preference" );
				InteractionTuningUtil.TuneContentScoreValue( trait, 102336ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 124879ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 125437ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 126088ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 131783ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 132589ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 132627ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 157978ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 157979ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16823ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16824ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16826ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16830ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16832ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16833ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16836ul, -4 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16838ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16841ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16843ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16844ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16845ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16848ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16850ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16857ul, -4 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16858ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 16860ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 27176ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 27419ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 27454ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 27913ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 27914ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 27915ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 27916ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 27917ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 27918ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 29571ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 34316ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 34317ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 34318ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 34319ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 34320ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 9322ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 9332ul, -4 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 9337ul, 4 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 9599ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 9602ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 9604ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 9617ul, 1 );
				InteractionTuningUtil.TuneContentScoreValue( trait, 9620ul, 1 );
			}
			/// <summary>
			/// Each tested outcome is a new list entry holding one potential outcome and one test
			/// group. This branch plays the success animation and uses the ExtremeSuccess loot
			/// flag.
			/// </summary>
			private void TuneOutcome1ExtremeSuccess( TunableList outcomesList ) {
				var outcome = outcomesList.Add<TunableTuple>();
				var outcome_possible = outcome.Get<TunableList>( "potential_outcomes" )
					.Add<TunableTuple>().Get<TunableTuple>( "outcome" );
				InteractionTuningUtil.TuneSimpleAnimation( outcome_possible, Compo.GetReferenceUInt64Value( "BalloonCategory" ), Compo.GetReferenceUInt64Value( "SuccessAnimation" ) );
				outcome_possible.Get<TunableList>( "events_to_send" ).Add<TunableBasic>( "actorCareer_PrePerformance_Funny" );
				InteractionTuningUtil.TuneLootList( outcome_possible, Compo, new string[] {
					"10954",
					"39109",
					"36121",
					"11036",
					"31828",
					"11080",
					"24121",
					"23800",
					"37839",
					"104567",
					"165502"
				}, "ExtremeSuccess" );
				// Score test on 24570 against 40 using the helper's default comparison, unlike the
				// LESS_OR_EQUAL passed in the failure branches.
				TestConTuningUtil.TuneTestBasedScore( outcome.Get<TunableList>( "tests" ).Add<TunableList>(), 24570ul, 40 );
			}

			/// <summary>
			/// Plays the failure animation and uses a ten-id loot list that differs from the
			/// success list and is keyed SomewhatFailure.
			/// </summary>
			private void TuneOutcome2SomewhatFailure( TunableList outcomesList ) {
				var outcome = outcomesList.Add<TunableTuple>();
				var outcome_possible = outcome.Get<TunableList>( "potential_outcomes" )
					.Add<TunableTuple>().Get<TunableTuple>( "outcome" );
				InteractionTuningUtil.TuneSimpleAnimation( outcome_possible, Compo.GetReferenceUInt64Value( "BalloonCategory" ), Compo.GetReferenceUInt64Value( "FailureAnimation" ) );
				outcome_possible.Get<TunableList>( "events_to_send" ).Add<TunableBasic>( "actorCareer_PrePerformance_Funny" );
				InteractionTuningUtil.TuneLootList( outcome_possible, Compo, new string[] {
					"10954",
					"39109",
					"36121",
					"24122",
					"31828",
					"37832",
					"38109",
					"38110",
					"11042",
					"104567"
				}, "SomewhatFailure" );
				// outcome_result is set to FAILURE after the loot list. The success branch and the
				// fallback leave it unset.
				outcome_possible.Set<TunableEnum>( "outcome_result", "FAILURE" );
				// The ranges overlap with the next branch. A value of -10 passes both this
				// "LESS_OR_EQUAL 5" test and the "LESS_OR_EQUAL -5" test in
				// TuneOutcome3ExtremeFailure, while 0 passes only this one.
				TestConTuningUtil.TuneTestBasedScore( outcome.Get<TunableList>( "tests" ).Add<TunableList>(), 24570ul, 5, "LESS_OR_EQUAL" );
			}
			/// <summary>
			/// Uses the same animation and loot ids as the somewhat failure branch. Only the flag
			/// key, ExtremeFailure, and the threshold, -5, differ.
			/// </summary>
			private void TuneOutcome3ExtremeFailure( TunableList outcomesList ) {
				var outcome = outcomesList.Add<TunableTuple>();
				var outcome_possible = outcome.Get<TunableList>( "potential_outcomes" )
					.Add<TunableTuple>().Get<TunableTuple>( "outcome" );
				InteractionTuningUtil.TuneSimpleAnimation( outcome_possible, Compo.GetReferenceUInt64Value( "BalloonCategory" ), Compo.GetReferenceUInt64Value( "FailureAnimation" ) );
				outcome_possible.Get<TunableList>( "events_to_send" ).Add<TunableBasic>( "actorCareer_PrePerformance_Funny" );
				InteractionTuningUtil.TuneLootList( outcome_possible, Compo, new string[] {
					"10954",
					"39109",
					"36121",
					"24122",
					"31828",
					"37832",
					"38109",
					"38110",
					"11042",
					"104567"
				}, "ExtremeFailure" );
				outcome_possible.Set<TunableEnum>( "outcome_result", "FAILURE" );
				TestConTuningUtil.TuneTestBasedScore( outcome.Get<TunableList>( "tests" ).Add<TunableList>(), 24570ul, -5, "LESS_OR_EQUAL" );
			}
			/// <summary>
			/// Unlike the other branches, keeps the potential-outcome entry itself, because its
			/// weight tuple is a sibling of outcome. Its loot list has six ids keyed
			/// BoredomFailure.
			/// </summary>
			private void TuneOutcome4SocialFailure( TunableList outcomesList ) {
				var outcome = outcomesList.Add<TunableTuple>();
				var outcome_possible = outcome.Get<TunableList>( "potential_outcomes" )
					.Add<TunableTuple>();
				var outcome_possible_success = outcome_possible.Get<TunableTuple>( "outcome" );
				InteractionTuningUtil.TuneSimpleAnimation( outcome_possible_success, Compo.GetReferenceUInt64Value( "BalloonCategory" ), Compo.GetReferenceUInt64Value( "FailureAnimation" ) );
				outcome_possible_success.Get<TunableList>( "events_to_send" ).Add<TunableBasic>( "actorCareer_PrePerformance_Funny" );
				InteractionTuningUtil.TuneLootList( outcome_possible_success, Compo, new string[] {
					"36121",
					"10954",
					"23796",
					"31828",
					"11042",
					"104567"
				}, "BoredomFailure" );
				outcome_possible_success.Set<TunableEnum>( "outcome_result", "FAILURE" );
				// The weight's base_value is the string "999". No other branch in this class sets
				// a weight.
				outcome_possible.Get<TunableTuple>( "weight" ).Set<TunableBasic>( "base_value", "999" );
				// Setting response to enabled/individual yields the animations list. That list
				// gets one reaction animation for Actor (28356) and one for Listeners (28354).
				var success_weighted_list = outcome_possible_success.Get<TunableVariant>( "response" )
					.SetVariant<TunableTuple>( "enabled", "individual" ).Get<TunableList>( "animations" );
				InteractionTuningUtil.TuneReactionAnimation( success_weighted_list, 28356ul, "Actor" );
				InteractionTuningUtil.TuneReactionAnimation( success_weighted_list, 28354ul, "Listeners" );
				// Gated by test set 31850 rather than by the 24570 score test that the other three
				// branches use.
				TestConTuningUtil.TuneTestSetRef( outcome.Get<TunableList>( "tests" ).Add<TunableList>(), 31850ul );
			}
			/// <summary>
			/// Appends global tests, all into test_globals: a buff blacklist and a trait blacklist
			/// on TargetSim, a test set reference, a positive interaction test, age tests for the
			/// default participant and for TargetSim, and finally the inherited met-status test.
			/// </summary>
			private void TuneTestConditions() {
				var test_globals = Tuning.Get<TunableList>( "test_globals" );
				TestConTuningUtil.TuneBuffBlacklistTest( test_globals, new string[] { "99711" }, "TargetSim" );
				TestConTuningUtil.TuneTraitBlacklistTest( test_globals, new string[] { "133798" }, "TargetSim" );
				// The leading zero has no effect: C# has no octal literals, so this is the decimal
				// value 98923.
				TestConTuningUtil.TuneTestSetRef( test_globals, 098923ul );
				TestConTuningUtil.TuneInteractionTest( test_globals, new string[] { "106223" }, isPositive: true );
				var ages = new string[] {
					"CHILD",
					"TEEN",
					"YOUNGADULT",
					"ADULT",
					"ELDER",
				};
				// The same five-age array is passed for both participants, so each is checked
				// against the same ages.
				TestConTuningUtil.TuneSimInfoTest( test_globals, ages );
				TestConTuningUtil.TuneSimInfoTest( test_globals, ages, "TargetSim" );
				TuneMetStatus( test_globals );
			}
		}
	}
}
