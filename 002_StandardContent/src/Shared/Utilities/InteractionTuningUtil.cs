using Constructor.Components;
using Constructor.Tuning;
using Constructor.Utilities;
using System.Collections.Generic;

namespace StandardContent.Shared.Utilities
{
	/// <summary>
	/// Extension helpers that write interaction settings into tuning trees; every id is stored as
	/// its decimal string, e.g. 12345UL becomes "12345".
	/// </summary>
	public static class InteractionTuningUtil
	{
		/// <summary>
		/// Add a basic extra outcome to this interaction which allows you to broadcast a situation/job.
		/// </summary>
		/// <param name="list">The tunable list to add this extra outcome to.</param>
		/// <param name="broadcasterId">The broadcaster instance id.</param>
		/// <param name="participant">The participant a name should be set to.</param>
		public static void TuneBasicExtrasBroadcaster(this TunableList list, ulong broadcasterId, string participant = null)
		{
			var extra = list.AddVariant<TunableTuple>("broadcaster");
			extra.Get<TunableList>("broadcaster_types").Add<TunableTuple>().Set<TunableBasic>("item", broadcasterId.ToString());

			// Any non-null participant, even an empty string, sets the fixed value "TargetSim";
			// the argument's text itself is never written.
			if (participant != null)
			{
				extra.Set<TunableEnum>("participant", "TargetSim");
			}
		}

		/// <summary>
		/// Add a basic extra outcome to this interaction which allows you to give your self a loot.
		/// </summary>
		/// <param name="list">The tunable list to add this extra outcome to.</param>
		/// <param name="lootId">The loot instance id.</param>
		/// <param name="beginning">Whether the loot should be given at the beginning or at the end.</param>
		public static void TuneBasicExtrasLoot(this TunableList list, ulong lootId, bool beginning = false)
		{
			var extra = list.AddVariant<TunableTuple>("loot");
			extra.Get<TunableList>("loot_list").Add<TunableBasic>(lootId.ToString());

			// When false, no "timing" entry is written at all, so the tuning keeps its own default
			// timing.
			if (beginning)
			{
				extra.Set<TunableVariant>("timing", "at_beginning");
			}
		}

		/// <summary>
		/// Add a basic extra outcome to this interaction which allows you to give your self multiple loots.
		/// </summary>
		/// <param name="list">The tunable list to add this extra outcome to.</param>
		/// <param name="lootIds">A list of loot instance ids.</param>
		/// <param name="beginning">Whether the loot should be given at the beginning or at the end.</param>
		public static void TuneBasicExtrasLoot(this TunableList list, IEnumerable<string> lootIds, bool beginning = false)
		{
			var extra = list.AddVariant<TunableTuple>("loot");
			// An empty sequence still adds the loot variant, just with an empty loot_list.
			extra.Get<TunableList>("loot_list").AddRange<TunableBasic>(lootIds);

			// Same rule as the single-id overload: "timing" is written only when loot is wanted at
			// the beginning.
			if (beginning)
			{
				extra.Set<TunableVariant>("timing", "at_beginning");
			}
		}

		/// <summary>
		/// Tune a tunable tuple of aspirations cats tuning for cat ref measurements for a list of score carriers, for radio stations this can be seen under 'Low Influence on Overall Score and List of Memories'.
		/// </summary>
		/// <param name="list">The tunable list, which needs to be of the aspiration cats tuning.</param>
		/// <param name="key">The loot or cas part instance id to retrieve measurements for.</param>
		/// <param name="value">The magnitude of influence. The higher the value, the more the category will be influenced.</param>
		public static void TuneContentScoreValue(this TunableList list, string key, int value = 1) => TuneContentScoreValue(list, ulong.Parse(key), value);

		public static void TuneContentScoreValue(this TunableList list, ulong key, int value = 1)
		{
			var tuple = list.Add<TunableTuple>();

			tuple.Set<TunableBasic>("key", key.ToString());

			// A value of 1 is left unwritten and relies on the tuning default, so passing 1 and
			// omitting the argument give the same output.
			if (value != 1)
			{
				tuple.Set<TunableBasic>("value", value.ToString());
			}
		}

		/// <summary>
		/// Add a basic extra outcome to this interaction which allows you to give adults the ability to act like a baby.
		/// </summary>
		/// <param name="list">The tunable list to add this extra outcome to.</param>
		/// <param name="displayName">The disclipline name.</param>
		/// <param name="lootIds">A list of loot instance ids which are the beginning, middle and end part of the acting like a baby animation.</param>
		/// <param name="templateAffordance">The super interaction instance id defining the behaviour with enabling/disabling the other interactions if this interaction is active.</param>
		public static void TuneDiscipline(this TunableList list, string displayName, IEnumerable<string> lootIds, ulong templateAffordance)
		{
			var discipline = list.AddVariant<TunableTuple>("discipline");

			discipline.Set<TunableBasic>("display_name_override", displayName);
			// All loot ids go into one loot extra, in the order given, so the caller's sequence
			// sets the beginning, middle and end order.
			discipline.Get<TunableList>("outcome_basic_extras").AddVariant<TunableTuple>("loot").Get<TunableList>("loot_list").AddRange<TunableBasic>(lootIds);
			discipline.Set<TunableBasic>("template_affordance", templateAffordance.ToString());
		}

		/// <summary>
		/// Tune a tuple of an interaction to have a front page cooldown which prevents autonomy from choosing the specific interaction for an amount of time which is random.
		/// </summary>
		/// <param name="tuple">The tuple of an interaction which needs to have tuningDisplayMode == ExportDisplayMode.FrontPage on the interaction.</param>
		/// <param name="lowerBound">The lower bound of time in gameplay minutes for the cooldown.</param>
		/// <param name="upperBound">The upper bound of time in gameplay minutes for the cooldown.</param>
		/// <param name="penalty">The amount of a penalty applied to the interaction utility if sim is on cooldown.</param>
		public static void TuneFrontPageCooldown(this TunableTuple tuple, int lowerBound, int upperBound, int penalty)
		{
			// Switching the variant to "enabled" is what creates the cooldown tuple; interval and
			// penalty are then written inside it.
			var cooldown = tuple.SetVariant<TunableTuple>("front_page_cooldown", "enabled");
			var interval = cooldown.Get<TunableTuple>("interval");

			// Bounds are written as given with no check, so the caller must keep lowerBound no
			// greater than upperBound.
			interval.Set<TunableBasic>("lower_bound", lowerBound.ToString());
			interval.Set<TunableBasic>("upper_bound", upperBound.ToString());

			cooldown.Set<TunableBasic>("penalty", penalty.ToString());
		}

		/// <summary>
		/// Tune a tuple with custom extra loot values from a loot components list.
		/// </summary>
		/// <param name="tuple">The tuple of an affordance which needs to have a loot list.</param>
		/// <param name="compo">The component which has the loot list.</param>
		/// <param name="standardValues">Standard loot value ids, which are ids which will be tuned regardless.</param>
		/// <param name="customValuesBoolProp">The boolean property which declares if a loot should be tuned if set to true.</param>
		public static void TuneLootList(this TunableTuple tuple, Component compo, IEnumerable<string> standardValues, string customValuesBoolProp)
		{
			// Standard values always go first, ahead of the introduction loot and any custom
			// loots, keeping that order in the list.
			var list = tuple.Get<TunableList>("loot_list").AddRange<TunableBasic>(standardValues);

			if (PropGetter.GetValueAsBool(compo, "IsIntroduction"))
			{
				list.Add<TunableBasic>("11029");
			}

			// Each loot component is included only when its own property named by
			// customValuesBoolProp is true; its "Value" is then added.
			foreach (var loot in CompoFinderUtil.GetAllCompos(PropGetter.GetCollection(compo, "Loot")))
			{
				if (PropGetter.GetValueAsBool(loot, customValuesBoolProp))
				{
					list.AddItemFromProperty<TunableBasic>(PropGetter.GetObject(loot, "Value"));
				}
			}
		}

		/// <summary>
		/// Add a reaction animation to this tunable list setup for reaction animations.
		/// </summary>
		/// <param name="list">The tunable list to tune the animation in.</param>
		/// <param name="animationId">The instance id for the animation.</param>
		/// <param name="target">Enum: "Actor" or "TargetSim".</param>
		public static void TuneReactionAnimation(this TunableList list, ulong animationId, string target = "Actor")
		{
			var tuning = list.Add<TunableTuple>();

			tuning.Set<TunableEnum>("target", target);
			tuning.Get<TunableTuple>("animation").Set<TunableBasic>("factory", animationId.ToString());
		}

		/// <summary>
		/// Tune a tuple that has the simple animation ref tuning setup.
		/// </summary>
		/// <param name="tuple">The tunable tuple tune the animation ref in.</param>
		/// <param name="balloonCategoryId">The balloon category instance id.</param>
		/// <param name="animationId">The instance id for the animation.</param>
		/// <param name="targetAnimationId">The instance id for the target animation.</param>
		/// <param name="showProhibitOnTarget">Whether a balloon with a prohibit icon should show on the target Sim.</param>
		/// <param name="isTuple">Whether the TunableTuple argument is the animation_ref tuple, if False a new TunableTuple will be set up by this function.</param>
		public static void TuneSimpleAnimation(this TunableTuple tuple, ulong balloonCategoryId, ulong animationId, ulong targetAnimationId = 0, bool showProhibitOnTarget = false, bool isTuple = false)
		{
			// With isTuple false the animation_ref variant is switched on here; with true the
			// existing animation_ref tuple is read and filled.
			var animRef = !isTuple ? tuple.SetVariant<TunableTuple>("animation_ref", "enabled") : tuple.Get<TunableTuple>("animation_ref");
			animRef.Set<TunableBasic>("factory", animationId.ToString());
			var overrides = animRef.Get<TunableTuple>("overrides");

			// A category id of 0 means no balloons, and the prohibit balloon is skipped too even
			// if showProhibitOnTarget is true.
			if (balloonCategoryId != 0)
			{
				var balloons = overrides.SetVariant<TunableList>("balloons", "enabled");
				// The Actor balloon is added before the prohibit balloon, so it stays first in the
				// list even though it is filled in after.
				var balloon = balloons.Add<TunableTuple>();

				if (showProhibitOnTarget)
				{
					var balloonProhibit = balloons.Add<TunableTuple>();

					var balloonProhibitIcon = balloonProhibit.Get<TunableList>("balloon_choices").Add<TunableTuple>().SetVariant<TunableTuple>("item", "balloon_icon");

					balloonProhibitIcon.Set<TunableEnum>("balloon_type", "SPEECH");
					balloonProhibitIcon.SetVariant<TunableTuple>("icon", "participant").Get<TunableList>("participant_type").Add<TunableEnum>("Actor");
					balloonProhibitIcon.Set<TunableBasic>("overlay", "2f7d0004:00000000:ab4a67c934164fb1");

					// The prohibit balloon shows on the target Sim half a second late, while its
					// icon is drawn from the Actor participant.
					balloonProhibit.Set<TunableBasic>("balloon_delay", "0.5");
					balloonProhibit.Get<TunableList>("balloon_target").Add<TunableEnum>("TargetSim");
				}

				balloon.Get<TunableList>("balloon_choices").Add<TunableTuple>().SetVariant<TunableBasic>("item", "balloon_category", balloonCategoryId.ToString());
				balloon.Get<TunableList>("balloon_target").Add<TunableEnum>("Actor");
			}

			// A target animation id of 0 leaves the reactionlet unset, so no animation plays on
			// the target.
			if (targetAnimationId != 0)
			{
				overrides.SetVariant<TunableTuple>("reactionlet", "enabled").SetVariant<TunableTuple>("selector", "single_ref").Set<TunableBasic>("factory", targetAnimationId.ToString());
			}
		}

		/// <summary>
		/// Add a static commodity.
		/// </summary>
		/// <param name="list">The tunable list to tune.</param>
		/// <param name="commodity">The commodity instance id.</param>
		/// <param name="desire">Desire parameter is always needed if not 0.</param>
		public static void TuneStaticCommodity(this TunableList list, ulong commodity, int desire = 0)
		{
			var tuple = list.Add<TunableTuple>();

			// Desire is written only when it is non-zero, and it goes in ahead of
			// static_commodity.
			if (desire != 0)
			{
				tuple.Set<TunableBasic>("desire", desire.ToString());
			}

			tuple.Set<TunableBasic>("static_commodity", commodity.ToString());
		}
	}
}
