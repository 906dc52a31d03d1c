/*
 * Abstract export script shared by social interaction outcomes. Subclasses supply the score
 * resource, category tags, pie menu category and queue icon, and may override the skill, skill
 * effectiveness and the tag hooks. Run first performs the duplicate-outcome check from
 * InteractionOutcomeScript. It then writes defaults and fixed flags into the interaction tuning,
 * reading the IsGlobal, IsIntroduction and MinScore properties that SocialOutcome defines.
 * AddToSnippet and TuneMetStatus are helpers for subclasses to call.
 */
using Constructor.Scripts;
using Constructor.Elements;
using Constructor.Tuning;
using System.Collections.Generic;
using StandardContent.Interactions.Shared;
using StandardContent.Shared.Utilities;
using Constructor.Utilities;
using Constructor.Registry;

namespace StandardContent.Interactions.Social.Templates.Bases
{
    public abstract class SocialExportScript : InteractionOutcomeScript
    {
        /// <summary>
        /// Default stat written into skill_loot_data; subclasses override it to use another.
        /// </summary>
        public virtual ulong Skill { get; } = 16699;

        public abstract string AvailabilityScoreResource { get; }
        public abstract IEnumerable<string> CategoryTags { get; }
        public abstract ulong PieMenuCategory { get; }
        public abstract string QueueIcon { get; }

        public virtual string SkillEffectiveness { get; } = null;

        /// <summary>
        /// Registers the AddToSnippetScript generator and adds this interaction's instance key to
        /// refSnippet, and also to globalSnippet when IsGlobal is checked; a global interaction is
        /// therefore added to two snippets and a non-global one to one.
        /// </summary>
        protected void AddToSnippet(ulong globalSnippet, ulong refSnippet)
        {
            PythonScriptManager.Current.AddGenerator(PythonScripts.AddToSnippetScript.I);
            Element element = this.Compo.GetParentElement();
            TuningPlug tuningPlug = (TuningPlug)element.Plug;
            if (PropGetter.GetValueAsBool(this.Compo, "IsGlobal"))
            {
                PythonScripts.AddToSnippetScript.I.AddMixer(globalSnippet, tuningPlug.GetTuningInstanceKey(element));
            }
            PythonScripts.AddToSnippetScript.I.AddMixer(refSnippet, tuningPlug.GetTuningInstanceKey(element));
        }

        protected override void Run()
        {
            base.Run();

            // Icon and category are only defaults: a value already on the tuning, such as one from
            // the Pie Menu Category component, is kept.
            if (!Tuning.IsTunableSet("_icon"))
            {
                Tuning.SetVariant<TunableTuple>("_icon", "resource_key").Set<TunableBasic>("key", this.QueueIcon);
            }

            if (!Tuning.IsTunableSet("category"))
            {
                Tuning.Set<TunableBasic>("category", this.PieMenuCategory.ToString());
            }
            
            Tuning.Set<TunableBasic>("allow_autonomous", "True");
            Tuning.Set<TunableBasic>("allow_user_directed", "True");
			
            this.TuneCategoryTags();
			
			Tuning.Get<TunableTuple>("posture_preferences").Set<TunableBasic>("apply_penalties", "False");
			Tuning.Get<TunableTuple>("progress_bar_enabled").Set<TunableBasic>("bar_enabled", "False");
			
            this.SetupSkillLootData();
            
			if(!Tuning.IsTunableSet("target_type"))
			{
				Tuning.Set<TunableEnum>("target_type", "TARGET");
			}
			
            Tuning.Set<TunableBasic>("visible", "True");

            this.TuneScore();
        }

        protected virtual void SetupSkillLootData()
        {
            TunableTuple tunable = Tuning.Get<TunableTuple>("skill_loot_data");
            // Effectiveness is written only when a subclass overrides SkillEffectiveness, whose
            // base value is null; the level range below is always enabled with bounds 1 to 10.
            if (this.SkillEffectiveness != null)
            {
                tunable.Set<TunableEnum>("effectiveness", this.SkillEffectiveness);
            }
            TunableTuple levelRange = tunable.SetVariant<TunableTuple>("level_range", "enabled");
            levelRange.Set<TunableBasic>("lower_bound", "1");
            levelRange.Set<TunableBasic>("upper_bound", "10");
            tunable.Set<TunableBasic>("stat", this.Skill.ToString());
        }

        protected virtual void TuneCategoryTags()
        {
            TunableList tunable = Tuning.Get<TunableList>("interaction_category_tags");
            tunable.AddRange<TunableEnum>(this.CategoryTags);

            // Introductions also get the Interaction_Greeting tag, after the subclass's own tags
            // and before the TuneExtraCategoryTags hook runs.
            if (PropGetter.GetValueAsBool(Compo, "IsIntroduction"))
            {
                tunable.Add<TunableEnum>("Interaction_Greeting");
            }

            this.TuneExtraCategoryTags(tunable);
        }

        protected virtual void TuneExtraCategoryTags(TunableList list)
        {
        }

        /// <summary>
        /// Adds met-status tests to the given test list. Without IsIntroduction, it adds two
        /// relationship tests on the same ID. With IsIntroduction, it adds the
        /// prohibited-relationship tests plus three test set references.
        /// </summary>
        protected void TuneMetStatus(TunableList testTunable)
        {
            if (!PropGetter.GetValueAsBool(Compo, "IsIntroduction"))
            {
                //I want to remove the "unmet sims only" interaction tags so that updating someone to IsIntroduction results in the interaction moving categories
                TestConTuningUtil.TuneRelationshipTest(testTunable, new string[] { "15803" }, 0, "Actor"); //SlientIntroductions
                TestConTuningUtil.TuneRelationshipTest(testTunable, new string[] { "15803" }, 1, targetSim: "Listeners");
            }
            else
            {
                TestConTuningUtil.TuneRelationshipProhibitedshipTest(testTunable, new string[] { "15803" }, targetSim: "TargetSim"); //SilentIntroductions
                TestConTuningUtil.TuneRelationshipProhibitedshipTest(testTunable, new string[] { "192631" }); //SocialInteraction_SkippedNarrative

                //You can greet anyone even if you know them...
                TestConTuningUtil.TuneTestSetRef(testTunable, 100187);
                TestConTuningUtil.TuneTestSetRef(testTunable, 116449);
                TestConTuningUtil.TuneTestSetRef(testTunable, 192959);
            }
        }

        private void TuneScore()
        {
            // The score threshold is added only when a subclass names a score resource and
            // MinScore is non-zero; MinScore 15 adds a test_based_score_threshold entry to
            // test_globals with value "15", while 0, the schema's minimum, adds nothing.
            if (this.AvailabilityScoreResource == null) { return; }
            int value = PropGetter.GetValueAsInt32(Compo, "MinScore");
            if (value == 0) { return; }
            
            var threshold = Tuning.Get<TunableList>("test_globals").Add<TunableVariant>("test_based_score_threshold").Get<TunableTuple>("test_based_score_threshold");
            threshold.Set<TunableBasic>("test_based_score", this.AvailabilityScoreResource);
            threshold.Get<TunableTuple>("threshold").Set<TunableBasic>("value", value.ToString());
        }
    }
}
