/*
 * Builds the tuning for a fight social outcome by writing a tree of tunable nodes.
 * FightSocialInteraction adds three animation reference properties to the component schema and
 * hands out a BaseExportScript. That script's Run calls a fixed series of Tune methods, and each
 * one appends lists, tuples and variants under named keys of the shared Tuning root. The methods
 * read the component through PropGetter using the property names the schema registers. They also
 * pass loot flag names that LootValue declares as boolean plugs. Entries are appended in call
 * order, so the order of calls sets the order of entries in each exported list.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using StandardContent.Shared.Utilities;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.Animations;
using StandardContent.Interactions.Social.Templates.Bases;
using Constructor.Components;
using Constructor.Attributes;

namespace StandardContent.Interactions.Social.Templates {

	/// <summary>
	/// This outcome template holds no state of its own. It contributes three animation properties
	/// from OnSetup, the tuning written by BaseExportScript, and LootValue as the loot type users
	/// attach to it.
	/// </summary>
	[AcceptedByElement( typeof( SocialInteraction ), 0 )]
	public class FightSocialInteraction : SocialOutcome {

		public override string Label {
			get;
		} = "Fight Interaction";

		/// <summary>
		/// Points loot at the nested LootValue, so loot attached here carries its five boolean
		/// flags. Those flag names are the same strings that TuneOutcome and its two helpers pass
		/// as the last argument to InteractionTuningUtil.TuneLootList.
		/// </summary>
		public override Type LootType {
			get;
		} = typeof( LootValue );

		/// <summary>
		/// These three names match the reference properties added in OnSetup. The export script
		/// reads those properties back by the same strings, so keep all three places in step when
		/// an animation is renamed or added.
		/// </summary>
		protected override IEnumerable<string> ExtraPropsToBuildDeprecated {
			get;
		} = new string[] {
			"LoopingAnimation",
			"SuccessAnimation",
			"FailureAnimation"
		};

		/// <summary>
		/// Ignores both the component and the parameter and builds a fresh BaseExportScript on each
		/// call. No tuning state carries over from one export to the next.
		/// </summary>
		public override ExportScript GetExportScript( Component component, object parameter = null ) {
			return new BaseExportScript();
		}

		protected override void OnSetup( PropSchema schema ) {
			// Base setup runs first, so the inherited properties are in the schema before the
			// animation references join them.
			base.OnSetup( schema );
			// Each reference is typed to Animation and defaults to an input value, with the preset
			// directory "Animation". TuneBasicExtras reads this one with PropGetter.GetObject as
			// the looping content's animation factory.
			schema.Add( new RefSchemaItemCreator( "LoopingAnimation", typeof( Animation ) ) {
				Label = "Looping Animation",
				DefaultType = RefTypes.Input,
				DefaultInput = "11971 <<< Fisticuffs",
				PresetDir = "Animation"
			} );
			// Read as an int through PropGetter.GetRefInt by the success fallback, the brawl
			// outcome and the club gathering success outcome.
			schema.Add( new RefSchemaItemCreator( "SuccessAnimation", typeof( Animation ) ) {
				Label = "Success Animation",
				DefaultType = RefTypes.Input,
				DefaultInput = "11972 <<< Fisticuffs Success",
				PresetDir = "Animation"
			} );
			// Read as an int through PropGetter.GetRefInt by the failure fallback and the club
			// gathering failure outcome.
			schema.Add( new RefSchemaItemCreator( "FailureAnimation", typeof( Animation ) ) {
				Label = "Failure Animation",
				DefaultType = RefTypes.Input,
				DefaultInput = "11970 <<< Fisticuffs Failure",
				PresetDir = "Animation"
			} );
		}

		/// <summary>
		/// The fixed property overrides give the base SocialExportScript its availability score
		/// resource, category tags, pie menu category, queue icon, skill and skill effectiveness.
		/// Run writes everything else. The protected and private Tune helpers all write into the
		/// shared Tuning root and read the component through Compo. In this class they are called
		/// only from Run, after base.Run.
		/// </summary>
		protected class BaseExportScript : SocialExportScript {

			public override string AvailabilityScoreResource {
				get;
			} = "24573";

			/// <summary>
			/// Ten tags, handed over as plain strings. Nothing in this class checks their spelling,
			/// so a typo would be exported as written.
			/// </summary>
			public override IEnumerable<string> CategoryTags {
				get;
			} = new string[] {
				"Interaction_Chat",
				"Interaction_Mean",
				"Interaction_Mixer",
				"Interaction_All",
				"Interaction_SocialAll",
				"Interaction_SocialMixer",
				"Interaction_Social_Contagious",
				"Interaction_Skill_Child_Social",
				"Interaction_TransferFireleafRash",
				"Interaction_Social_Touching"
			};

			public override ulong PieMenuCategory {
				get;
			} = 15509ul;

			public override string QueueIcon {
				get;
			} = "2f7d0004:00000000:3d35761f11f0418c";

			public override ulong Skill {
				get;
			} = 16707ul;

			public override string SkillEffectiveness {
				get;
			} = "STANDARD";

			/// <summary>
			/// Entries are added in call order. Reordering steps that append to the same list would
			/// reorder what gets exported.
			/// </summary>
			protected override void Run() {
				// Runs the shared social setup before any fight-specific edit, so every change
				// below is made on top of what the base writes.
				base.Run();
				Tuning.Set<TunableVariant>( "_cancelable_by_user", "prohibit_cancelation" );
				// Within this class each Tune helper works under its own top-level keys:
				// _static_commodities, basic_content and basic_extras, content_score, outcome,
				// provided_template_affordances, test_autonomous and test_globals. None of them
				// appends to a list another helper fills, so their order here only decides the
				// order of edits under different keys.
				TuneStaticCommodities();
				// Appends a single enum to appropriateness_tags rather than replacing the list, so
				// any tags already present stay in place.
				Tuning.Get<TunableList>( "appropriateness_tags" ).Add<TunableEnum>( "Appropriateness_Touching" );
				TuneBasicExtras();
				TuneContentScore();
				TuneOutcome();
				Tuning.Get<TunableTuple>( "sub_action" ).Set<TunableBasic>( "base_weight", "10" );
				TuneDiscipline();
				TuneAutonomyTestConditions();
				TuneTestConditions();
				AddToSnippet( 24506ul, 163721ul );
				// Enables display_name_wrappers and appends exactly one wrapper tuple, held in
				// spam2. Its test list is filled through tun below, and its wrapper string is set
				// on the same tuple at the end of Run.
				TunableTuple spam2 = Tuning
					.Set<TunableVariant>( "display_name_wrappers", "enabled" )
					.Get<TunableTuple>( "enabled" )
					.Get<TunableList>( "wrappers" )
					.Add<TunableTuple>();
				// tun is the wrapper's test list. Each Add<TunableList> on it opens a new group,
				// and each variant added into a group is one test of that group. Two groups are
				// built here, tun93 and tun95. They share two tests: a bare
				// sim_info_gameplay_options variant and the blacklist of trait 200510.
				TunableList tun = spam2
					.Get<TunableList>( "test" );
				TunableList tun93 = tun
					.Add<TunableList>();
				// Only selects the sim_info_gameplay_options branch. No field under it is set,
				// here or in the second group.
				tun93
					.Add<TunableVariant>( "sim_info_gameplay_options" );
				// Relationship test: required_relationship_bits uses match_any with the single bit
				// 193944, the subject list holds Actor, and the target_sim list holds TargetSim.
				TunableTuple spam3 = tun93
					.Add<TunableVariant>( "relationship" )
					.Get<TunableTuple>( "relationship" );
				spam3
					.Get<TunableTuple>( "required_relationship_bits" )
					.Get<TunableList>( "match_any" )
					.Add<TunableBasic>( "193944" );
				spam3
					.Get<TunableList>( "subject" )
					.Add<TunableEnum>( "Actor" );
				spam3
					.Get<TunableList>( "target_sim" )
					.Add<TunableEnum>( "TargetSim" );
				tun93
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "200510" );
				// The second group replaces the relationship test with a bucks_perks_test on perk
				// 193738. Its gameplay-options test and its trait-200510 blacklist repeat the
				// first group's.
				TunableList tun95 = tun
					.Add<TunableList>();
				tun95
					.Add<TunableVariant>( "sim_info_gameplay_options" );
				tun95
					.Add<TunableVariant>( "bucks_perks_test" )
					.Get<TunableTuple>( "bucks_perks_test" )
					.Set<TunableBasic>( "bucks_perk", "193738" );
				tun95
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "200510" );
				// The wrapper string goes on spam2, the same tuple whose test list was just built.
				spam2
					.Set<TunableBasic>( "wrapper", "0xD20B3C9B" );
			}

			/// <summary>
			/// Fills test_autonomous with six groups: tun96, an unnamed buff group, tun102, tun109,
			/// tun112 and tun113. Each group is a list of tests. Several ids here are also weighted
			/// in TuneContentScore, so change both together. Moods 14640 and 14638 score -5 in
			/// mood_preference, the tun109 buffs appear in buff_preference, and trait 27915 scores
			/// -3 in trait_preference.
			/// </summary>
			protected void TuneAutonomyTestConditions() {
				TunableList tun94 = Tuning
					.Get<TunableList>( "test_autonomous" );
				TunableList tun96 = tun94
					.Add<TunableList>();
				// Two mood tests, each with disallow set to True. The first names mood 14640 and
				// the second names 14638; both of these moods carry -5 in mood_preference.
				TunableTuple spam4 = tun96
					.Add<TunableVariant>( "mood" )
					.Get<TunableTuple>( "mood" );
				spam4
					.Set<TunableBasic>( "disallow", "True" );
				spam4
					.Set<TunableBasic>( "mood", "14640" );
				TunableTuple spam5 = tun96
					.Add<TunableVariant>( "mood" )
					.Get<TunableTuple>( "mood" );
				spam5
					.Set<TunableBasic>( "disallow", "True" );
				spam5
					.Set<TunableBasic>( "mood", "14638" );
				// Two test_set_reference tests follow. Test set 34737 is referenced again in
				// tun102, so both groups rely on it.
				tun96
					.Add<TunableVariant>( "test_set_reference" )
					.Set<TunableBasic>( "test_set_reference", "27920" );
				tun96
					.Add<TunableVariant>( "test_set_reference" )
					.Set<TunableBasic>( "test_set_reference", "34737" );
				// This trait test blacklists 27915 with subject Actor. The same trait is scored -3
				// in trait_preference.
				TunableTuple spam10 = tun96
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" );
				spam10
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "27915" );
				spam10
					.Set<TunableEnum>( "subject", "Actor" );
				// Only selects the appropriateness branch and sets nothing under it. tun102 ends
				// the same way.
				tun96
					.Add<TunableVariant>( "appropriateness" );
				// The second group holds a single test: a buff whitelist with one id, 136652.
				tun94
					.Add<TunableList>()
					.Add<TunableVariant>( "buff" )
					.Get<TunableTuple>( "buff" )
					.Set<TunableVariant>( "whitelist", "enabled" )
					.Get<TunableList>( "enabled" )
					.Add<TunableBasic>( "136652" );
				// The third group holds two test set references, 126907 and the shared 34737, and
				// then an appropriateness test.
				TunableList tun102 = tun94
					.Add<TunableList>();
				tun102
					.Add<TunableVariant>( "test_set_reference" )
					.Set<TunableBasic>( "test_set_reference", "126907" );
				tun102
					.Add<TunableVariant>( "test_set_reference" )
					.Set<TunableBasic>( "test_set_reference", "34737" );
				tun102
					.Add<TunableVariant>( "appropriateness" );
				// tun109 is the enabled list of a single buff whitelist, so its three ids belong
				// to one test. They are the first three keys of buff_preference, where 163773
				// scores 10 and 164898 and 168261 score 15.
				TunableList tun109 = tun94
					.Add<TunableList>()
					.Add<TunableVariant>( "buff" )
					.Get<TunableTuple>( "buff" )
					.Set<TunableVariant>( "whitelist", "enabled" )
					.Get<TunableList>( "enabled" );
				tun109
					.Add<TunableBasic>( "164898" );
				tun109
					.Add<TunableBasic>( "163773" );
				tun109
					.Add<TunableBasic>( "168261" );
				// tun112 holds two buff tests with the same whitelist id, 145018. The first leaves
				// subject unset and the second sets subject to TargetSim.
				TunableList tun112 = tun94
					.Add<TunableList>();
				tun112
					.Add<TunableVariant>( "buff" )
					.Get<TunableTuple>( "buff" )
					.Set<TunableVariant>( "whitelist", "enabled" )
					.Get<TunableList>( "enabled" )
					.Add<TunableBasic>( "145018" );
				TunableTuple spam6 = tun112
					.Add<TunableVariant>( "buff" )
					.Get<TunableTuple>( "buff" );
				spam6
					.Set<TunableEnum>( "subject", "TargetSim" );
				spam6
					.Set<TunableVariant>( "whitelist", "enabled" )
					.Get<TunableList>( "enabled" )
					.Add<TunableBasic>( "145018" );
				// tun113 pairs a statistic test with an age test. Stat 161616 must be present and
				// compare LESS against -35. For example, a value of -40 meets the threshold and
				// -30 does not. The sim_info ages list names TEEN and CHILD. TuneBasicExtras
				// lowers this same stat through its periodic change.
				TunableList tun113 = tun94
					.Add<TunableList>();
				TunableTuple spam7 = tun113
					.Add<TunableVariant>( "statistic" )
					.Get<TunableTuple>( "statistic" );
				spam7
					.Set<TunableBasic>( "must_have_stat", "True" );
				spam7
					.Set<TunableBasic>( "stat", "161616" );
				// Setting threshold to value_threshold returns the variant. Get then reaches that
				// branch's tuple, where comparison and value are written.
				TunableTuple spam8 = spam7
					.Set<TunableVariant>( "threshold", "value_threshold" )
					.Get<TunableTuple>( "value_threshold" );
				spam8
					.Set<TunableEnum>( "comparison", "LESS" );
				spam8
					.Set<TunableBasic>( "value", "-35" );
				TunableList tun114 = tun113
					.Add<TunableVariant>( "sim_info" )
					.Get<TunableTuple>( "sim_info" )
					.Set<TunableVariant>( "ages", "specified" )
					.Get<TunableList>( "specified" );
				tun114
					.Add<TunableEnum>( "TEEN" );
				tun114
					.Add<TunableEnum>( "CHILD" );
			}

			/// <summary>
			/// Fills two areas of Tuning. basic_content is switched to looping_animation with a
			/// timed exit and a periodic stat change. basic_extras receives fourteen entries in
			/// this order: loot, notification, notification, audio sting, broadcaster, audio sting,
			/// three loots, buff, broadcaster, loot, buff, broadcaster.
			/// </summary>
			protected void TuneBasicExtras() {
				TunableTuple spam9 = Tuning
					.Set<TunableVariant>( "basic_content", "looping_animation" )
					.Get<TunableTuple>( "looping_animation" );
				// The animation factory is read from the component's LoopingAnimation property
				// through PropGetter.GetObject, with true as the third argument. The property name
				// must match the one OnSetup registers.
				spam9
					.Get<TunableTuple>( "animation_ref" )
					.Set<TunableBasic>( "factory", PropGetter.GetObject( Compo, "LoopingAnimation", true ) );
				// Adds one literal conditional action with a time_based condition and the action
				// EXIT_NATURALLY. min_time and max_time are both 12, so the window is a single
				// value rather than a range.
				TunableTuple spam10 = spam9
					.Get<TunableList>( "conditional_actions" )
					.Add<TunableVariant>( "literal" )
					.Get<TunableTuple>( "literal" );
				TunableTuple spam11 = spam10
					.Get<TunableList>( "conditions" )
					.Add<TunableVariant>( "time_based" )
					.Get<TunableTuple>( "time_based" );
				spam11
					.Set<TunableBasic>( "max_time", "12" );
				spam11
					.Set<TunableBasic>( "min_time", "12" );
				spam10
					.Set<TunableEnum>( "interaction_action", "EXIT_NATURALLY" );
				// Enables periodic_stat_change with one statistic_change on stat 161616. It uses
				// amount -0.06031746 and sets advertise to False. Its tests list is one group
				// holding a sim_info test whose specified ages list only TEEN. This is the stat
				// that a tun113 autonomy test compares LESS against -35.
				TunableTuple spam12 = spam9
					.Set<TunableVariant>( "periodic_stat_change", "enabled" )
					.Get<TunableTuple>( "enabled" )
					.Get<TunableList>( "operations" )
					.Add<TunableVariant>( "statistic_change" )
					.Get<TunableTuple>( "statistic_change" );
				spam12
					.Set<TunableBasic>( "advertise", "False" );
				spam12
					.Set<TunableBasic>( "amount", "-0.06031746" );
				spam12
					.Set<TunableBasic>( "stat", "161616" );
				spam12
					.Get<TunableList>( "tests" )
					.Add<TunableList>()
					.Add<TunableVariant>( "sim_info" )
					.Get<TunableTuple>( "sim_info" )
					.Set<TunableVariant>( "ages", "specified" )
					.Get<TunableList>( "specified" )
					.Add<TunableEnum>( "TEEN" );
				// tun74 is basic_extras. Every extra below is appended to it in call order, so
				// moving a block changes its position in the exported list.
				TunableList tun74 = Tuning
					.Get<TunableList>( "basic_extras" );
				// This first loot, 162659, sets no timing. The two notifications, both audio
				// stings and the later 165621 loot are each set to at_beginning.
				tun74
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" )
					.Add<TunableBasic>( "162659" );
				// The first notification uses a tested dialog with two records, each a literal
				// item plus its own test list. Its timing is written on spam13 only after both
				// records are built.
				TunableTuple spam13 = tun74
					.Add<TunableVariant>( "notification" )
					.Get<TunableTuple>( "notification" );
				TunableList tun83 = spam13
					.Set<TunableVariant>( "dialog", "tested" )
					.Get<TunableTuple>( "tested" )
					.Get<TunableList>( "records" );
				TunableTuple spam14 = tun83
					.Add<TunableTuple>();
				// Item layout, repeated in every record below: an enabled audio sting with a fixed
				// audio key, an icon on the participant branch, a secondary icon whose
				// participant_type lists TargetSim, a single text key and the SPECIAL_MOMENT
				// visual type. Only the text key differs between records.
				TunableTuple spam15 = spam14
					.Set<TunableVariant>( "item", "literal" )
					.Get<TunableTuple>( "literal" );
				spam15
					.Set<TunableVariant>( "audio_sting", "enabled" )
					.Get<TunableTuple>( "enabled" )
					.Set<TunableBasic>( "audio", "39b2aa4a:00000000:4ff5444df03530b2" );
				spam15
					.Set<TunableVariant>( "icon", "enabled" )
					.Set<TunableVariant>( "enabled", "participant" );
				spam15
					.Set<TunableVariant>( "secondary_icon", "enabled" )
					.Set<TunableVariant>( "enabled", "participant" )
					.Get<TunableTuple>( "participant" )
					.Get<TunableList>( "participant_type" )
					.Add<TunableEnum>( "TargetSim" );
				spam15
					.Set<TunableVariant>( "text", "single" )
					.Set<TunableBasic>( "single", "0x519C48FC" );
				spam15
					.Set<TunableEnum>( "visual_type", "SPECIAL_MOMENT" );
				// The first record's tests are two groups keyed on trait 101391. In tun95 a trait
				// test with no subject blacklists it and a TargetSim trait test whitelists it. In
				// tun97 the same no-subject blacklist is paired with a sim_info npc test on
				// TargetSim, whose enabled field is set to True.
				TunableList tun84 = spam14
					.Get<TunableList>( "tests" );
				TunableList tun95 = tun84
					.Add<TunableList>();
				tun95
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "101391" );
				TunableTuple spam17 = tun95
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" );
				spam17
					.Set<TunableEnum>( "subject", "TargetSim" );
				spam17
					.Get<TunableList>( "whitelist_traits" )
					.Add<TunableBasic>( "101391" );
				TunableList tun97 = tun84
					.Add<TunableList>();
				tun97
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "101391" );
				TunableTuple spam18 = tun97
					.Add<TunableVariant>( "sim_info" )
					.Get<TunableTuple>( "sim_info" );
				spam18
					.Set<TunableVariant>( "npc", "enabled" )
					.Set<TunableBasic>( "enabled", "True" );
				spam18
					.Set<TunableEnum>( "who", "TargetSim" );
				TunableTuple spam19 = tun83
					.Add<TunableTuple>();
				TunableTuple spam20 = spam19
					.Set<TunableVariant>( "item", "literal" )
					.Get<TunableTuple>( "literal" );
				spam20
					.Set<TunableVariant>( "audio_sting", "enabled" )
					.Get<TunableTuple>( "enabled" )
					.Set<TunableBasic>( "audio", "39b2aa4a:00000000:4ff5444df03530b2" );
				spam20
					.Set<TunableVariant>( "icon", "enabled" )
					.Set<TunableVariant>( "enabled", "participant" );
				spam20
					.Set<TunableVariant>( "secondary_icon", "enabled" )
					.Set<TunableVariant>( "enabled", "participant" )
					.Get<TunableTuple>( "participant" )
					.Get<TunableList>( "participant_type" )
					.Add<TunableEnum>( "TargetSim" );
				spam20
					.Set<TunableVariant>( "text", "single" )
					.Set<TunableBasic>( "single", "0x1417F192" );
				spam20
					.Set<TunableEnum>( "visual_type", "SPECIAL_MOMENT" );
				// The second record's single group, tun98, blacklists trait 101391 both with no
				// subject and for TargetSim. It adds a sim_info npc test on TargetSim that selects
				// the enabled branch but, unlike the other records, writes no enabled field under
				// it.
				TunableList tun85 = spam19
					.Get<TunableList>( "tests" );
				TunableList tun98 = tun85
					.Add<TunableList>();
				tun98
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "101391" );
				TunableTuple spam22 = tun98
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" );
				spam22
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "101391" );
				spam22
					.Set<TunableEnum>( "subject", "TargetSim" );
				TunableTuple spam23 = tun98
					.Add<TunableVariant>( "sim_info" )
					.Get<TunableTuple>( "sim_info" );
				spam23
					.Set<TunableVariant>( "npc", "enabled" );
				spam23
					.Set<TunableEnum>( "who", "TargetSim" );
				spam13
					.Set<TunableVariant>( "timing", "at_beginning" );
				// The second notification has the same item layout with text key 0x332843D2 and
				// sets recipient_subject to TargetSim. Its single record has two groups. tun87
				// whitelists trait 101391 with no subject and blacklists it for TargetSim. tun88
				// pairs a TargetSim npc test, enabled True, with the same TargetSim blacklist.
				TunableTuple spam80 = tun74
					.Add<TunableVariant>( "notification" )
					.Get<TunableTuple>( "notification" );
				TunableTuple spam81 = spam80
					.Set<TunableVariant>( "dialog", "tested" )
					.Get<TunableTuple>( "tested" )
					.Get<TunableList>( "records" )
					.Add<TunableTuple>();
				TunableTuple spam82 = spam81
					.Set<TunableVariant>( "item", "literal" )
					.Get<TunableTuple>( "literal" );
				spam82
					.Set<TunableVariant>( "audio_sting", "enabled" )
					.Get<TunableTuple>( "enabled" )
					.Set<TunableBasic>( "audio", "39b2aa4a:00000000:4ff5444df03530b2" );
				spam82
					.Set<TunableVariant>( "icon", "enabled" )
					.Set<TunableVariant>( "enabled", "participant" );
				spam82
					.Set<TunableVariant>( "secondary_icon", "enabled" )
					.Set<TunableVariant>( "enabled", "participant" )
					.Get<TunableTuple>( "participant" )
					.Get<TunableList>( "participant_type" )
					.Add<TunableEnum>( "TargetSim" );
				spam82
					.Set<TunableVariant>( "text", "single" )
					.Set<TunableBasic>( "single", "0x332843D2" );
				spam82
					.Set<TunableEnum>( "visual_type", "SPECIAL_MOMENT" );
				TunableList tun86 = spam81
					.Get<TunableList>( "tests" );
				TunableList tun87 = tun86
					.Add<TunableList>();
				tun87
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "whitelist_traits" )
					.Add<TunableBasic>( "101391" );
				TunableTuple spam83 = tun87
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" );
				spam83
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "101391" );
				spam83
					.Set<TunableEnum>( "subject", "TargetSim" );
				TunableList tun88 = tun86
					.Add<TunableList>();
				tun88
					.Add<TunableVariant>( "sim_info" )
					.Get<TunableTuple>( "sim_info" )
					.Set<TunableVariant>( "npc", "enabled" )
					.Set<TunableBasic>( "enabled", "True" );
				TunableTuple spam84 = tun88
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" );
				spam84
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "101391" );
				spam84
					.Set<TunableEnum>( "subject", "TargetSim" );
				spam80
					.Set<TunableEnum>( "recipient_subject", "TargetSim" );
				spam80
					.Set<TunableVariant>( "timing", "at_beginning" );
				// This audio sting's success_chance has one multiplier of 0, so the chance is
				// multiplied to zero when its tests hold. tun100 whitelists trait 101391 with no
				// subject and for TargetSim. tun101 whitelists it with no subject and adds a
				// TargetSim npc test.
				TunableTuple spam24 = tun74
					.Add<TunableVariant>( "audio_sting" )
					.Get<TunableTuple>( "audio_sting" );
				spam24
					.Get<TunableTuple>( "audio_sting" )
					.Set<TunableBasic>( "audio", "39b2aa4a:00000000:36c7f44dcd01c6b3" );
				TunableList tun89 = spam24
					.Get<TunableTuple>( "success_chance" )
					.Get<TunableList>( "multipliers" );
				TunableTuple spam25 = tun89
					.Add<TunableTuple>();
				spam25
					.Set<TunableBasic>( "multiplier", "0" );
				TunableList tun90 = spam25
					.Get<TunableList>( "tests" );
				TunableList tun100 = tun90
					.Add<TunableList>();
				tun100
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "whitelist_traits" )
					.Add<TunableBasic>( "101391" );
				TunableTuple spam27 = tun100
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" );
				spam27
					.Set<TunableEnum>( "subject", "TargetSim" );
				spam27
					.Get<TunableList>( "whitelist_traits" )
					.Add<TunableBasic>( "101391" );
				TunableList tun101 = tun90
					.Add<TunableList>();
				tun101
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "whitelist_traits" )
					.Add<TunableBasic>( "101391" );
				TunableTuple spam28 = tun101
					.Add<TunableVariant>( "sim_info" )
					.Get<TunableTuple>( "sim_info" );
				spam28
					.Set<TunableVariant>( "npc", "enabled" )
					.Set<TunableBasic>( "enabled", "True" );
				spam28
					.Set<TunableEnum>( "who", "TargetSim" );
				spam24
					.Set<TunableVariant>( "timing", "at_beginning" );
				// A broadcaster with two broadcaster_types items, 97583 and 99258. Item 99258 is
				// used again in the later broadcaster that sets participant to TargetSim.
				TunableList tun104 = tun74
					.Add<TunableVariant>( "broadcaster" )
					.Get<TunableTuple>( "broadcaster" )
					.Get<TunableList>( "broadcaster_types" );
				tun104
					.Add<TunableTuple>()
					.Set<TunableBasic>( "item", "97583" );
				tun104
					.Add<TunableTuple>()
					.Set<TunableBasic>( "item", "99258" );
				// The second sting mirrors the first with another audio key but uses blacklists
				// where the first uses whitelists. For example, when neither sim has trait 101391,
				// tun111 matches here and this sting's chance becomes zero, while the first
				// sting's whitelist groups do not match.
				TunableTuple spam29 = tun74
					.Add<TunableVariant>( "audio_sting" )
					.Get<TunableTuple>( "audio_sting" );
				spam29
					.Get<TunableTuple>( "audio_sting" )
					.Set<TunableBasic>( "audio", "39b2aa4a:00000000:04a3a0de23549e53" );
				TunableList tun108 = spam29
					.Get<TunableTuple>( "success_chance" )
					.Get<TunableList>( "multipliers" );
				TunableTuple spam30 = tun108
					.Add<TunableTuple>();
				spam30
					.Set<TunableBasic>( "multiplier", "0" );
				TunableList tun110 = spam30
					.Get<TunableList>( "tests" );
				TunableList tun111 = tun110
					.Add<TunableList>();
				tun111
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "101391" );
				TunableTuple spam32 = tun111
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" );
				spam32
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "101391" );
				spam32
					.Set<TunableEnum>( "subject", "TargetSim" );
				TunableList tun115 = tun110
					.Add<TunableList>();
				tun115
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "101391" );
				TunableTuple spam33 = tun115
					.Add<TunableVariant>( "sim_info" )
					.Get<TunableTuple>( "sim_info" );
				spam33
					.Set<TunableVariant>( "npc", "enabled" )
					.Set<TunableBasic>( "enabled", "True" );
				spam33
					.Set<TunableEnum>( "who", "TargetSim" );
				spam29
					.Set<TunableVariant>( "timing", "at_beginning" );
				// A single loot, 165621, set to at_beginning.
				TunableTuple spam34 = tun74
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" );
				spam34
					.Get<TunableList>( "loot_list" )
					.Add<TunableBasic>( "165621" );
				spam34
					.Set<TunableVariant>( "timing", "at_beginning" );
				// One loot entry carrying nine ids in a single loot_list.
				TunableList tun116 = tun74
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				tun116
					.Add<TunableBasic>( "162037" );
				tun116
					.Add<TunableBasic>( "165686" );
				tun116
					.Add<TunableBasic>( "163441" );
				tun116
					.Add<TunableBasic>( "168471" );
				tun116
					.Add<TunableBasic>( "159942" );
				tun116
					.Add<TunableBasic>( "162396" );
				tun116
					.Add<TunableBasic>( "162416" );
				tun116
					.Add<TunableBasic>( "10887" );
				tun116
					.Add<TunableBasic>( "195346" );
				// Single loot 199496 with no timing set.
				tun74
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" )
					.Add<TunableBasic>( "199496" );
				// Buff extra: buff_type lives in a tuple of the same name inside the buff tuple,
				// so the id is written two levels down.
				tun74
					.Add<TunableVariant>( "buff" )
					.Get<TunableTuple>( "buff" )
					.Get<TunableTuple>( "buff_type" )
					.Set<TunableBasic>( "buff_type", "120163" );
				// A broadcaster that sets participant to TargetSim, reusing item 99258 from the
				// earlier broadcaster.
				TunableTuple spam35 = tun74
					.Add<TunableVariant>( "broadcaster" )
					.Get<TunableTuple>( "broadcaster" );
				spam35
					.Get<TunableList>( "broadcaster_types" )
					.Add<TunableTuple>()
					.Set<TunableBasic>( "item", "99258" );
				spam35
					.Set<TunableEnum>( "participant", "TargetSim" );
				// Loot 195100 is also the last id in the Failure fallback loot list built by
				// TuneOutcome.
				tun74
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" )
					.Add<TunableBasic>( "195100" );
				tun74
					.Add<TunableVariant>( "buff" )
					.Get<TunableTuple>( "buff" )
					.Get<TunableTuple>( "buff_type" )
					.Set<TunableBasic>( "buff_type", "197103" );
				// The final extra is a broadcaster with one item, 201362, and no participant set.
				tun74
					.Add<TunableVariant>( "broadcaster" )
					.Get<TunableTuple>( "broadcaster" )
					.Get<TunableList>( "broadcaster_types" )
					.Add<TunableTuple>()
					.Set<TunableBasic>( "item", "201362" );
			}

			/// <summary>
			/// Enables content_score with base_score 10 and fills five preference lists plus a
			/// front-page cooldown. Each entry is a tuple holding a key and, for many entries, a
			/// value. Entries written with only a key get no value from this code. Entries are
			/// appended in call order.
			/// </summary>
			protected void TuneContentScore() {
				TunableTuple spam36 = Tuning
					.Set<TunableVariant>( "content_score", "enabled" )
					.Get<TunableTuple>( "enabled" );
				spam36
					.Set<TunableBasic>( "base_score", "10" );
				// buff_preference holds four buffs valued 10, 15, 15 and 20. The first three are
				// the ids whitelisted together in one test_autonomous group.
				TunableList tun29 = spam36
					.Get<TunableList>( "buff_preference" );
				TunableTuple spam37 = tun29
					.Add<TunableTuple>();
				spam37
					.Set<TunableBasic>( "key", "163773" );
				spam37
					.Set<TunableBasic>( "value", "10" );
				TunableTuple spam38 = tun29
					.Add<TunableTuple>();
				spam38
					.Set<TunableBasic>( "key", "164898" );
				spam38
					.Set<TunableBasic>( "value", "15" );
				TunableTuple spam39 = tun29
					.Add<TunableTuple>();
				spam39
					.Set<TunableBasic>( "key", "168261" );
				spam39
					.Set<TunableBasic>( "value", "15" );
				TunableTuple spam40 = tun29
					.Add<TunableTuple>();
				spam40
					.Set<TunableBasic>( "key", "196436" );
				spam40
					.Set<TunableBasic>( "value", "20" );
				// front_page_cooldown: the interval's lower_bound and upper_bound are both 60, so
				// it is fixed rather than ranged, and the penalty is -4.
				TunableTuple spam41 = spam36
					.Set<TunableVariant>( "front_page_cooldown", "enabled" )
					.Get<TunableTuple>( "enabled" );
				TunableTuple spam42 = spam41
					.Get<TunableTuple>( "interval" );
				spam42
					.Set<TunableBasic>( "lower_bound", "60" );
				spam42
					.Set<TunableBasic>( "upper_bound", "60" );
				spam41
					.Set<TunableBasic>( "penalty", "-4" );
				// mood_preference has fifteen entries for the consecutive keys 14632 through
				// 14646, with values from -5 to 5. Keys 14638 and 14640, both at -5, are the two
				// moods the first autonomy test group disallows.
				TunableList tun30 = spam36
					.Get<TunableList>( "mood_preference" );
				TunableTuple spam43 = tun30
					.Add<TunableTuple>();
				spam43
					.Set<TunableBasic>( "key", "14632" );
				spam43
					.Set<TunableBasic>( "value", "5" );
				TunableTuple spam44 = tun30
					.Add<TunableTuple>();
				spam44
					.Set<TunableBasic>( "key", "14633" );
				spam44
					.Set<TunableBasic>( "value", "-2" );
				TunableTuple spam45 = tun30
					.Add<TunableTuple>();
				spam45
					.Set<TunableBasic>( "key", "14634" );
				spam45
					.Set<TunableBasic>( "value", "2" );
				TunableTuple spam46 = tun30
					.Add<TunableTuple>();
				spam46
					.Set<TunableBasic>( "key", "14635" );
				spam46
					.Set<TunableBasic>( "value", "0" );
				TunableTuple spam47 = tun30
					.Add<TunableTuple>();
				spam47
					.Set<TunableBasic>( "key", "14636" );
				spam47
					.Set<TunableBasic>( "value", "-3" );
				TunableTuple spam48 = tun30
					.Add<TunableTuple>();
				spam48
					.Set<TunableBasic>( "key", "14637" );
				spam48
					.Set<TunableBasic>( "value", "0" );
				TunableTuple spam49 = tun30
					.Add<TunableTuple>();
				spam49
					.Set<TunableBasic>( "key", "14638" );
				spam49
					.Set<TunableBasic>( "value", "-5" );
				TunableTuple spam50 = tun30
					.Add<TunableTuple>();
				spam50
					.Set<TunableBasic>( "key", "14639" );
				spam50
					.Set<TunableBasic>( "value", "-5" );
				TunableTuple spam51 = tun30
					.Add<TunableTuple>();
				spam51
					.Set<TunableBasic>( "key", "14640" );
				spam51
					.Set<TunableBasic>( "value", "-5" );
				TunableTuple spam52 = tun30
					.Add<TunableTuple>();
				spam52
					.Set<TunableBasic>( "key", "14641" );
				spam52
					.Set<TunableBasic>( "value", "-5" );
				TunableTuple spam53 = tun30
					.Add<TunableTuple>();
				spam53
					.Set<TunableBasic>( "key", "14642" );
				spam53
					.Set<TunableBasic>( "value", "-3" );
				TunableTuple spam54 = tun30
					.Add<TunableTuple>();
				spam54
					.Set<TunableBasic>( "key", "14643" );
				spam54
					.Set<TunableBasic>( "value", "3" );
				TunableTuple spam55 = tun30
					.Add<TunableTuple>();
				spam55
					.Set<TunableBasic>( "key", "14644" );
				spam55
					.Set<TunableBasic>( "value", "2" );
				TunableTuple spam56 = tun30
					.Add<TunableTuple>();
				spam56
					.Set<TunableBasic>( "key", "14645" );
				spam56
					.Set<TunableBasic>( "value", "3" );
				TunableTuple spam57 = tun30
					.Add<TunableTuple>();
				spam57
					.Set<TunableBasic>( "key", "14646" );
				spam57
					.Set<TunableBasic>( "value", "2" );
				// relationship_bit_preference lists its keys in string order, so 161909 follows
				// 15843 and 8802 follows 77648. Eleven entries set a value, for example 15796 at
				// 9, 15802 at 6 and 15839 at -8. All the others set only the key.
				TunableList tun31 = spam36
					.Get<TunableList>( "relationship_bit_preference" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "10150" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15792" );
				TunableTuple spam58 = tun31
					.Add<TunableTuple>();
				spam58
					.Set<TunableBasic>( "key", "15794" );
				spam58
					.Set<TunableBasic>( "value", "-3" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15795" );
				TunableTuple spam59 = tun31
					.Add<TunableTuple>();
				spam59
					.Set<TunableBasic>( "key", "15796" );
				spam59
					.Set<TunableBasic>( "value", "9" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15797" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15798" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15799" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15800" );
				TunableTuple spam60 = tun31
					.Add<TunableTuple>();
				spam60
					.Set<TunableBasic>( "key", "15802" );
				spam60
					.Set<TunableBasic>( "value", "6" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15811" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15812" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15814" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15815" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15816" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15817" );
				TunableTuple spam61 = tun31
					.Add<TunableTuple>();
				spam61
					.Set<TunableBasic>( "key", "15822" );
				spam61
					.Set<TunableBasic>( "value", "-5" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15825" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15828" );
				TunableTuple spam62 = tun31
					.Add<TunableTuple>();
				spam62
					.Set<TunableBasic>( "key", "15829" );
				spam62
					.Set<TunableBasic>( "value", "-5" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15830" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15831" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15832" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15833" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15834" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15835" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15836" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15837" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15838" );
				TunableTuple spam63 = tun31
					.Add<TunableTuple>();
				spam63
					.Set<TunableBasic>( "key", "15839" );
				spam63
					.Set<TunableBasic>( "value", "-8" );
				TunableTuple spam64 = tun31
					.Add<TunableTuple>();
				spam64
					.Set<TunableBasic>( "key", "15840" );
				spam64
					.Set<TunableBasic>( "value", "-5" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15841" );
				TunableTuple spam65 = tun31
					.Add<TunableTuple>();
				spam65
					.Set<TunableBasic>( "key", "15842" );
				spam65
					.Set<TunableBasic>( "value", "3" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "15843" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161909" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161910" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161911" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161922" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161923" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161924" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161930" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161931" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161932" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161933" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161934" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161935" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161968" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161969" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161970" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161971" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161972" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161973" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161974" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161975" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161976" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161977" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161978" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161979" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161980" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161981" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161982" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "161983" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "162482" );
				TunableTuple spam66 = tun31
					.Add<TunableTuple>();
				spam66
					.Set<TunableBasic>( "key", "26560" );
				spam66
					.Set<TunableBasic>( "value", "5" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "34619" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "75294" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "77585" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "77633" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "77634" );
				TunableTuple spam67 = tun31
					.Add<TunableTuple>();
				spam67
					.Set<TunableBasic>( "key", "77647" );
				spam67
					.Set<TunableBasic>( "value", "3" );
				TunableTuple spam68 = tun31
					.Add<TunableTuple>();
				spam68
					.Set<TunableBasic>( "key", "77648" );
				spam68
					.Set<TunableBasic>( "value", "3" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "8802" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "8805" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "8807" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "8808" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "8809" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "8812" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "8824" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "8826" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "8829" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "99429" );
				tun31
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "9989" );
				// social_context_preference starts with three key-only entries, 111600 to 111602.
				// Fifteen entries with values follow, from 24032 to 24090, valued between -4 and
				// 10; three of them are written as an explicit 0.
				TunableList tun32 = spam36
					.Get<TunableList>( "social_context_preference" );
				tun32
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "111600" );
				tun32
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "111601" );
				tun32
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "111602" );
				TunableTuple spam69 = tun32
					.Add<TunableTuple>();
				spam69
					.Set<TunableBasic>( "key", "24032" );
				spam69
					.Set<TunableBasic>( "value", "-4" );
				TunableTuple spam70 = tun32
					.Add<TunableTuple>();
				spam70
					.Set<TunableBasic>( "key", "24076" );
				spam70
					.Set<TunableBasic>( "value", "-4" );
				TunableTuple spam71 = tun32
					.Add<TunableTuple>();
				spam71
					.Set<TunableBasic>( "key", "24077" );
				spam71
					.Set<TunableBasic>( "value", "-4" );
				TunableTuple spam72 = tun32
					.Add<TunableTuple>();
				spam72
					.Set<TunableBasic>( "key", "24078" );
				spam72
					.Set<TunableBasic>( "value", "-4" );
				TunableTuple spam73 = tun32
					.Add<TunableTuple>();
				spam73
					.Set<TunableBasic>( "key", "24079" );
				spam73
					.Set<TunableBasic>( "value", "-4" );
				TunableTuple spam74 = tun32
					.Add<TunableTuple>();
				spam74
					.Set<TunableBasic>( "key", "24080" );
				spam74
					.Set<TunableBasic>( "value", "-4" );
				TunableTuple spam114 = tun32
					.Add<TunableTuple>();
				spam114
					.Set<TunableBasic>( "key", "24081" );
				spam114
					.Set<TunableBasic>( "value", "0" );
				TunableTuple spam116 = tun32
					.Add<TunableTuple>();
				spam116
					.Set<TunableBasic>( "key", "24082" );
				spam116
					.Set<TunableBasic>( "value", "5" );
				TunableTuple spam118 = tun32
					.Add<TunableTuple>();
				spam118
					.Set<TunableBasic>( "key", "24083" );
				spam118
					.Set<TunableBasic>( "value", "5" );
				TunableTuple spam119 = tun32
					.Add<TunableTuple>();
				spam119
					.Set<TunableBasic>( "key", "24085" );
				spam119
					.Set<TunableBasic>( "value", "-4" );
				TunableTuple spam121 = tun32
					.Add<TunableTuple>();
				spam121
					.Set<TunableBasic>( "key", "24086" );
				spam121
					.Set<TunableBasic>( "value", "5" );
				TunableTuple spam123 = tun32
					.Add<TunableTuple>();
				spam123
					.Set<TunableBasic>( "key", "24087" );
				spam123
					.Set<TunableBasic>( "value", "10" );
				TunableTuple spam125 = tun32
					.Add<TunableTuple>();
				spam125
					.Set<TunableBasic>( "key", "24088" );
				spam125
					.Set<TunableBasic>( "value", "10" );
				TunableTuple spam126 = tun32
					.Add<TunableTuple>();
				spam126
					.Set<TunableBasic>( "key", "24089" );
				spam126
					.Set<TunableBasic>( "value", "0" );
				TunableTuple spam128 = tun32
					.Add<TunableTuple>();
				spam128
					.Set<TunableBasic>( "key", "24090" );
				spam128
					.Set<TunableBasic>( "value", "0" );
				// trait_preference is also in string order. Five entries set a value: 160954,
				// 16836 and 16857 at 5, 16845 at 3 and 27915 at -3. Trait 27915 is also
				// blacklisted for Actor in the first autonomy test group.
				TunableList tun33 = spam36
					.Get<TunableList>( "trait_preference" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "102336" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "124879" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "125437" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "126088" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "131783" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "132589" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "132627" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "157978" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "157979" );
				TunableTuple spam129 = tun33
					.Add<TunableTuple>();
				spam129
					.Set<TunableBasic>( "key", "160954" );
				spam129
					.Set<TunableBasic>( "value", "5" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16823" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16824" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16826" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16830" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16832" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16833" );
				TunableTuple spam131 = tun33
					.Add<TunableTuple>();
				spam131
					.Set<TunableBasic>( "key", "16836" );
				spam131
					.Set<TunableBasic>( "value", "5" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16838" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16841" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16843" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16844" );
				TunableTuple spam133 = tun33
					.Add<TunableTuple>();
				spam133
					.Set<TunableBasic>( "key", "16845" );
				spam133
					.Set<TunableBasic>( "value", "3" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16848" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16850" );
				TunableTuple spam134 = tun33
					.Add<TunableTuple>();
				spam134
					.Set<TunableBasic>( "key", "16857" );
				spam134
					.Set<TunableBasic>( "value", "5" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16858" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "16860" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "27176" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "27419" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "27454" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "27913" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "27914" );
				TunableTuple spam135 = tun33
					.Add<TunableTuple>();
				spam135
					.Set<TunableBasic>( "key", "27915" );
				spam135
					.Set<TunableBasic>( "value", "-3" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "27916" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "27917" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "27918" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "29571" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "34316" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "34317" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "34318" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "34319" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "34320" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "9322" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "9332" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "9337" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "9599" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "9602" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "9604" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "9617" );
				tun33
					.Add<TunableTuple>()
					.Set<TunableBasic>( "key", "9620" );
			}
			
			/// <summary>
			/// Enables provided_template_affordances and appends seventeen discipline entries. Each
			/// one sets display_name_override, adds one loot extra under outcome_basic_extras and
			/// sets template_affordance. The local names count down and then jump (spam9 down to
			/// spam, then spam19 down to spam12), but list order follows the calls only. Entries
			/// run in groups sharing a display name: four groups of three, one of two, then three
			/// single entries.
			/// </summary>
			protected void TuneDiscipline() {
				TunableList provided = Tuning
					.Set<TunableVariant>( "provided_template_affordances", "enabled" )
					.Get<TunableTuple>( "enabled" )
					.Get<TunableList>( "template_affordances" );
				// In each three-entry group with loot 167130, the first entry adds 167130 and
				// 130279, the second adds 167130 and 130277, and the third adds only 130277. The
				// 0x88B3C7C group follows the same shape with 167132, and its first entry carries
				// 11032 instead.
				TunableTuple spam9 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam9
					.Set<TunableBasic>( "display_name_override", "0x7E02D3A5" );
				// The loot list is reached through outcome_basic_extras, so each entry adds
				// exactly one loot variant and all of its ids go into that one list.
				TunableList loot9 = spam9
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot9
					.Add<TunableBasic>( "167130" );
				loot9
					.Add<TunableBasic>( "130279" );
				spam9
					.Set<TunableBasic>( "template_affordance", "163246" );
				TunableTuple spam8 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam8
					.Set<TunableBasic>( "display_name_override", "0x7E02D3A5" );
				TunableList loot8 = spam8
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot8
					.Add<TunableBasic>( "167130" );
				loot8
					.Add<TunableBasic>( "130277" );
				spam8
					.Set<TunableBasic>( "template_affordance", "163247" );
				TunableTuple spam7 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam7
					.Set<TunableBasic>( "display_name_override", "0x7E02D3A5" );
				spam7
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" )
					.Add<TunableBasic>( "130277" );
				spam7
					.Set<TunableBasic>( "template_affordance", "162517" );
				TunableTuple spam6 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam6
					.Set<TunableBasic>( "display_name_override", "0xFB7A4F17" );
				TunableList loot6 = spam6
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot6
					.Add<TunableBasic>( "167130" );
				loot6
					.Add<TunableBasic>( "130279" );
				spam6
					.Set<TunableBasic>( "template_affordance", "163258" );
				TunableTuple spam5 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam5
					.Set<TunableBasic>( "display_name_override", "0xFB7A4F17" );
				TunableList loot5 = spam5
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot5
					.Add<TunableBasic>( "167130" );
				loot5
					.Add<TunableBasic>( "130277" );
				spam5
					.Set<TunableBasic>( "template_affordance", "163259" );
				TunableTuple spam4 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam4
					.Set<TunableBasic>( "display_name_override", "0xFB7A4F17" );
				spam4
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" )
					.Add<TunableBasic>( "130277" );
				spam4
					.Set<TunableBasic>( "template_affordance", "162822" );
				TunableTuple spam3 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam3
					.Set<TunableBasic>( "display_name_override", "0xB48B3639" );
				TunableList loot3 = spam3
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot3
					.Add<TunableBasic>( "167130" );
				loot3
					.Add<TunableBasic>( "130279" );
				spam3
					.Set<TunableBasic>( "template_affordance", "163261" );
				TunableTuple spam2 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam2
					.Set<TunableBasic>( "display_name_override", "0xB48B3639" );
				TunableList loot2 = spam2
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot2
					.Add<TunableBasic>( "167130" );
				loot2
					.Add<TunableBasic>( "130277" );
				spam2
					.Set<TunableBasic>( "template_affordance", "163262" );
				TunableTuple spam = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam
					.Set<TunableBasic>( "display_name_override", "0xB48B3639" );
				spam
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" )
					.Add<TunableBasic>( "130277" );
				spam
					.Set<TunableBasic>( "template_affordance", "162832" );
				TunableTuple spam19 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam19
					.Set<TunableBasic>( "display_name_override", "0x88B3C7C" );
				TunableList loot19 = spam19
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot19
					.Add<TunableBasic>( "167132" );
				loot19
					.Add<TunableBasic>( "11032" );
				spam19
					.Set<TunableBasic>( "template_affordance", "163264" );
				TunableTuple spam18 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam18
					.Set<TunableBasic>( "display_name_override", "0x88B3C7C" );
				TunableList loot18 = spam18
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot18
					.Add<TunableBasic>( "167132" );
				loot18
					.Add<TunableBasic>( "130277" );
				spam18
					.Set<TunableBasic>( "template_affordance", "163265" );
				TunableTuple spam17 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam17
					.Set<TunableBasic>( "display_name_override", "0x88B3C7C" );
				spam17
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" )
					.Add<TunableBasic>( "130277" );
				spam17
					.Set<TunableBasic>( "template_affordance", "163073" );
				// The 0xFC9A4680 group has only two entries: the first adds only 167128, and the
				// second adds 167128 and 130277.
				TunableTuple spam16 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam16
					.Set<TunableBasic>( "display_name_override", "0xFC9A4680" );
				spam16
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" )
					.Add<TunableBasic>( "167128" );
				spam16
					.Set<TunableBasic>( "template_affordance", "163280" );
				TunableTuple spam15 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam15
					.Set<TunableBasic>( "display_name_override", "0xFC9A4680" );
				TunableList loot15 = spam15
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot15
					.Add<TunableBasic>( "167128" );
				loot15
					.Add<TunableBasic>( "130277" );
				spam15
					.Set<TunableBasic>( "template_affordance", "163281" );
				// The last three entries each have their own display name. 0x40B74C8F is the only
				// entry with three loot ids.
				TunableTuple spam14 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam14
					.Set<TunableBasic>( "display_name_override", "0x40B74C8F" );
				TunableList loot14 = spam14
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot14
					.Add<TunableBasic>( "167127" );
				loot14
					.Add<TunableBasic>( "130279" );
				loot14
					.Add<TunableBasic>( "163075" );
				spam14
					.Set<TunableBasic>( "template_affordance", "166306" );
				TunableTuple spam13 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam13
					.Set<TunableBasic>( "display_name_override", "0x79E086CA" );
				TunableList loot13 = spam13
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot13
					.Add<TunableBasic>( "167130" );
				loot13
					.Add<TunableBasic>( "130277" );
				spam13
					.Set<TunableBasic>( "template_affordance", "163266" );
				TunableTuple spam12 = provided
					.Add<TunableVariant>( "discipline" )
					.Get<TunableTuple>( "discipline" );
				spam12
					.Set<TunableBasic>( "display_name_override", "0xA600867F" );
				TunableList loot12 = spam12
					.Get<TunableList>( "outcome_basic_extras" )
					.Add<TunableVariant>( "loot" )
					.Get<TunableTuple>( "loot" )
					.Get<TunableList>( "loot_list" );
				loot12
					.Add<TunableBasic>( "167130" );
				loot12
					.Add<TunableBasic>( "130277" );
				spam12
					.Set<TunableBasic>( "template_affordance", "163267" );
			}

			/// <summary>
			/// Switches outcome to test_based and builds two fallback outcomes, failure then
			/// success. It then builds two tested outcomes, club gathering then brawl, and finally
			/// sets use_fallback_as_default to False.
			/// </summary>
			protected void TuneOutcome() {
				// Unlike the Set-then-Get chains elsewhere, SetVariant returns the branch tuple
				// directly, so spam holds the test_based tuple.
				TunableTuple spam = Tuning
					.SetVariant<TunableTuple>( "outcome", "test_based" );
				TunableList tun15 = spam
					.Get<TunableList>( "fallback_outcomes" );
				// spam4 is the failure entry. Its weight lives on the entry, while animation, loot
				// and result are written on its nested outcome tuple, tun19.
				TunableTuple spam4 = tun15
					.Add<TunableTuple>();
				TunableTuple tun19 = spam4
					.Get<TunableTuple>( "outcome" );
				// BalloonCategory and FailureAnimation are read from the component as ints. The
				// trailing 0u and the two false arguments are passed unchanged by every outcome in
				// this class.
				InteractionTuningUtil.TuneSimpleAnimation( tun19, PropGetter.GetRefInt( Compo, "BalloonCategory" ), PropGetter.GetRefInt( Compo, "FailureAnimation" ), 0u, false, false );
				tun19
					.Set<TunableBasic>( "force_outcome_on_exit", "True" );
				// "Failure" names the matching LootValue plug. This list of 22 ids has 10893,
				// 11023 and 195100 where the success list has 10894 and 11022; the other ids are
				// shared, though some appear in a different order.
				InteractionTuningUtil.TuneLootList( tun19, Compo, new string[] {
					"28445",
					"10954",
					"27896",
					"36121",
					"26086",
					"77582",
					"11044",
					"23791",
					"99498",
					"11023",
					"10893",
					"76173",
					"76190",
					"33957",
					"33531",
					"99553",
					"99714",
					"104567",
					"112684",
					"103012",
					"102716",
					"195100"
				}, "Failure" );
				tun19
					.Set<TunableEnum>( "outcome_result", "FAILURE" );
				// The failure weight gets a fixed base_value of 2 and no multipliers.
				spam4
					.Get<TunableTuple>( "weight" )
					.Set<TunableBasic>( "base_value", "2" );
				// The success entry sets no outcome_result and no base_value. Its weight gets two
				// multipliers, each tested with relative_statistic on stat 16659: 8 for GREATER
				// and 0 for LESS. For example, with a base weight w, GREATER gives 8w and LESS
				// gives 0, leaving failure's 2 as the only nonzero fallback weight.
				TunableTuple spam5 = tun15
					.Add<TunableTuple>();
				TunableTuple tun20 = spam5
					.Get<TunableTuple>( "outcome" );
				InteractionTuningUtil.TuneSimpleAnimation( tun20, PropGetter.GetRefInt( Compo, "BalloonCategory" ), PropGetter.GetRefInt( Compo, "SuccessAnimation" ), 0u, false, false );
				tun20
					.Set<TunableBasic>( "force_outcome_on_exit", "True" );
				InteractionTuningUtil.TuneLootList( tun20, Compo, new string[] {
					"28445",
					"27896",
					"36121",
					"26086",
					"77582",
					"11044",
					"23791",
					"10954",
					"99498",
					"10894",
					"11022",
					"76173",
					"76190",
					"33957",
					"33531",
					"99553",
					"99714",
					"104567",
					"112684",
					"103012",
					"102716"
				}, "Success" );
				TunableList tun21 = spam5
					.Get<TunableTuple>( "weight" )
					.Get<TunableList>( "multipliers" );
				TunableTuple spam2 = tun21
					.Add<TunableTuple>();
				spam2
					.Set<TunableBasic>( "multiplier", "8" );
				TunableTuple spam6 = spam2
					.Get<TunableList>( "tests" )
					.Add<TunableList>()
					.Add<TunableVariant>( "relative_statistic" )
					.Get<TunableTuple>( "relative_statistic" );
				spam6
					.Set<TunableEnum>( "comparison", "GREATER" );
				spam6
					.Set<TunableBasic>( "stat", "16659" );
				TunableTuple spam3 = tun21
					.Add<TunableTuple>();
				spam3
					.Set<TunableBasic>( "multiplier", "0" );
				TunableTuple spam7 = spam3
					.Get<TunableList>( "tests" )
					.Add<TunableList>()
					.Add<TunableVariant>( "relative_statistic" )
					.Get<TunableTuple>( "relative_statistic" );
				spam7
					.Set<TunableEnum>( "comparison", "LESS" );
				spam7
					.Set<TunableBasic>( "stat", "16659" );
				// The two helpers append to the same tested_outcomes list, so the club gathering
				// outcome comes before the brawl outcome.
				TunableList tunableList = spam
					.Get<TunableList>( "tested_outcomes" );
				TuneClubGatheringOutcome( tunableList );
				TuneBrawlOutcome( tunableList );
				spam
					.Set<TunableBasic>( "use_fallback_as_default", "False" );
			}

			/// <summary>
			/// Appends a tested outcome with a single potential outcome. It uses SuccessAnimation,
			/// enables cancel_si for Actor and TargetSim, adds a continuation, forces the outcome
			/// on exit, and attaches a loot list gated by the "Brawl" plug.
			/// </summary>
			private void TuneBrawlOutcome(TunableList outcomesList)
			{
				TunableTuple tunableTuple = outcomesList.Add<TunableTuple>();
				// item is the outcome tuple inside the only potential_outcomes entry. No weight
				// and no outcome_result are written for it.
				TunableTuple item = tunableTuple.Get<TunableList>("potential_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");
				InteractionTuningUtil.TuneSimpleAnimation(item, PropGetter.GetRefInt(Compo, "BalloonCategory"), PropGetter.GetRefInt(Compo, "SuccessAnimation"), 0uL, false, false);
				TunableList tunableList = item.Set<TunableVariant>("cancel_si", "enabled").Get<TunableList>("enabled");
				tunableList.Add<TunableEnum>("Actor");
				tunableList.Add<TunableEnum>("TargetSim");
				// The continuation is one tuple naming affordance 121385 with TargetSim as target.
				TunableTuple item2 = item.Get<TunableList>("continuation").Add<TunableTuple>();
				item2.Set<TunableBasic>("affordance", "121385");
				item2.Set<TunableEnum>("target", "TargetSim");
				item.Set<TunableBasic>("force_outcome_on_exit", "True");
				// This list holds both 11023 and 11022, which the fallback lists split between
				// failure and success. It also includes 11036, which no other list in this class
				// uses.
				InteractionTuningUtil.TuneLootList(item, Compo, new string[]
				{
					"28445",
					"27896",
					"36121",
					"10954",
					"11023",
					"11022",
					"76173",
					"76190",
					"33957",
					"33531",
					"99553",
					"104567",
					"112684",
					"103012",
					"102716",
					"11036"
				}, "Brawl");
				// The outcome's one test group whitelists buff 182289. The same id is the last
				// buff blacklist entry in test_globals, written there with no subject.
				tunableTuple.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("buff")
					.Get<TunableTuple>("buff")
					.Set<TunableVariant>("whitelist", "enabled")
					.Get<TunableList>("enabled")
					.Add<TunableBasic>("182289");
			}

			/// <summary>
			/// Appends a tested outcome with two potential outcomes, failure then success, that
			/// mirror the fallback pair. They use the same animations, force_outcome_on_exit and
			/// FAILURE result on the first, and the same 8 and 0 multipliers on stat 16659 on the
			/// second. The failure entry gets no weight at all here. Both loot lists have 14 ids,
			/// gated by the ClubGatheringFailure and ClubGatheringSuccess plugs.
			/// </summary>
			private void TuneClubGatheringOutcome(TunableList outcomesList)
			{
				TunableTuple tunableTuple = outcomesList.Add<TunableTuple>();
				TunableList tunableList = tunableTuple.Get<TunableList>("potential_outcomes");
				TunableTuple item = tunableList.Add<TunableTuple>().Get<TunableTuple>("outcome");
				InteractionTuningUtil.TuneSimpleAnimation(item, PropGetter.GetRefInt(Compo, "BalloonCategory"), PropGetter.GetRefInt(Compo, "FailureAnimation"), 0uL, false, false);
				item.Set<TunableBasic>("force_outcome_on_exit", "True");
				// The array is declared with size 14, and C# requires the initializer to hold
				// exactly that many elements. Any change to the ids must keep the size and the
				// count equal, or the code will not compile.
				InteractionTuningUtil.TuneLootList(item, Compo, new string[14]
				{
					"27896",
					"36121",
					"11023",
					"10893",
					"76173",
					"76190",
					"33957",
					"33531",
					"99553",
					"99714",
					"104567",
					"112684",
					"103012",
					"102716"
				}, "ClubGatheringFailure");
				item.Set<TunableEnum>("outcome_result", "FAILURE");
				// tunableTuple2 is the second potential outcome entry. As with the fallbacks, the
				// weight multipliers go on this entry, not on its outcome tuple, item2.
				TunableTuple tunableTuple2 = tunableList.Add<TunableTuple>();
				TunableTuple item2 = tunableTuple2.Get<TunableTuple>("outcome");
				InteractionTuningUtil.TuneSimpleAnimation(item2, PropGetter.GetRefInt(Compo, "BalloonCategory"), PropGetter.GetRefInt(Compo, "SuccessAnimation"), 0uL, false, false);
				item2.Set<TunableBasic>("force_outcome_on_exit", "True");
				InteractionTuningUtil.TuneLootList(item2, Compo, new string[14]
				{
					"27896",
					"36121",
					"10894",
					"11022",
					"76173",
					"76190",
					"33957",
					"33531",
					"99553",
					"99714",
					"104567",
					"112684",
					"103012",
					"102716"
				}, "ClubGatheringSuccess");
				TunableList tunableList2 = tunableTuple2.Get<TunableTuple>("weight").Get<TunableList>("multipliers");
				TunableTuple item3 = tunableList2.Add<TunableTuple>();
				item3.Set<TunableBasic>("multiplier", "8");
				TunableTuple statistic3 = item3.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("relative_statistic")
					.Get<TunableTuple>("relative_statistic");
				statistic3.Set<TunableEnum>("comparison", "GREATER");
				statistic3.Set<TunableBasic>("stat", "16659");
				TunableTuple item4 = tunableList2.Add<TunableTuple>();
				item4.Set<TunableBasic>("multiplier", "0");
				TunableTuple statistic4 = item4.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("relative_statistic")
					.Get<TunableTuple>("relative_statistic");
				statistic4.Set<TunableEnum>("comparison", "LESS");
				statistic4.Set<TunableBasic>("stat", "16659");
				// A single test group combines a club_gathering_test and a club_test. The
				// gathering test uses any club, requires a gathering to exist, and puts both
				// subject and target in it. The club test also uses any club and sets
				// affordance_rule to is_encouraged.
				TunableList tunableList3 = tunableTuple.Get<TunableList>("tests").Add<TunableList>();
				TunableTuple tunableTuple3 = tunableList3.Add<TunableVariant>("club_gathering_test").Get<TunableTuple>("club_gathering_test");
				tunableTuple3.Set<TunableVariant>("club", "use_any_club");
				tunableTuple3.Set<TunableVariant>("club_gathering_status", "enabled").Set<TunableVariant>("enabled", "Gathering Exists");
				tunableTuple3.Set<TunableVariant>("subject_club_gathering_status", "enabled").Set<TunableVariant>("enabled", "In Gathering");
				tunableTuple3.Set<TunableVariant>("target_club_gathering_status", "enabled").Set<TunableVariant>("enabled", "In Gathering");
				TunableTuple tunableTuple4 = tunableList3.Add<TunableVariant>("club_test").Get<TunableTuple>("club_test");
				tunableTuple4.Set<TunableVariant>("affordance_rule", "enabled").Set<TunableVariant>("enabled", "is_encouraged");
				tunableTuple4.Set<TunableVariant>("club", "use_any_club");
			}
			/// <summary>
			/// Appends five _static_commodities entries with desire 1, 4, unset, 2 and 2. The third
			/// entry writes only its static_commodity id.
			/// </summary>
			protected void TuneStaticCommodities() {
				TunableList tun38 = Tuning
					.Get<TunableList>( "_static_commodities" );
				TunableTuple spam39 = tun38
					.Add<TunableTuple>();
				spam39
					.Set<TunableBasic>( "desire", "1" );
				spam39
					.Set<TunableBasic>( "static_commodity", "182773" );
				TunableTuple spam53 = tun38
					.Add<TunableTuple>();
				spam53
					.Set<TunableBasic>( "desire", "4" );
				spam53
					.Set<TunableBasic>( "static_commodity", "153045" );
				tun38
					.Add<TunableTuple>()
					.Set<TunableBasic>( "static_commodity", "137514" );
				TunableTuple spam75 = tun38
					.Add<TunableTuple>();
				spam75
					.Set<TunableBasic>( "desire", "2" );
				spam75
					.Set<TunableBasic>( "static_commodity", "123949" );
				TunableTuple spam76 = tun38
					.Add<TunableTuple>();
				spam76
					.Set<TunableBasic>( "desire", "2" );
				spam76
					.Set<TunableBasic>( "static_commodity", "145115" );
			}

			/// <summary>
			/// test_globals is a flat list: each appended variant is one test. In test and
			/// test_autonomous, by contrast, each element is a group of tests.
			/// </summary>
			protected void TuneTestConditions() {
				TunableList tun44 = Tuning
					.Get<TunableList>( "test_globals" );
				// The first test blacklists buff 99711 with subject TargetSim. The next blacklists
				// trait 133798, also for TargetSim.
				TunableTuple spam77 = tun44
					.Add<TunableVariant>( "buff" )
					.Get<TunableTuple>( "buff" );
				spam77
					.Get<TunableList>( "blacklist" )
					.Add<TunableBasic>( "99711" );
				spam77
					.Set<TunableEnum>( "subject", "TargetSim" );
				TunableTuple spam78 = tun44
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" );
				spam78
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "133798" );
				spam78
					.Set<TunableEnum>( "subject", "TargetSim" );
				tun44
					.Add<TunableVariant>( "test_set_reference" )
					.Set<TunableBasic>( "test_set_reference", "98923" );
				// Trait 153867 is blacklisted twice, once with no subject and once for TargetSim.
				// Buff 153741 follows the same pattern further down.
				tun44
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" )
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "153867" );
				TunableTuple spam82 = tun44
					.Add<TunableVariant>( "trait" )
					.Get<TunableTuple>( "trait" );
				spam82
					.Get<TunableList>( "blacklist_traits" )
					.Add<TunableBasic>( "153867" );
				spam82
					.Set<TunableEnum>( "subject", "TargetSim" );
				// user_running_interaction tests Actor with test_for_not_running set to True
				// against affordance 106223.
				TunableTuple spam84 = tun44
					.Add<TunableVariant>( "user_running_interaction" )
					.Get<TunableTuple>( "user_running_interaction" );
				spam84
					.Get<TunableList>( "affordances" )
					.Add<TunableBasic>( "106223" );
				spam84
					.Set<TunableEnum>( "participant", "Actor" );
				spam84
					.Set<TunableBasic>( "test_for_not_running", "True" );
				// Two relationship tests require bit 15803 through match_all. The first sets
				// num_relations to 0 with subject Actor. The second sets num_relations to 1 with
				// target_sim Listeners.
				TunableTuple spam85 = tun44
					.Add<TunableVariant>( "relationship" )
					.Get<TunableTuple>( "relationship" );
				spam85
					.Set<TunableBasic>( "num_relations", "0" );
				spam85
					.Get<TunableTuple>( "required_relationship_bits" )
					.Get<TunableList>( "match_all" )
					.Add<TunableBasic>( "15803" );
				spam85
					.Get<TunableList>( "subject" )
					.Add<TunableEnum>( "Actor" );
				TunableTuple spam87 = tun44
					.Add<TunableVariant>( "relationship" )
					.Get<TunableTuple>( "relationship" );
				spam87
					.Set<TunableBasic>( "num_relations", "1" );
				spam87
					.Get<TunableTuple>( "required_relationship_bits" )
					.Get<TunableList>( "match_all" )
					.Add<TunableBasic>( "15803" );
				spam87
					.Get<TunableList>( "target_sim" )
					.Add<TunableEnum>( "Listeners" );
				tun44
					.Add<TunableVariant>( "test_set_reference" )
					.Set<TunableBasic>( "test_set_reference", "29473" );
				tun44
					.Add<TunableVariant>( "test_set_reference" )
					.Set<TunableBasic>( "test_set_reference", "29474" );
				tun44
					.Add<TunableVariant>( "test_set_reference" )
					.Set<TunableBasic>( "test_set_reference", "36170" );
				tun44
					.Add<TunableVariant>( "buff" )
					.Get<TunableTuple>( "buff" )
					.Get<TunableList>( "blacklist" )
					.Add<TunableBasic>( "153741" );
				TunableTuple spam96 = tun44
					.Add<TunableVariant>( "buff" )
					.Get<TunableTuple>( "buff" );
				spam96
					.Get<TunableList>( "blacklist" )
					.Add<TunableBasic>( "153741" );
				spam96
					.Set<TunableEnum>( "subject", "TargetSim" );
				tun44
					.Add<TunableVariant>( "buff" )
					.Get<TunableTuple>( "buff" )
					.Get<TunableList>( "blacklist" )
					.Add<TunableBasic>( "182289" );
			}

		}

		/// <summary>
		/// Declares the five loot flags. Their keys are exactly the strings passed as the last
		/// argument to TuneLootList: Success and Failure for the fallbacks, ClubGatheringSuccess
		/// and ClubGatheringFailure for the club outcome, and Brawl for the brawl outcome. Keep the
		/// names identical on both sides when renaming.
		/// </summary>
		public class LootValue : SocialLootValue {

			protected override void OnSetup( PropSchema schema ) {
				base.OnSetup( schema );
				// The two success flags pass true as the second constructor argument. The three
				// other plugs use the label-only constructor.
				schema.Add( "Success", new BooleanPlug( "Run on success", true ) );
				schema.Add( "ClubGatheringSuccess", new BooleanPlug( "Run on success during club gathering", true ) );
				schema.Add( "Failure", new BooleanPlug( "Run on failure" ) );
				schema.Add( "ClubGatheringFailure", new BooleanPlug( "Run on failure during club gathering" ) );
				schema.Add( "Brawl", new BooleanPlug( "Run during neighborhood brawl holiday" ) );
			}

		}

	}

}
