/*
 * Turns a career level's chosen ideal emotion and two integer modifiers into performance-metric
 * tuning. At export, BaseExportScript first sets the ideal mood. It then appends tuples to
 * performance_metrics.tested_metrics in a fixed order: three penalty tuples (-12, -8, -4), two
 * standard tuples (the standard modifier and double it) and, unless the ideal is None, one or two
 * ideal tuples. Each tuple pairs a performance_mod with a buff whitelist of numeric entries. The
 * penalty whitelists leave out exactly the entries that GetIdealEmotionDictionary assigns to the
 * chosen ideal, so those entries appear only in the ideal tuples. Last, the ideal mood ID, or 0,
 * is written to SimData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers;

namespace StandardContent.Careers.Levels.General
{
  [AcceptedByElement(typeof (CareerLevel))]
  public class CareerEmotionModifiers : StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Career Emotion Modifiers";

    public ExportScript GetExportScript(Component component, object parameter) => new BaseExportScript();

    /// <summary>
    /// The export script reads these properties back by their key strings, so the keys added here
    /// must match the strings passed to PropGetter.
    /// </summary>
    protected override void OnSetup(PropSchema schema)
    {
      // The default of 0U selects None, which gives no ideal tuples and no ideal mood ID.
      schema.Add("IdealEmotion", OptionPlug.CreateFromEnum("Ideal Emotion", typeof (Emotions), 0U));
      // Used unchanged in the first standard tuple and doubled in the second. For an ideal from
      // Angry through Uncomfortable it is also added once to the first ideal tuple and twice to
      // the second.
      schema.Add("StandardModifier", new IntegarPlug()
      {
        Label = "Standard Emotion Modifier",
        DefaultValue = 4,
        HelpInfo = HelpInfo.CreateSimple("The modifier for when Sims are in any positive emotion or the ideal negative emotion. This is doubled for Sims in the \"Very\" state of emotions.")
      });
      // Sets the first ideal tuple's modifier. The second ideal tuple starts from twice this
      // value, before any standard amount is added.
      schema.Add("IdealModifier", new IntegarPlug()
      {
        Label = "Ideal Emotion Modifier",
        DefaultValue = 4,
        HelpInfo = HelpInfo.CreateSimple("The modifier for when Sims are in the ideal emotion. This is doubled for Sims in the \"Very\" state of emotions.")
      });
    }

    /// <summary>
    /// The numeric values matter because the export script compares raw uints: 0 means no ideal,
    /// and 8 to 14 (Angry through Uncomfortable) are handled apart from 1 to 7. Reordering or
    /// inserting members changes the exported tuning.
    /// </summary>
    public enum Emotions : uint
    {
      None,
      Happy,
      Confident,
      Energized,
      Flirty,
      Focused,
      Inspired,
      Playful,
      Angry,
      Bored,
      Dazed,
      Embarrassed,
      Sad,
      Tense,
      Uncomfortable,
    }

    public class BaseExportScript : ExportScript
    {
      /// <summary>
      /// Every step appends to the same tested_metrics list, so the order of the calls below fixes
      /// the order of the tuples in the export.
      /// </summary>
      protected override void Run()
      {
        // Read once as a uint for the guards below; the helper methods read the property again
        // themselves.
        uint emotion = (uint) PropGetter.GetValueAsObject(Compo, "IdealEmotion");
        TuneIdealMoodTunable(emotion);
        TunableList testedMetrics = Tuning.Get<TunableTuple>("performance_metrics").Get<TunableList>("tested_metrics");
        TunableTuple tuple1 = testedMetrics.Add<TunableTuple>();
        tuple1.Set<TunableBasic>("performance_mod", "-12");
        // Builds the chain tests, then a new test list, then a "buff" variant with its whitelist
        // set to "enabled", then that whitelist's enabled list. Every tuple in this class repeats
        // the same chain.
        TunableList enabled1 = tuple1.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("buff").Get<TunableTuple>("buff").Set<TunableVariant>("whitelist", "enabled").Get<TunableList>("enabled");
        // Each entry is skipped when its guard value is the ideal. With ideal Angry (8), 12840 and
        // 27320 are left out here, and both are in Angry's Value array. With Embarrassed (11),
        // 12848 is left out instead.
        if (emotion != 8U)
          enabled1.Add<TunableBasic>("12840");
        if (emotion != 11U)
          enabled1.Add<TunableBasic>("12848");
        if (emotion != 8U)
          enabled1.Add<TunableBasic>("27320");
        // The -8 tuple follows the same rule. With ideal Sad (12), 12832 and 27155 are dropped,
        // and these two make up Sad's Value array.
        TunableTuple tuple2 = testedMetrics.Add<TunableTuple>();
        tuple2.Set<TunableBasic>("performance_mod", "-8");
        TunableList enabled2 = tuple2.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("buff").Get<TunableTuple>("buff").Set<TunableVariant>("whitelist", "enabled").Get<TunableList>("enabled");
        if (emotion != 8U)
          enabled2.Add<TunableBasic>("12827");
        if (emotion != 11U)
          enabled2.Add<TunableBasic>("12842");
        if (emotion != 12U)
          enabled2.Add<TunableBasic>("12832");
        if (emotion != 13U)
          enabled2.Add<TunableBasic>("12856");
        if (emotion != 14U)
          enabled2.Add<TunableBasic>("12847");
        if (emotion != 8U)
          enabled2.Add<TunableBasic>("27323");
        if (emotion != 12U)
          enabled2.Add<TunableBasic>("27155");
        // In the -4 tuple the exclusions match Key arrays instead: Bored (9) drops 12829, Dazed
        // (10) drops 12855, and Angry drops 12831 and 27321.
        TunableTuple tuple3 = testedMetrics.Add<TunableTuple>();
        tuple3.Set<TunableBasic>("performance_mod", "-4");
        TunableList enabled3 = tuple3.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("buff").Get<TunableTuple>("buff").Set<TunableVariant>("whitelist", "enabled").Get<TunableList>("enabled");
        if (emotion != 8U)
          enabled3.Add<TunableBasic>("12831");
        if (emotion != 11U)
          enabled3.Add<TunableBasic>("12835");
        if (emotion != 12U)
          enabled3.Add<TunableBasic>("12853");
        if (emotion != 13U)
          enabled3.Add<TunableBasic>("12857");
        if (emotion != 14U)
          enabled3.Add<TunableBasic>("12858");
        if (emotion != 9U)
          enabled3.Add<TunableBasic>("12829");
        if (emotion != 10U)
          enabled3.Add<TunableBasic>("12855");
        if (emotion != 8U)
          enabled3.Add<TunableBasic>("27321");
        if (emotion != 12U)
          enabled3.Add<TunableBasic>("27154");
        // The standard tuples are added for every ideal, None included.
        TuneStandardPositiveModifiers(testedMetrics);
        // This guard is required. For None, GetIdealEmotionDictionary returns a default pair whose
        // Key is null, and TuneIdealModifier would iterate it.
        if (emotion != 0U)
          TuneIdealModifier(testedMetrics);
        // GetIdealMoodId returns null for None, so 0 is written in that case.
        this.SimDataHandler.Write(272, GetIdealMoodId(emotion) ?? 0UL);
      }

      /// <summary>
      /// Returns the whitelist entries for the chosen ideal: Key feeds the first ideal tuple and
      /// Value the second. Value is null for Bored and Dazed, so only one ideal tuple is written
      /// for them.
      /// </summary>
      private KeyValuePair<ulong[], ulong[]> GetIdealEmotionDictionary()
      {
        switch ((Emotions) PropGetter.GetValueAsObject(Compo, "IdealEmotion"))
        {
          case Emotions.Happy:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]
            {
              12841UL
            }, new ulong[1]
            {
              12834UL
            });
          case Emotions.Confident:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]
            {
              12830UL
            }, new ulong[1]{ 12814UL });
          case Emotions.Energized:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]
            {
              12836UL
            }, new ulong[1]{ 12852UL });
          case Emotions.Flirty:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]
            {
              12838UL
            }, new ulong[1]{ 12850UL });
          case Emotions.Focused:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]
            {
              12839UL
            }, new ulong[1]{ 12846UL });
          case Emotions.Inspired:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[2]
            {
              12845UL,
              27107UL
            }, new ulong[2]{ 12844UL, 37939UL });
          case Emotions.Playful:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]
            {
              12851UL
            }, new ulong[2]{ 12854UL, 12843UL });
          // Angry's arrays hold exactly the entries guarded by 8 in Run. Key matches the -4
          // exclusions, and Value matches the -8 and -12 exclusions.
          case Emotions.Angry:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[2]
            {
              12831UL,
              27321UL
            }, new ulong[4]
            {
              12827UL,
              12840UL,
              27323UL,
              27320UL
            });
          case Emotions.Bored:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]{ 12829UL }, null);
          case Emotions.Dazed:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]{ 12855UL }, null);
          case Emotions.Embarrassed:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]
            {
              12835UL
            }, new ulong[2]{ 12842UL, 12848UL });
          case Emotions.Sad:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[2]
            {
              12853UL,
              27154UL
            }, new ulong[2]{ 12832UL, 27155UL });
          case Emotions.Tense:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]
            {
              12857UL
            }, new ulong[1]{ 12856UL });
          case Emotions.Uncomfortable:
            return new KeyValuePair<ulong[], ulong[]>(new ulong[1]
            {
              12858UL
            }, new ulong[1]{ 12847UL });
          // A stored value outside the enum throws here, and the exception propagates out of Run.
          default:
            throw new ArgumentOutOfRangeException();
          case Emotions.None:
            return new KeyValuePair<ulong[], ulong[]>();
        }
      }

      /// <summary>
      /// Maps the raw emotion value to an ideal mood ID. Values 8 to 14 are matched in the outer
      /// switch and 1 to 7 in the nested one; anything else, 0 included, yields null.
      /// </summary>
      private ulong? GetIdealMoodId(uint value)
      {
        switch (value)
        {
          case 8:
            return 14632UL;
          case 9:
            return 14633UL;
          case 10:
            return 14644UL;
          case 11:
            return 14635UL;
          case 12:
            return 14643UL;
          case 13:
            return 14645UL;
          case 14:
            return 14646UL;
          default:
            switch (value)
            {
              case 1:
                return 14640UL;
              case 2:
                return 14634UL;
              case 3:
                return 14636UL;
              case 4:
                return 14638UL;
              case 5:
                return 14639UL;
              case 6:
                return 14641UL;
              case 7:
                return 14642UL;
              default:
                return null;
            }
        }
      }

      /// <summary>
      /// Appends the ideal tuples after the standard ones. With both modifiers at their default of
      /// 4, ideal Happy gives 4 and 8. Ideal Angry gives 4+4=8 and 8+4*2=16.
      /// </summary>
      private void TuneIdealModifier(TunableList mainTunableList)
      {
        KeyValuePair<ulong[], ulong[]> idealEmotionDictionary = GetIdealEmotionDictionary();
        int standardModifier = PropGetter.GetValueAsInt32(Compo, "StandardModifier");
        int idealModifier = PropGetter.GetValueAsInt32(Compo, "IdealModifier");
        // The doubled value is taken from the ideal modifier before the standard amount is added,
        // so the standard part is doubled separately below.
        int veryIdealModifier = idealModifier * 2;
        uint idealEmotion = (uint) PropGetter.GetValueAsObject(Compo, "IdealEmotion");
        // Only Angry through Uncomfortable get the standard modifier added here. The Key and Value
        // entries of each positive ideal already sit in the two standard tuples.
        if (new uint[7]
        {
          8U, 9U, 10U, 11U,
          12U, 13U, 14U
        }.Contains(idealEmotion))
        {
          idealModifier += standardModifier;
          veryIdealModifier += standardModifier * 2;
        }
        TunableTuple idealTuple = mainTunableList.Add<TunableTuple>();
        idealTuple.Set<TunableBasic>("performance_mod", idealModifier.ToString());
        TunableList enabled1 = idealTuple.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("buff").Get<TunableTuple>("buff").Set<TunableVariant>("whitelist", "enabled").Get<TunableList>("enabled");
        foreach (ulong key in idealEmotionDictionary.Key)
          enabled1.Add<TunableBasic>(key.ToString());
        // Bored and Dazed have no Value array, so they stop after one tuple.
        if (idealEmotionDictionary.Value == null)
          return;
        TunableTuple veryIdealTuple = mainTunableList.Add<TunableTuple>();
        veryIdealTuple.Set<TunableBasic>("performance_mod", veryIdealModifier.ToString());
        TunableList enabled2 = veryIdealTuple.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("buff").Get<TunableTuple>("buff").Set<TunableVariant>("whitelist", "enabled").Get<TunableList>("enabled");
        foreach (ulong buffId in idealEmotionDictionary.Value)
          enabled2.Add<TunableBasic>(buffId.ToString());
      }

      /// <summary>
      /// Stores the mood ID as text under ideal_mood; for None the value passed is null.
      /// </summary>
      private void TuneIdealMoodTunable(uint value) => Tuning.Set<TunableBasic>("ideal_mood", GetIdealMoodId(value)?.ToString());

      /// <summary>
      /// Writes two tuples whatever the ideal. The first whitelists the Key entry of every positive
      /// emotion (both for Inspired) at the standard modifier. The second whitelists every positive
      /// emotion's Value entries at twice that modifier.
      /// </summary>
      private void TuneStandardPositiveModifiers(TunableList tunableList1)
      {
        int standardModifier = PropGetter.GetValueAsInt32(Compo, "StandardModifier");
        TunableTuple standardTuple = tunableList1.Add<TunableTuple>();
        standardTuple.Set<TunableBasic>("performance_mod", standardModifier.ToString());
        TunableList enabled1 = standardTuple.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("buff").Get<TunableTuple>("buff").Set<TunableVariant>("whitelist", "enabled").Get<TunableList>("enabled");
        enabled1.Add<TunableBasic>("12830");
        enabled1.Add<TunableBasic>("12836");
        enabled1.Add<TunableBasic>("12838");
        enabled1.Add<TunableBasic>("12839");
        enabled1.Add<TunableBasic>("12841");
        enabled1.Add<TunableBasic>("12845");
        enabled1.Add<TunableBasic>("12851");
        enabled1.Add<TunableBasic>("27107");
        TunableTuple veryTuple = tunableList1.Add<TunableTuple>();
        veryTuple.Set<TunableBasic>("performance_mod", (standardModifier * 2).ToString());
        TunableList enabled2 = veryTuple.Get<TunableList>("tests").Add<TunableList>().Add<TunableVariant>("buff").Get<TunableTuple>("buff").Set<TunableVariant>("whitelist", "enabled").Get<TunableList>("enabled");
        enabled2.Add<TunableBasic>("12814");
        enabled2.Add<TunableBasic>("12852");
        enabled2.Add<TunableBasic>("12850");
        enabled2.Add<TunableBasic>("12846");
        enabled2.Add<TunableBasic>("12834");
        enabled2.Add<TunableBasic>("12844");
        enabled2.Add<TunableBasic>("12854");
        enabled2.Add<TunableBasic>("12843");
        enabled2.Add<TunableBasic>("37939");
      }
    }
  }
}
