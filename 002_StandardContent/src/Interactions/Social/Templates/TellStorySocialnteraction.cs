/*
 * Builds the template for a story-telling social interaction. The component schema gains three
 * animation references, and an export script writes fixed values into a nested tuning tree of
 * lists, tuples and variants. GetExportScript returns a BaseExportScript; its Run calls the base
 * run, then a fixed sequence of Tune methods that all write into the shared this.Tuning tree and
 * read component props from this.Compo through PropGetter. The outcome methods pass an animation
 * prop id and an outcome key to InteractionTuningUtil helpers: the prop ids are the ones OnSetup
 * adds, and the five outcome keys are the boolean ids LootValue declares.
 */
namespace StandardContent.Interactions.Social.Templates
{
  using System;
  using System.Collections.Generic;
  using Constructor;
  using Constructor.Attributes;
  using Constructor.Components;
  using Constructor.Interfaces;
  using Constructor.PropertyNodes.Plugs;
  using Constructor.PropertyNodes.Plugs.Schemas;
  using Constructor.PropertyNodes.Plugs.References;
  using Constructor.Scripts;
  using Constructor.Tuning;
  using Constructor.Utilities;
  using StandardContent.Interactions.Animations;
  using StandardContent.Interactions.Social.Templates.Bases;
  using StandardContent.Shared.Utilities;

  /// <summary>
  /// A SocialOutcome marked with AcceptedByElement for SocialInteraction. It supplies a label, the
  /// loot schema type, three animation schema entries and the export script that writes this
  /// interaction's tuning.
  /// </summary>
  [AcceptedByElement(typeof(SocialInteraction))]
  public class TellStorySocialnteraction : SocialOutcome
  {
    public override string Label { get; } = "Tell Story Interaction";

    /// <summary>
    /// Points at the nested LootValue class declared at the end of this file, whose schema adds one
    /// boolean flag for each of the five outcome keys used by the export script.
    /// </summary>
    public override Type LootType { get; } = typeof(LootValue);

    /// <summary>
    /// The three names equal the ids OnSetup adds below and the ids the export script reads with
    /// PropGetter.GetRefInt. Renaming one means renaming it in all three places, or the reads will
    /// look up a prop that does not exist.
    /// </summary>
    protected override IEnumerable<string> ExtraPropsToBuildDeprecated { get; } = new[] { "LoopingAnimation", "SuccessAnimation", "FailureAnimation" };

    /// <summary>
    /// Ignores both arguments and builds a new BaseExportScript on every call, so no script state
    /// carries over between exports.
    /// </summary>
    public override ExportScript GetExportScript(Component component, object parameter = null)
    {
      return new BaseExportScript();
    }

    /// <summary>
    /// Calls the base first so the inherited schema entries come before the three animation
    /// references added here. Each reference is typed as Animation, starts in input mode with a
    /// preset default input, and offers presets from the Animation directory.
    /// </summary>
    protected override void OnSetup(PropSchema schema)
    {
      base.OnSetup(schema);

      // Read by TuneBasicExtras for the looping animation of the basic content.
      schema.Add(new RefSchemaItemCreator("LoopingAnimation", typeof(Animation))
      {
        Label = "Looping Animation",
        DefaultType = RefTypes.Input,
        DefaultInput = "11957 <<< Tell Story",
        PresetDir = "Animation",
      });

      // Read by TuneOutcome for the fallback outcome and by TuneOutcome1ExtremeSuccess, the two
      // outcomes that do not end in failure.
      schema.Add(new RefSchemaItemCreator("SuccessAnimation", typeof(Animation))
      {
        Label = "Success Animation",
        DefaultType = RefTypes.Input,
        DefaultInput = "11958 <<< Tell Story Success",
        PresetDir = "Animation",
      });

      // Read by the three failure outcomes: TuneOutcome2SomewhatFailure,
      // TuneOutcome3ExtremeFailure and TuneOutcome4SocialFailure.
      schema.Add(new RefSchemaItemCreator("FailureAnimation", typeof(Animation))
      {
        Label = "Failure Animation",
        DefaultType = RefTypes.Input,
        DefaultInput = "11956 <<< Tell Story Failure",
        PresetDir = "Animation",
      });
    }

    #region Exports
    /// <summary>
    /// Export script for this interaction. It derives from SocialExportScript, writes every value
    /// as a string into this.Tuning, and reads the animation and balloon props of the component
    /// through this.Compo.
    /// </summary>
    protected class BaseExportScript : SocialExportScript
    {
      /// <summary>
      /// Order matters only where two steps touch the same node. The sub_action weight is written
      /// after TuneOutcome, and the snippet call is the last step, after all tuning has been
      /// written.
      /// </summary>
      protected override void Run()
      {
        // Runs before any of the steps below, so every value written here lands on the tree after
        // the inherited social export has run.
        base.Run();

        // Adds the two static commodity entries.
        this.TuneStaticCommodities();
        // Sets up the looping animation, its fixed-length exit condition, and the loot and
        // broadcaster extras.
        this.TuneBasicExtras();
        // Enables the content score and fills its four preference lists.
        this.TuneContentScore();
        // Builds the fallback outcome and the four tested outcomes. It must run before any later
        // step that reads or changes the outcome section.
        this.TuneOutcome();

        // Written after the outcome and score steps. Like every TunableBasic value in this file,
        // the number is passed as a string.
        this.Tuning.Get<TunableTuple>("sub_action").Set<TunableBasic>("base_weight", "2");  // EA Error.

        // Autonomy tests are written into test_autonomous. This tree is separate from the
        // test_globals written by the next call.
        this.TuneAutonomyTestConditions();
        this.TuneTestConditions();

        // The last call of Run; it passes two fixed numeric ids to AddToSnippet once all tuning is
        // in place.
        this.AddToSnippet(24508, 163702);
      }

      /// <summary>
      /// Appends two inner lists to test_autonomous. Each inner list holds two test set references,
      /// and reference 34737 appears in both, paired with 31094 in the first and 126907 in the
      /// second.
      /// </summary>
      protected void TuneAutonomyTestConditions()
      {
        var testsList = this.Tuning.Get<TunableList>("test_autonomous");

        /// <summary>has_content_bit_17 with 31094, 34737.</summary>
        var listOfTests1 = testsList.Add<TunableList>();
        // Each entry is added as a test_set_reference variant and its same-named field is then set
        // to the reference id.
        listOfTests1.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "31094");
        listOfTests1.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "34737");

        /// <summary>has_interest_7 with 126907, 34737.</summary>
        var listOfTests2 = testsList.Add<TunableList>();
        // The second group repeats the shared 34737 reference after its own first reference.
        listOfTests2.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "126907");
        listOfTests2.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "34737");
      }

      /// <summary>
      /// Configures the basic content of the interaction. It selects the looping_animation variant,
      /// tunes its animation, and adds a literal conditional action that exits naturally after a
      /// fixed time. It then appends two loot extras and two broadcaster extras to basic_extras.
      /// </summary>
      protected void TuneBasicExtras()
      {
        // Set on a variant picks the named branch, and the following Get with the same name
        // descends into that branch's tuple. The rest of this file uses the same pattern.
        var loopingAnimationList = this.Tuning.Set<TunableVariant>("basic_content", "looping_animation").Get<TunableTuple>("looping_animation");
        // The helper receives the tuple plus two ints read from the component. BalloonCategory is
        // not one of the three props this class adds in OnSetup.
        InteractionTuningUtil.TuneSimpleAnimation(
          loopingAnimationList,
          PropGetter.GetRefInt(this.Compo, "BalloonCategory"),
          PropGetter.GetRefInt(this.Compo, "LoopingAnimation"));
        // Adds one conditional action of the literal kind and keeps a handle to its tuple, so the
        // condition and the action below are written to the same entry.
        var conditionalActionLiteral = loopingAnimationList.Get<TunableList>("conditional_actions").Add<TunableVariant>("literal").Get<TunableTuple>("literal");
        // A time_based condition appended to the literal action's condition list.
        var literalCondition = conditionalActionLiteral.Get<TunableList>("conditions").Add<TunableVariant>("time_based").Get<TunableTuple>("time_based");
        // With min_time and max_time both 7, the time range has no spread, so the condition always
        // uses a single fixed value of 7.
        literalCondition.Set<TunableBasic>("max_time", "7");
        literalCondition.Set<TunableBasic>("min_time", "7");
        // The action taken when the time condition is met. It is set on the literal tuple, not on
        // the condition.
        conditionalActionLiteral.Set<TunableEnum>("interaction_action", "EXIT_NATURALLY");

        var basicExtras = this.Tuning.Get<TunableList>("basic_extras");

        // The first of two separate loot extras. Each loot id gets its own basic_extras entry, so
        // each can carry its own timing.
        var tunePick = basicExtras.Add<TunableVariant>("loot").Get<TunableTuple>("loot");
        tunePick.Get<TunableList>("loot_list").Add<TunableBasic>("162659"); // Freetime_Feeling.

        var tuneTimeThis = basicExtras.Add<TunableVariant>("loot").Get<TunableTuple>("loot");
        tuneTimeThis.Get<TunableList>("loot_list").Add<TunableBasic>("165621"); // Interaction_Outcome_Success.
        // Only this second loot entry sets timing; the first keeps whatever timing its tuple
        // defaults to.
        tuneTimeThis.Set<TunableVariant>("timing", "at_beginning");

        // Two broadcaster extras share broadcaster item 125441. The first leaves participant at
        // its default.
        var tuneBroadcasterIsTime = basicExtras.Add<TunableVariant>("broadcaster").Get<TunableTuple>("broadcaster");
        tuneBroadcasterIsTime.Get<TunableList>("broadcaster_types").Add<TunableTuple>().Set<TunableBasic>("item", "125441"); // Interaction_Story_Tell.

        var tuneThisBroadcastingToHim = basicExtras.Add<TunableVariant>("broadcaster").Get<TunableTuple>("broadcaster");
        tuneThisBroadcastingToHim.Get<TunableList>("broadcaster_types").Add<TunableTuple>().Set<TunableBasic>("item", "125441"); // Interaction_Story_Tell.
        tuneThisBroadcastingToHim.Set<TunableEnum>("participant", "TargetSim");
      }

      /// <summary>
      /// Switches content_score to enabled and fills it: base score, front page cooldown, then
      /// mood, relationship bit, social context and trait preference lists. Entries that set only a
      /// key keep their tuple's default value; only entries with an explicit value override it.
      /// </summary>
      protected void TuneContentScore()
      {
        // Selects the enabled branch of content_score; every later write in this method goes under
        // contentTuple.
        var contentTuple = this.Tuning.Set<TunableVariant>("content_score", "enabled").Get<TunableTuple>("enabled");
        // Base score of 5 before any preference adjustments.
        contentTuple.Set<TunableBasic>("base_score", "5");

        // The cooldown variant is switched to enabled in the same way as the score itself; its
        // interval and penalty are written below.
        var frontPageCooldown = contentTuple.Set<TunableVariant>("front_page_cooldown", "enabled").Get<TunableTuple>("enabled");
        var interval = frontPageCooldown.Get<TunableTuple>("interval");
        // Lower and upper bound are both 60, so the interval is fixed rather than random.
        interval.Set<TunableBasic>("lower_bound", "60");
        interval.Set<TunableBasic>("upper_bound", "60");
        // Penalty of -4 against the base score of 5, written as a string with its minus sign.
        frontPageCooldown.Set<TunableBasic>("penalty", "-4");

        // Fake Emotions.
        var moodPref = contentTuple.Get<TunableList>("mood_preference");
        // Fifteen mood entries with consecutive keys 14632 to 14646, each given an explicit value
        // from 0 to 3. For example, 14637, 14640, 14645 and 14646 get 3, and 14632 gets 0. The
        // local variable names are only handles; the key and value strings are what get written.
        var currentMood = moodPref.Add<TunableTuple>();
        currentMood.Set<TunableBasic>("key", "14632"); // BBAT_Playful.
        // Zero is written explicitly here rather than left to the default, as it is for every mood
        // entry.
        currentMood.Set<TunableBasic>("value", "0");
        var coasty = moodPref.Add<TunableTuple>();
        coasty.Set<TunableBasic>("key", "14633"); // BBAT_Mischievous.
        coasty.Set<TunableBasic>("value", "0");
        var evil = moodPref.Add<TunableTuple>();
        evil.Set<TunableBasic>("key", "14634"); // BBAT_Happy.
        evil.Set<TunableBasic>("value", "2");
        var flirty = moodPref.Add<TunableTuple>();
        flirty.Set<TunableBasic>("key", "14635"); // BBAT_Angry.
        flirty.Set<TunableBasic>("value", "0");
        var glum = moodPref.Add<TunableTuple>();
        glum.Set<TunableBasic>("key", "14636"); // BBAT_Sad.
        glum.Set<TunableBasic>("value", "2");
        var hedonistic = moodPref.Add<TunableTuple>();
        hedonistic.Set<TunableBasic>("key", "14637"); // BBAT_Surprised.
        hedonistic.Set<TunableBasic>("value", "3");
        var inappropriate = moodPref.Add<TunableTuple>();
        inappropriate.Set<TunableBasic>("key", "14638"); // BBAT_Afraid.
        inappropriate.Set<TunableBasic>("value", "1");
        var inquisitive = moodPref.Add<TunableTuple>();
        inquisitive.Set<TunableBasic>("key", "14639"); // BBAT_Tense.
        inquisitive.Set<TunableBasic>("value", "2");
        var sleepy = moodPref.Add<TunableTuple>();
        sleepy.Set<TunableBasic>("key", "14640"); // BBAT_Dreamy.
        sleepy.Set<TunableBasic>("value", "3");
        var woozy = moodPref.Add<TunableTuple>();
        woozy.Set<TunableBasic>("key", "14641"); // BBAT_Confident.
        woozy.Set<TunableBasic>("value", "2");
        var bestFriendEmotion = moodPref.Add<TunableTuple>();
        bestFriendEmotion.Set<TunableBasic>("key", "14642"); // BBAT_Embarrassed.
        bestFriendEmotion.Set<TunableBasic>("value", "2");
        var attractedToEmotion = moodPref.Add<TunableTuple>();
        attractedToEmotion.Set<TunableBasic>("key", "14643"); // BBAT_Delighted.
        attractedToEmotion.Set<TunableBasic>("value", "0");
        var competitiveEmotion = moodPref.Add<TunableTuple>();
        competitiveEmotion.Set<TunableBasic>("key", "14644"); // BBAT_Energetic.
        competitiveEmotion.Set<TunableBasic>("value", "1");
        var nearFamilyEmotion = moodPref.Add<TunableTuple>();
        nearFamilyEmotion.Set<TunableBasic>("key", "14645"); // BBAT_LuckyRoller.
        nearFamilyEmotion.Set<TunableBasic>("value", "3");
        var nearFamilyMemberEmotion = moodPref.Add<TunableTuple>();
        nearFamilyMemberEmotion.Set<TunableBasic>("key", "14646"); // BBAT_LuckyDoubles.
        nearFamilyMemberEmotion.Set<TunableBasic>("value", "3");

        // Relationship bits.
        var relBitPreference = contentTuple.Get<TunableList>("relationship_bit_preference");
        // Each relationship bit gets a key but no value, so all of these keep the tuple's default
        // value. The list order follows the calls, not the numeric order of the ids.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "10150"); // DepartureDiscussed.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15792"); // Acquainted.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15794"); // Friendly.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15795"); // Close.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15796"); // Good.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15797"); // Excellent.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15798"); // Great.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15799"); // Amazing.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15800"); // EverlastingFriend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15802"); // Enemy.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15811"); // CoworkerAcquainted.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15812"); // CoworkerFriendly.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15814"); // CoworkerClose.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15815"); // CoworkerGood.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15816"); // CoworkerExcellent.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15817"); // CoworkerGreat.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15822"); // CoworkerEverlastingFriend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15825"); // ActorIsTrueLove.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15828"); // JustKissed.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15829"); // ActorCoworkerAcquainted.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15830"); // ActorCoworkerFriendly.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15831"); // ActorCoworkerClose.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15832"); // ActorCoworkerGood.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15833"); // ActorCoworkerExcellent.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15834"); // ActorCoworkerGreat.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15835"); // ActorCoworkerAmazing.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15836"); // ActorCoworkerEverlastingFriend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15837"); // TargetSimCoworkerAcquainted.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15838"); // TargetSimCoworkerFriendly.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15839"); // TargetSimCoworkerClose.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15840"); // TargetSimCoworkerGood.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15841"); // TargetSimCoworkerExcellent.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15842"); // TargetSimCoworkerGreat.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "15843"); // TargetSimCoworkerAmazing.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161909"); // actor_RelBit_Grieving_Friend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161910"); // actor_RelBit_Grieving_Partner.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161911"); // actor_RelBit_Grieving_Family.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161922"); // targetSim_RelBit_Grieving_Friend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161923"); // targetSim_RelBit_Grieving_Partner.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161924"); // targetSim_RelBit_Grieving_Family.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161930"); // RelBit_Toast_BrideGroom_Friend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161931"); // RelBit_Toast_Bride_Friend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161932"); // RelBit_Toast_Groom_Friend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161933"); // RelBit_Toast_BrideGroom.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161934"); // RelBit_Toast_Bride.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161935"); // RelBit_Toast_Groom.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161968"); // RelBit_ToastedActor_Close.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161969"); // RelBit_ToastedActor_Excellent.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161970"); // RelBit_ToastedActor_Great.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161971"); // RelBit_ToastedActor_Amazing.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161972"); // RelBit_ToastedActor_EverlastingFriend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161973"); // RelBit_ToastedTeam_Close.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161974"); // RelBit_ToastedTeam_Excellent.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161975"); // RelBit_ToastedTeam_Great.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161976"); // RelBit_ToastedTeam_Amazing.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161977"); // RelBit_ToastedTeam_EverlastingFriend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161978"); // RelBit_ToastingActor_Close.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161979"); // RelBit_ToastingActor_Excellent.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161980"); // RelBit_ToastingActor_Great.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161981"); // RelBit_ToastingActor_Amazing.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161982"); // RelBit_ToastingActor_EverlastingFriend.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "161983"); // RelBit_ToastToast_Close.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "162482"); // PoolMonsterRel_1.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "26560"); // MannequinRel_IsArtThief.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "34619"); // RelBit_Colleague_RivalryCaptain_ActorIsCaptain.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "75294"); // ToltCabinFire_RomanceBit.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "77585"); // RelBit_OpenMicNight_IsOrganizer.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "77633"); // French Fairy 0.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "77634"); // LeaveTraceTest_151403.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "77647"); // Japanese Fairy 0.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "77648"); // LeaveTraceTest_151410.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "8802"); // GateFriendship1.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "8805"); // GateFriendship2.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "8807"); // GateFriendship3.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "8808"); // GateFriendship4.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "8809"); // GateFriendship5.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "8812"); // GateRomance1.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "8824"); // GateTeen_Friendship1.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "8826"); // GateTeen_Friendship2.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "8829"); // GateTeen_Romance1.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "99429"); // TutorialFriendshipRelationshipBit.
        relBitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "9989"); // TutorialRomanceRelationshipBit.

        // Social Context.
        var socialContextPref = contentTuple.Get<TunableList>("social_context_preference");
        // Mixes key-only entries with weighted ones. The weights written here are 10, -10, 3, 3,
        // -10, 3, 15, 0, 5 and 5. For example, 24085 gets the largest value, 15, while 24076 and
        // 24080 each get -10.
        socialContextPref.Add<TunableTuple>().Set<TunableBasic>("key", "111600"); // EligibleForHasCrush.
        socialContextPref.Add<TunableTuple>().Set<TunableBasic>("key", "111601"); // EligibleForHasNoCrush.
        socialContextPref.Add<TunableTuple>().Set<TunableBasic>("key", "111602"); // EligibleForViewAsMyCat.
        // Each weighted entry needs a named local, because both key and value must be set on the
        // same tuple; key-only entries chain Set directly onto Add.
        var eventGuests = socialContextPref.Add<TunableTuple>();
        eventGuests.Set<TunableBasic>("key", "24032"); // EventGuests.
        eventGuests.Set<TunableBasic>("value", "10");
        var originalTargetSimDenied = socialContextPref.Add<TunableTuple>();
        originalTargetSimDenied.Set<TunableBasic>("key", "24076"); // OriginalTargetSimDenied.
        originalTargetSimDenied.Set<TunableBasic>("value", "-10");
        var friends = socialContextPref.Add<TunableTuple>();
        friends.Set<TunableBasic>("key", "24077"); // Friends.
        friends.Set<TunableBasic>("value", "3");
        // Key-only entry, left at the default value.
        socialContextPref.Add<TunableTuple>().Set<TunableBasic>("key", "24078"); // PersonallyInvited.
        var familyMembers = socialContextPref.Add<TunableTuple>();
        familyMembers.Set<TunableBasic>("key", "24079"); // FamilyMembers.
        familyMembers.Set<TunableBasic>("value", "3");
        var officemates = socialContextPref.Add<TunableTuple>();
        officemates.Set<TunableBasic>("key", "24080"); // Officemates.
        officemates.Set<TunableBasic>("value", "-10");
        var acquaintances = socialContextPref.Add<TunableTuple>();
        acquaintances.Set<TunableBasic>("key", "24081"); // Acquaintances.
        acquaintances.Set<TunableBasic>("value", "3");
        socialContextPref.Add<TunableTuple>().Set<TunableBasic>("key", "24082"); // SpecialOccasion.
        socialContextPref.Add<TunableTuple>().Set<TunableBasic>("key", "24083"); // FriendOrFamily.
        // The largest social context weight in the list, 15.
        var schoolmatesPotential = socialContextPref.Add<TunableTuple>();
        schoolmatesPotential.Set<TunableBasic>("key", "24085"); // SchoolmatesPotential.
        schoolmatesPotential.Set<TunableBasic>("value", "15");
        socialContextPref.Add<TunableTuple>().Set<TunableBasic>("key", "24086"); // LeaveTrace.
        socialContextPref.Add<TunableTuple>().Set<TunableBasic>("key", "24087"); // CheckInvite.
        // Value 0 is written explicitly for this key.
        var posterityRelative = socialContextPref.Add<TunableTuple>();
        posterityRelative.Set<TunableBasic>("key", "24088"); // PosterityRelative.
        posterityRelative.Set<TunableBasic>("value", "0");
        // The two consecutive keys 24089 and 24090 both get value 5.
        var friendsOfOpposableFamily3496 = socialContextPref.Add<TunableTuple>();
        friendsOfOpposableFamily3496.Set<TunableBasic>("key", "24089"); // FriendsOfOpposableFamily3496.
        friendsOfOpposableFamily3496.Set<TunableBasic>("value", "5");
        var friendsOfOpposableFamily3501 = socialContextPref.Add<TunableTuple>();
        friendsOfOpposableFamily3501.Set<TunableBasic>("key", "24090"); // FriendsOfOpposableFamily3501.
        friendsOfOpposableFamily3501.Set<TunableBasic>("value", "5");

        // Traits.
        var traitPreference = contentTuple.Get<TunableList>("trait_preference");
        // All trait entries are key-only except 27915, which gets value 5.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "102336"); // OriginalTargetSimDenied.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "124879"); // bf_perk_bachelor.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "125437"); // trait_GreatAdventure_Royal_Heroic.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "126088"); // trait_Voyager.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "131783"); // SalarydayDeliversPaycheck.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "132589"); // HalloweenNonActivatedTrait.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "132627"); // bf_perk_thespian.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "157978"); // Trait_White_Sands_Resort_Wet_And_Wild_Waiver.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "157979"); // Trait_White_Sands_Resort_Exclusive_Resort_Experience.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16823"); // VampireMoodName_FinalMadness_Crazy.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16824"); // AwardTrait_GenericWorkaholic.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16826"); // AwardTrait_GenericCircus.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16830"); // AwardTrait_GenericTeen4.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16832"); // AwardTrait_GenericTeen6.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16833"); // AwardTrait_GenericGourmetFail.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16836"); // AwardTrait_GenericCarpentry.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16838"); // AwardTrait_GenericFood.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16841"); // AwardTrait_GenericSlump.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16843"); // AwardTrait_GenericChildBooks.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16844"); // AwardTrait_GenericBodybuilder.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16845"); // AwardTrait_Fitness.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16848"); // AwardTrait_GenericChildCrafts.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16850"); // AwardTrait_GenericAward.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16857"); // AwardTrait_GenericBadHabitSweets.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16858"); // AwardTrait_GenericBadHabitSlob.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "16860"); // AwardTrait_GenericBadHabitSmelly.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "27176"); // FriendshipBuddiesTrait.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "27419"); // PutBackAnimation_Trait.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "27454"); // trait_science_finalFrontier.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "27913"); // RomanceLTW_SuperFlirty.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "27914"); // RomanceLTW_Sleepyhead.
        // The only trait entry with an explicit value, which is why it needs a local handle.
        var hectareConeEater = traitPreference.Add<TunableTuple>();
        hectareConeEater.Set<TunableBasic>("key", "27915"); // Hectare_ConeEater.
        hectareConeEater.Set<TunableBasic>("value", "5");
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "27916"); // RomanceLTW_IQUp.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "27917"); // RomanceLTW_Surfer.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "27918"); // RomanceLTW_Family.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "29571"); // ScienceLTW_Pluto.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "34316"); // trait_ToppingHotdog.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "34317"); // trait_ToppingMustard.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "34318"); // trait_ToppingKetchup.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "34319"); // trait_ToppingRelish.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "34320"); // trait_ToppingBacon.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "9322"); // AttractionTrait_Femmefatale.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "9332"); // AttractionTrait_Mystery.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "9337"); // AttractionTrait_NaturalBeauty.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "9599"); // HighSchoolTrait_Pervert.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "9602"); // HighSchoolTrait_JetSetter.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "9604"); // HighSchoolTrait_Jock.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "9617"); // HighSchoolTrait_Geek.
        traitPreference.Add<TunableTuple>().Set<TunableBasic>("key", "9620"); // HighSchoolTrait_Tough.
      }

      /// <summary>
      /// Enables provided_template_affordances and appends seventeen discipline entries. Each entry
      /// sets a display name override, an outcome loot list and a template affordance id. The four
      /// keyboard groups each have three entries: two loots with 130279 or 11032, two loots with
      /// 130277, then only 130277. Sargona has two entries, followed by one entry each for guitar,
      /// cello and perk.
      /// </summary>
      protected void TuneDiscipline()
      {
        // Selecting enabled on the variant and descending to template_affordances gives the single
        // list that every entry below is added to.
        var disciplineTemplateAffordance = this.Tuning.Set<TunableVariant>("provided_template_affordances", "enabled").Get<TunableTuple>("enabled").Get<TunableList>("template_affordances");

        /// <summary>Performing_Artist + Piano + Intermediate.</summary>
        var affordance101 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        // The override is a hex string shared by all entries of the same instrument group; three
        // piano entries carry the same value.
        affordance101.Set<TunableBasic>("display_name_override", "0x7E02D3A5"); // Tell Story (Piano).
        // The loot list sits four levels down, inside outcome_basic_extras, a loot variant and its
        // tuple, and is kept in a local because two ids are added to it.
        var affordance101OutcomeList = affordance101.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance101OutcomeList.Add<TunableBasic>("167130");  // Skill_Outcome_Piano_Level_1.
        affordance101OutcomeList.Add<TunableBasic>("130279"); // Skill_Piano_Interaction_Drawing_Room_Exposure.
        affordance101.Set<TunableBasic>("template_affordance", "163246");  // Social_TellStory_Performing_Artist_Piano_TemplateAffordance.

        var affordance102 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        affordance102.Set<TunableBasic>("display_name_override", "0x7E02D3A5"); // Tell Story (Piano).
        var affordance102OutcomeList = affordance102.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance102OutcomeList.Add<TunableBasic>("167130");  // Skill_Outcome_Piano_Level_1.
        affordance102OutcomeList.Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance102.Set<TunableBasic>("template_affordance", "163247");  // Social_TellStory_Performing_Artist_Piano_Beginners_TemplateAffordance.

        var affordance103 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        affordance103.Set<TunableBasic>("display_name_override", "0x7E02D3A5"); // Tell Story (Piano).
        // A single-loot entry builds the whole path and adds its one id in one chained statement,
        // since no handle is needed afterwards.
        affordance103.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list").Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance103.Set<TunableBasic>("template_affordance", "162517");  // Social_TellStory_Performing_Artist_Piano_Casual_TemplateAffordance.

        /// <summary>Performing_Artist + Harpsichord + Intermediate.</summary>
        var affordance104 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        // The harpsichord group repeats the piano pattern with its own override and template ids
        // but the same loot ids.
        affordance104.Set<TunableBasic>("display_name_override", "0xFB7A4F17"); // Tell Story (Harpsichord).
        var affordance104OutcomeList = affordance104.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance104OutcomeList.Add<TunableBasic>("167130");  // Skill_Outcome_Piano_Level_1.
        affordance104OutcomeList.Add<TunableBasic>("130279"); // Skill_Piano_Interaction_Drawing_Room_Exposure.
        affordance104.Set<TunableBasic>("template_affordance", "163258");  // Social_TellStory_Performing_Artist_Harpsichord_TemplateAffordance.

        var affordance105 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        affordance105.Set<TunableBasic>("display_name_override", "0xFB7A4F17"); // Tell Story (Harpsichord).
        var affordance105OutcomeList = affordance105.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance105OutcomeList.Add<TunableBasic>("167130");  // Skill_Outcome_Piano_Level_1.
        affordance105OutcomeList.Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance105.Set<TunableBasic>("template_affordance", "163259");  // Social_TellStory_Performing_Artist_Harpsichord_Beginner_TemplateAffordance.

        var affordance106 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        affordance106.Set<TunableBasic>("display_name_override", "0xFB7A4F17"); // Tell Story (Harpsichord).
        affordance106.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list").Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance106.Set<TunableBasic>("template_affordance", "162822");  // Social_TellStory_Performing_Artist_Harpsichord_Casual_TemplateAffordance.

        /// <summary>Performing_Artist + Organ + Intermediate.</summary>
        var affordance107 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        // The organ group again reuses the piano loot ids with its own override and template ids.
        affordance107.Set<TunableBasic>("display_name_override", "0xB48B3639"); // Tell Story (Organ).
        var affordance107OutcomeList = affordance107.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance107OutcomeList.Add<TunableBasic>("167130");  // Skill_Outcome_Piano_Level_1.
        affordance107OutcomeList.Add<TunableBasic>("130279"); // Skill_Piano_Interaction_Drawing_Room_Exposure.
        affordance107.Set<TunableBasic>("template_affordance", "163261");  // Social_TellStory_Performing_Artist_Organ_TemplateAffordance.

        var affordance108 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        affordance108.Set<TunableBasic>("display_name_override", "0xB48B3639"); // Tell Story (Organ).
        var affordance108OutcomeList = affordance108.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance108OutcomeList.Add<TunableBasic>("167130");  // Skill_Outcome_Piano_Level_1.
        affordance108OutcomeList.Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance108.Set<TunableBasic>("template_affordance", "163262");  // Social_TellStory_Performing_Artist_Organ_Beginners_TemplateAffordance.

        var affordance109 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        affordance109.Set<TunableBasic>("display_name_override", "0xB48B3639"); // Tell Story (Organ).
        affordance109.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list").Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance109.Set<TunableBasic>("template_affordance", "162832");  // Social_TellStory_Performing_Artist_Organ_Casual_TemplateAffordance.

        /// <summary>Performing_Artist + Clavichord + Intermediate.</summary>
        var affordance110 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        // The first clavichord entry differs from the other keyboard groups: it uses 167132 and
        // 11032 instead of the 167130 and 130279 pair.
        affordance110.Set<TunableBasic>("display_name_override", "0x88B3C7C"); // Tell Story (Clavichord).
        var affordance110OutcomeList = affordance110.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        // Both clavichord two-loot entries lead with 167132.
        affordance110OutcomeList.Add<TunableBasic>("167132");  // Skill_Outcome_Performing_Artist_Clavichord_Level_1.
        affordance110OutcomeList.Add<TunableBasic>("11032"); // Skill_Clavichord_Interaction_Drawing_1.
        affordance110.Set<TunableBasic>("template_affordance", "163264");  // Social_TellStory_Performing_Artist_Clavichord_TemplateAffordance.

        var affordance111 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        affordance111.Set<TunableBasic>("display_name_override", "0x88B3C7C"); // Tell Story (Clavichord).
        var affordance111OutcomeList = affordance111.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance111OutcomeList.Add<TunableBasic>("167132");  // Skill_Outcome_Performing_Artist_Clavichord_Level_1.
        affordance111OutcomeList.Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance111.Set<TunableBasic>("template_affordance", "163265");  // Social_TellStory_Performing_Artist_Clavichord_Beginner_TemplateAffordance.

        var affordance112 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        affordance112.Set<TunableBasic>("display_name_override", "0x88B3C7C"); // Tell Story (Clavichord).
        affordance112.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list").Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance112.Set<TunableBasic>("template_affordance", "163073");  // Social_TellStory_Performing_Artist_Clavichord_Casual_TemplateAffordance.

        /// <summary>Performing_Artist + Sargona + Intermediate.</summary>
        var affordance113 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        // The Sargona group has two entries, not three; the first carries only 167128.
        affordance113.Set<TunableBasic>("display_name_override", "0xFC9A4680"); // Tell Story (Sargona).
        affordance113.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list").Add<TunableBasic>("167128"); // Skill_Outcome_Trumpet_Level_1.
        affordance113.Set<TunableBasic>("template_affordance", "163280");  // Social_TellStory_Performing_Artist_Trumpet_Beginner_TemplateAffordance.

        // The second Sargona entry adds 130277 after the same 167128.
        var affordance114 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        affordance114.Set<TunableBasic>("display_name_override", "0xFC9A4680"); // Tell Story (Sargona).
        var affordance114OutcomeList = affordance114.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance114OutcomeList.Add<TunableBasic>("167128");  // Skill_Outcome_Trumpet_Level_1.
        affordance114OutcomeList.Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance114.Set<TunableBasic>("template_affordance", "163281");  // Social_TellStory_Performing_Artist_Trumpet_Beginner_Casual_TemplateAffordance.

        /// <summary>Performing_Artist + Guitar.</summary>
        var affordance115 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        // The only entry in the method with three loot ids.
        affordance115.Set<TunableBasic>("display_name_override", "0x40B74C8F"); // Tell Story (Guitar).
        var affordance115OutcomeList = affordance115.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance115OutcomeList.Add<TunableBasic>("167127");  // Skill_Outcome_Guitar_Level_1.
        affordance115OutcomeList.Add<TunableBasic>("130279"); // Skill_Piano_Interaction_Drawing_Room_Exposure.
        affordance115OutcomeList.Add<TunableBasic>("163075"); // Skill_Guitar_Intermediate_Drawing_Room_Interaction_Second_DA.
        affordance115.Set<TunableBasic>("template_affordance", "166306");  // Social_TellStory_Performing_Artist_Guitar_TemplateAffordance.

        /// <summary>Performing_Artist + Cello.</summary>
        var affordance116 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        // Cello and perk each have one entry, both with the 167130 and 130277 pair.
        affordance116.Set<TunableBasic>("display_name_override", "0x79E086CA"); // Tell Story (Cello).
        var affordance116OutcomeList = affordance116.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance116OutcomeList.Add<TunableBasic>("167130");  // Skill_Outcome_Piano_Level_1.
        affordance116OutcomeList.Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance116.Set<TunableBasic>("template_affordance", "163266");  // Social_TellStory_Performing_Artist_Cello_TemplateAffordance.

        /// <summary>Performing_Artist + Perk.</summary>
        var affordance117 = disciplineTemplateAffordance.Add<TunableVariant>("discipline").Get<TunableTuple>("discipline");
        // The perk entry's override differs from every instrument group's.
        affordance117.Set<TunableBasic>("display_name_override", "0xA600867F"); // Tell Story (Skill).
        var affordance117OutcomeList = affordance117.Get<TunableList>("outcome_basic_extras").Add<TunableVariant>("loot").Get<TunableTuple>("loot").Get<TunableList>("loot_list");
        affordance117OutcomeList.Add<TunableBasic>("167130");  // Skill_Outcome_Piano_Level_1.
        affordance117OutcomeList.Add<TunableBasic>("130277"); // Skill_Piano_Interaction_Practice_Casual.
        affordance117.Set<TunableBasic>("template_affordance", "163267");  // Social_TellStory_Performing_Artist_Perk_TemplateAffordance.
      }

      /// <summary>
      /// Adds two entries to _static_commodities. Only the first sets desire, to 2; the second sets
      /// only its commodity id.
      /// </summary>
      protected void TuneStaticCommodities()
      {
        // Both entries go into the same list; the order of the two Add calls fixes their order in
        // it.
        var staticCommodities = this.Tuning.Get<TunableList>("_static_commodities");
        // Kept as a local because it needs two fields, desire and static_commodity.
        var actorFollowUp = staticCommodities.Add<TunableTuple>();
        actorFollowUp.Set<TunableBasic>("desire", "2");
        actorFollowUp.Set<TunableBasic>("static_commodity", "120613"); // Actor_FollowUP.
        // Key-only entry with no desire written, so it keeps the default.
        staticCommodities.Add<TunableTuple>().Set<TunableBasic>("static_commodity", "136762"); // Hookup.
      }

      /// <summary>
      /// Appends nine global tests in this order: a buff blacklist on TargetSim, a trait blacklist
      /// on TargetSim, a test set reference, a running-interaction check on Actor, two sim_info age
      /// and species tests, two relationship tests on neighbor bit 15803, and a second buff
      /// blacklist with a tooltip.
      /// </summary>
      protected void TuneTestConditions()
      {
        var testGlobals = this.Tuning.Get<TunableList>("test_globals");
        // Each test is added as a variant of its kind and configured through the tuple of the same
        // name.
        var suppressInteractionBuff = testGlobals.Add<TunableVariant>("buff").Get<TunableTuple>("buff");
        suppressInteractionBuff.Get<TunableList>("blacklist").Add<TunableBasic>("99711"); // Buff_Romance_Suppress_Friendly_Interactions.
        // Subject is set to TargetSim here and on the next trait test; the last buff test sets no
        // subject.
        suppressInteractionBuff.Set<TunableEnum>("subject", "TargetSim");

        var antagonisticTrait = testGlobals.Add<TunableVariant>("trait").Get<TunableTuple>("trait");
        antagonisticTrait.Get<TunableList>("blacklist_traits").Add<TunableBasic>("133798"); // Trait_Antagonistic.
        antagonisticTrait.Set<TunableEnum>("subject", "TargetSim");

        // A bare reference to a predefined test set, id 98923, with no other fields.
        testGlobals.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "98923"); // loc_sim_reserved_this_turn.

        // Checks the actor against affordance 106223. test_for_not_running is set to the string
        // True, which sets that flag on this check.
        var actorDoingSomethingElse = testGlobals.Add<TunableVariant>("user_running_interaction").Get<TunableTuple>("user_running_interaction");
        actorDoingSomethingElse.Get<TunableList>("affordances").Add<TunableBasic>("106223"); // Buffet_AskForMoreFood.
        actorDoingSomethingElse.Set<TunableEnum>("participant", "Actor");
        actorDoingSomethingElse.Set<TunableBasic>("test_for_not_running", "True");

        // The first sim_info test leaves who at its default; the second, below, sets who to
        // TargetSim. Both specify the same five ages.
        var allListeners = testGlobals.Add<TunableVariant>("sim_info").Get<TunableTuple>("sim_info");
        // Choosing the specified branch of ages yields a list, and the five age enums are added
        // from CHILD to ELDER.
        var everyoneAges = allListeners.Set<TunableVariant>("ages", "specified").Get<TunableList>("specified");
        everyoneAges.Add<TunableEnum>("CHILD");
        everyoneAges.Add<TunableEnum>("TEEN");
        everyoneAges.Add<TunableEnum>("YOUNGADULT");
        everyoneAges.Add<TunableEnum>("ADULT");
        everyoneAges.Add<TunableEnum>("ELDER");
        var everyoneSpecies = allListeners.Set<TunableVariant>("species", "specified").Get<TunableTuple>("specified");
        everyoneSpecies.Get<TunableList>("species").Add<TunableEnum>("");

        var targetSimInfo = testGlobals.Add<TunableVariant>("sim_info").Get<TunableTuple>("sim_info");
        var targetSimAges = targetSimInfo.Set<TunableVariant>("ages", "specified").Get<TunableList>("specified");
        targetSimAges.Add<TunableEnum>("CHILD");
        targetSimAges.Add<TunableEnum>("TEEN");
        targetSimAges.Add<TunableEnum>("YOUNGADULT");
        targetSimAges.Add<TunableEnum>("ADULT");
        targetSimAges.Add<TunableEnum>("ELDER");
        var targetSimSpecies = targetSimInfo.Set<TunableVariant>("species", "specified").Get<TunableTuple>("specified");
        targetSimSpecies.Get<TunableList>("species").Add<TunableEnum>("");
        targetSimInfo.Set<TunableEnum>("who", "TargetSim");

        // num_relations 0 with Neighbor in match_all and Actor as subject.
        var targetSimNeighbor = testGlobals.Add<TunableVariant>("relationship").Get<TunableTuple>("relationship");
        targetSimNeighbor.Set<TunableBasic>("num_relations", "0");
        targetSimNeighbor.Get<TunableTuple>("required_relationship_bits").Get<TunableList>("match_all").Add<TunableBasic>("15803"); // Neighbor.
        targetSimNeighbor.Get<TunableList>("subject").Add<TunableEnum>("Actor");

        // Same Neighbor bit, but num_relations is 1 and the target is Listeners rather than a
        // subject.
        var actorAcquaintance = testGlobals.Add<TunableVariant>("relationship").Get<TunableTuple>("relationship");
        actorAcquaintance.Set<TunableBasic>("num_relations", "1");
        actorAcquaintance.Get<TunableTuple>("required_relationship_bits").Get<TunableList>("match_all").Add<TunableBasic>("15803"); // Neighbor.
        actorAcquaintance.Get<TunableList>("target_sim").Add<TunableEnum>("Listeners");

        // The only test with a tooltip: its variant is switched to enabled, and the hex string is
        // stored in the enabled field.
        var suppressInteractionPosture = testGlobals.Add<TunableVariant>("buff").Get<TunableTuple>("buff");
        suppressInteractionPosture.Get<TunableList>("blacklist").Add<TunableBasic>("12847"); // Buff_Suppress_Interaction_StopLookAndListen.
        suppressInteractionPosture.Set<TunableVariant>("tooltip", "enabled").Set<TunableBasic>("enabled", "0x6F4EDF44");
      }

      /// <summary>
      /// Makes the outcome test based. It writes one fallback outcome that uses the success
      /// animation and the SomewhatSuccess loot key, then appends four tested outcomes in the order
      /// of the calls below. Their weights are 3, 2, 1 and 999.
      /// </summary>
      protected void TuneOutcome()
      {
        // SetVariant picks the test_based branch and returns its tuple in one step, rather than
        // the Set then Get pair used elsewhere.
        var outcomeSection = this.Tuning.SetVariant<TunableTuple>("outcome", "test_based");
        // Only one fallback entry is added; its inner outcome tuple gets the animation, event and
        // loot.
        var finalFallbackOutcome = outcomeSection.Get<TunableList>("fallback_outcomes").Add<TunableTuple>().Get<TunableTuple>("outcome");

        // Unlike the looping call in TuneBasicExtras, which leaves both flags at the helper's
        // defaults, each outcome animation call passes false for showProhibitOnTarget and isTuple.
        InteractionTuningUtil.TuneSimpleAnimation(
          finalFallbackOutcome,
          PropGetter.GetRefInt(this.Compo, "BalloonCategory"),
          PropGetter.GetRefInt(this.Compo, "SuccessAnimation"),
          showProhibitOnTarget: false,
          isTuple: false);
        // The same event name is added to the fallback and to all four tested outcomes.
        finalFallbackOutcome.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance_TellStory"); // EA Error.
        // Six loot ids plus the SomewhatSuccess key, one of the five ids LootValue declares.
        InteractionTuningUtil.TuneLootList(
          finalFallbackOutcome, 
          this.Compo,
          new string[] { "11036", "24123", "36121", "10954", "109228", "110162" },
          "SomewhatSuccess");

        // Each of the four helpers appends one entry to this list, so the list order is the call
        // order below.
        var testedOutcomes = outcomeSection.Get<TunableList>("tested_outcomes");

        this.TuneOutcome1ExtremeSuccess(testedOutcomes);
        this.TuneOutcome2SomewhatFailure(testedOutcomes);
        this.TuneOutcome3ExtremeFailure(testedOutcomes);
        this.TuneOutcome4SocialFailure(testedOutcomes);
      }

      /// <summary>
      /// First tested outcome. One potential outcome with the success animation, seven loot ids,
      /// the ExtremeSuccess key and weight 3. Its tests go in two separate inner lists: a score
      /// threshold on 24555 at value 15, and a whitelist for trait 16850.
      /// </summary>
      private void TuneOutcome1ExtremeSuccess(TunableList outcomesList)
      {
        // Each helper adds its own tuple, keeping the potential outcomes and tests of each tested
        // outcome apart.
        var outcomePossibilities = outcomesList.Add<TunableTuple>();
        var potentialOutcome = outcomePossibilities.Get<TunableList>("potential_outcomes").Add<TunableTuple>();

        var finalOutcome = potentialOutcome.Get<TunableTuple>("outcome");
        // The success animation is shared with the fallback outcome; only the loot ids and key
        // differ.
        InteractionTuningUtil.TuneSimpleAnimation(
          finalOutcome,
          PropGetter.GetRefInt(this.Compo, "BalloonCategory"),
          PropGetter.GetRefInt(this.Compo, "SuccessAnimation"),
          showProhibitOnTarget: false,
          isTuple: false);
        finalOutcome.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance_TellStory"); // EA Error.
        // Seven ids, including 11032 and 104567, which the fallback list does not have.
        InteractionTuningUtil.TuneLootList(
          finalOutcome, 
          this.Compo,
          new string[] { "10954", "11032", "24123", "36121", "109228", "104567", "110162" },
          "ExtremeSuccess");

        // Weight 3, higher than the two plain failure outcomes (2 and 1) but far below the social
        // failure's 999.
        potentialOutcome.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "3");

        var tests = outcomePossibilities.Get<TunableList>("tests");

        var bitOnEachoneList = tests.Add<TunableList>();
        var testBasedScoreOperatorReal = bitOnEachoneList.Add<TunableVariant>("test_based_score_threshold").Get<TunableTuple>("test_based_score_threshold");
        testBasedScoreOperatorReal.Set<TunableBasic>("test_based_score", "24555");  // Social_Bonus_Each_Listener.
        var bitOnEachoneThreshold = testBasedScoreOperatorReal.Get<TunableTuple>("threshold");
        // No comparison is written for this threshold, unlike outcomes 2 and 3, which set
        // LESS_OR_EQUAL.
        bitOnEachoneThreshold.Set<TunableBasic>("value", "15");

        var radioSignalCallList = tests.Add<TunableList>();
        var turnedUpListener = radioSignalCallList.Add<TunableVariant>("trait").Get<TunableTuple>("trait");
        turnedUpListener.Get<TunableList>("whitelist_traits").Add<TunableBasic>("16850"); // AwardTrait_GenericAward.
      }

      /// <summary>
      /// Second tested outcome. It uses the failure animation, seven loot ids, the SomewhatFailure
      /// key, result FAILURE and weight 2. One inner test list holds a score threshold of at most
      /// -10 on 24555 and a blacklist for trait 103263.
      /// </summary>
      private void TuneOutcome2SomewhatFailure(TunableList outcomesList)
      {
        var outcomePossibilities = outcomesList.Add<TunableTuple>();
        var potentialOutcome = outcomePossibilities.Get<TunableList>("potential_outcomes").Add<TunableTuple>();

        var finalOutcome = potentialOutcome.Get<TunableTuple>("outcome");
        InteractionTuningUtil.TuneSimpleAnimation(
          finalOutcome,
          PropGetter.GetRefInt(this.Compo, "BalloonCategory"),
          PropGetter.GetRefInt(this.Compo, "FailureAnimation"),
          showProhibitOnTarget: false,
          isTuple: false);
        finalOutcome.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance_TellStory"); // EA Error.
        InteractionTuningUtil.TuneLootList(
          finalOutcome, 
          this.Compo,
          new string[] { "10954", "11042", "24124", "36121", "99714", "109228", "104567" },
          "SomewhatFailure");

        // The fallback and outcome 1 leave outcome_result unset; the three failure outcomes all
        // set FAILURE.
        finalOutcome.Set<TunableEnum>("outcome_result", "FAILURE");

        potentialOutcome.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "2");

        // Both tests of this outcome go into this single inner list.
        var tests = outcomePossibilities.Get<TunableList>("tests").Add<TunableList>();
        var bitOnEachoneOperator = tests.Add<TunableVariant>("test_based_score_threshold").Get<TunableTuple>("test_based_score_threshold");
        bitOnEachoneOperator.Set<TunableBasic>("test_based_score", "24555");  // Social_Bonus_Each_Listener.
        var bitOnEachoneThreshold = bitOnEachoneOperator.Get<TunableTuple>("threshold");
        // Unlike outcome 1, the comparison is set explicitly.
        bitOnEachoneThreshold.Set<TunableEnum>("comparison", "LESS_OR_EQUAL");
        // With LESS_OR_EQUAL, a score of -15 meets this -10 limit but not the -20 limit of outcome
        // 3, while -25 meets both.
        bitOnEachoneThreshold.Set<TunableBasic>("value", "-10");

        // The same blacklisted trait 103263 is used in outcomes 3 and 4.
        var notTurnedUpListener = tests.Add<TunableVariant>("trait").Get<TunableTuple>("trait");
        notTurnedUpListener.Get<TunableList>("blacklist_traits").Add<TunableBasic>("103263"); // Pollinator_Worm_Trait.
      }

      /// <summary>
      /// Same as outcome 2 except for the ExtremeFailure key, weight 1 and a stricter threshold of
      /// -20. The loot id list is the same.
      /// </summary>
      private void TuneOutcome3ExtremeFailure(TunableList outcomesList)
      {
        var outcomePossibilities = outcomesList.Add<TunableTuple>();
        var potentialOutcome = outcomePossibilities.Get<TunableList>("potential_outcomes").Add<TunableTuple>();

        var finalOutcome = potentialOutcome.Get<TunableTuple>("outcome");
        InteractionTuningUtil.TuneSimpleAnimation(
          finalOutcome,
          PropGetter.GetRefInt(this.Compo, "BalloonCategory"),
          PropGetter.GetRefInt(this.Compo, "FailureAnimation"),
          showProhibitOnTarget: false,
          isTuple: false);
        finalOutcome.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance_TellStory"); // EA Error.
        // Same seven ids as outcome 2; only the outcome key differs.
        InteractionTuningUtil.TuneLootList(
          finalOutcome,
          this.Compo,
          new string[] { "10954", "11042", "24124", "36121", "99714", "109228", "104567" },
          "ExtremeFailure");

        finalOutcome.Set<TunableEnum>("outcome_result", "FAILURE");

        // The lowest weight of the four tested outcomes.
        potentialOutcome.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "1");

        var tests = outcomePossibilities.Get<TunableList>("tests").Add<TunableList>();
        var bitOnEachoneOperator = tests.Add<TunableVariant>("test_based_score_threshold").Get<TunableTuple>("test_based_score_threshold");
        bitOnEachoneOperator.Set<TunableBasic>("test_based_score", "24555");  // Social_Bonus_Each_Listener.
        var bitOnEachoneThreshold = bitOnEachoneOperator.Get<TunableTuple>("threshold");
        bitOnEachoneThreshold.Set<TunableEnum>("comparison", "LESS_OR_EQUAL");
        // Twice as far below zero as outcome 2's -10.
        bitOnEachoneThreshold.Set<TunableBasic>("value", "-20");

        var notTurnedUpListener = tests.Add<TunableVariant>("trait").Get<TunableTuple>("trait");
        notTurnedUpListener.Get<TunableList>("blacklist_traits").Add<TunableBasic>("103263"); // Pollinator_Worm_Trait.
      }

      /// <summary>
      /// Fourth tested outcome. It uses the failure animation, six loot ids including 31828, the
      /// BoredomFailure key, result FAILURE and weight 999, plus individual reaction animations for
      /// Actor and Listeners. Its one inner test list holds test set reference 31850 and a
      /// blacklist for trait 103263.
      /// </summary>
      private void TuneOutcome4SocialFailure(TunableList outcomesList)
      {
        var outcomePossibilities = outcomesList.Add<TunableTuple>();
        var potentialOutcome = outcomePossibilities.Get<TunableList>("potential_outcomes").Add<TunableTuple>();

        var finalOutcome = potentialOutcome.Get<TunableTuple>("outcome");
        InteractionTuningUtil.TuneSimpleAnimation(
          finalOutcome,
          PropGetter.GetRefInt(this.Compo, "BalloonCategory"),
          PropGetter.GetRefInt(this.Compo, "FailureAnimation"),
          showProhibitOnTarget: false,
          isTuple: false);
        finalOutcome.Get<TunableList>("events_to_send").Add<TunableBasic>("actorCareer_PrePerformance_TellStory"); // EA Error.
        // The only outcome whose loot ids include 31828 and leave out the 24123 and 24124 ids.
        InteractionTuningUtil.TuneLootList(
          finalOutcome,
          this.Compo,
          new string[] { "36121", "11042", "10954", "31828", "109228", "104567" },
          "BoredomFailure");

        finalOutcome.Set<TunableEnum>("outcome_result", "FAILURE");

        // 999 is far above the other weights of 3, 2 and 1.
        potentialOutcome.Get<TunableTuple>("weight").Set<TunableBasic>("base_value", "999");

        // The only outcome with a response. The variant goes to enabled, its inner variant to
        // individual, and the animations list receives one entry per reaction.
        var reaction = finalOutcome.Get<TunableVariant>("response").SetVariant<TunableTuple>("enabled", "individual").Get<TunableList>("animations");
        // Reaction 28356 for Actor; the next line adds 28354 for Listeners.
        InteractionTuningUtil.TuneReactionAnimation(reaction, 28356, "Actor");
        InteractionTuningUtil.TuneReactionAnimation(reaction, 28354, "Listeners");

        // Only one inner list is added below, and both of its tests go into it.
        var tests = outcomePossibilities.Get<TunableList>("tests");

        var uninterruptableTestSetReference = tests.Add<TunableList>();
        // A predefined test set reference, 31850, placed alongside the trait test in one group.
        uninterruptableTestSetReference.Add<TunableVariant>("test_set_reference").Set<TunableBasic>("test_set_reference", "31850"); // roll_is_0_to_9.

        // Blacklists the same trait id, 103263, used in outcomes 2 and 3.
        var noseCandyCocaine = uninterruptableTestSetReference.Add<TunableVariant>("trait").Get<TunableTuple>("trait");
        noseCandyCocaine.Get<TunableList>("blacklist_traits").Add<TunableBasic>("103263");
      }
#endregion
      #region TuningOverrides
      /// <summary>
      /// Returned as the fixed id string 24571.
      /// </summary>
      public override string AvailabilityScoreResource => "24571";

      /// <summary>
      /// Expression-bodied, so each read builds a new array of the same nine tag names.
      /// </summary>
      public override IEnumerable<string> CategoryTags => new[]
      {
        "Interaction_Friendly",
        "Interaction_Chat",
        "Interaction_Mixer",
        "Interaction_All",
        "Interaction_SocialAll",
        "Interaction_SocialMixer",
        "Interaction_Social_Contagious",
        "Interaction_Skill_Child_Social",
        "Interaction_TellStory",
      };

      /// <summary>
      /// A fixed numeric pie menu category, returned as ulong.
      /// </summary>
      public override ulong PieMenuCategory => 15507;

      /// <summary>
      /// Returned as the fixed resource key string.
      /// </summary>
      public override string QueueIcon => "2f7d0004:00000000:8baf7893abd95bda";
      #endregion
    }

    /// <summary>
    /// TellStory eligibility loot tuple.
    /// </summary>
    public class LootValue : SocialLootValue
    {
      /// <summary>
      /// Calls the base schema first, then adds five boolean flags. Their ids are exactly the
      /// outcome keys passed to TuneLootList: SomewhatSuccess by the fallback, then ExtremeSuccess,
      /// SomewhatFailure, ExtremeFailure and BoredomFailure by outcomes 1 to 4. The two success
      /// flags default to true and the three failure flags to false.
      /// </summary>
      protected override void OnSetup(PropSchema schema)
      {
        base.OnSetup(schema);

        // Used by outcome 1; defaults to true.
        schema.Add(
          id: "ExtremeSuccess",
          plug: new BooleanPlug("Run if the interaction is very successful", true),
          children: null);

        // Used by the fallback outcome; defaults to true.
        schema.Add(
          id: "SomewhatSuccess",
          plug: new BooleanPlug("Run if the interaction is somewhat successful", true),
          children: null);

        // Used by outcome 2; defaults to false.
        schema.Add(
          id: "SomewhatFailure",
          plug: new BooleanPlug("Run if the interaction somewhat fails", false),
          children: null);

        // Used by outcome 3; defaults to false.
        schema.Add(
          id: "ExtremeFailure",
          plug: new BooleanPlug("Run if the interaction badly fails", false),
          children: null);

        // Used by outcome 4, the weight 999 outcome; defaults to false.
        schema.Add(
          id: "BoredomFailure",
          plug: new BooleanPlug("Run if the interaction fails due to a negative social context (worst type of failure)", false),
          children: null); 
      }
    }
  }
}
