/*
 * Base export script shared by social interaction templates; after the base outcome export, it
 * fills in the interaction tuning fields common to all socials. Subclasses supply the category
 * tags, pie menu category and queue icon, and may override the skill, skill effectiveness and
 * extra category tags. The _icon, category and target_type values are written only when nothing
 * has set them yet, while allow_autonomous, allow_user_directed and visible are always set to
 * True. AddToSnippet and TuneMetStatus are helpers for subclasses: the first mixes this
 * interaction's tuning key into snippets, and the second adds relationship tests that depend on
 * IsIntroduction.
 */
using System.Collections.Generic;
using Constructor;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.InteractionsShared;
using StandardContent.PythonScripts;
using StandardContent.Shared;
using StandardContent.Utilities;

namespace StandardContent.SocialInteractions.Templates.Bases
{
    /// <summary>
    /// Handles the business for <see cref="SocialTemplate"/>.
    /// </summary>
    public abstract class SocialExportScript : InteractionOutcomeScript
    {
        /// <summary>
        /// Default skill stat id written into skill_loot_data; subclasses change it by overriding
        /// Skill, not this field.
        /// </summary>
        ulong _skill = 16699;

        #region Properties
        public virtual ulong Skill => this._skill;

        public abstract IEnumerable<string> CategoryTags { get; }

        public abstract ulong PieMenuCategory { get; }

        public abstract string QueueIcon { get; }

        public virtual string SkillEffectiveness => null;
        #endregion

        #region Methods
        /// <summary>
        /// The compo must sit under an element whose plug is a TuningPlug, or the cast throws
        /// InvalidCastException. The interaction's key is always mixed into refSnippet, and also
        /// into globalSnippet when IsGlobal is checked, so a global interaction gets two mixers.
        /// </summary>
        protected void AddToSnippet(ulong globalSnippet, ulong refSnippet)
        {
            PythonScriptManager.Current.AddGenerator(AddToSnippetScript.I);

            Element skillTagElement = base.Compo.GetNearestAncestor<Element>(); // Hack the ability to generate a key
            TuningPlug elementPlug = (TuningPlug)skillTagElement.Plug;

            if (base.Compo.GetBoolValue("IsGlobal"))
            {
                AddToSnippetScript.I.AddMixer(globalSnippet, elementPlug.GetTuningInstanceKey(skillTagElement));
            }

            AddToSnippetScript.I.AddMixer(refSnippet, elementPlug.GetTuningInstanceKey(skillTagElement));
        }

        protected override void Run()
        {
            // base.Run goes first so that the only-if-unset checks below see whatever the outcome
            // export has already set.
            base.Run();

            if (!base.Tuning.IsTunableSet("_icon"))
            {
                base.Tuning.SetVariant<TunableTuple>("_icon", "resource_key").Set("key", this.QueueIcon);
            }

            if (!base.Tuning.IsTunableSet("category"))
            {
                base.Tuning.Set("category", this.PieMenuCategory.ToString());
            }

            base.Tuning.Set("allow_autonomous", "True");
            // force a setting back to TRUE here in case a mixer derpped Allow Auto to False.
            base.Tuning.Set("allow_user_directed", "True"); 

            this.TuneCategoryTags();

            base.Tuning.Get<TunableTuple>("posture_preferences").Set("apply_penalties", "False");

            base.Tuning.Get<TunableTuple>("progress_bar_enabled").Set("bar_enabled", "False");

            this.SetupSkillLootData();

            if (!base.Tuning.IsTunableSet("target_type"))
            {
                base.Tuning.Set<TunableEnum>("target_type", "TARGET");
            }

            base.Tuning.Set("visible", "True");
        }

        protected virtual void SetupSkillLootData()
        {
            TunableTuple skillLootData = base.Tuning.Get<TunableTuple>("skill_loot_data");
            if (this.SkillEffectiveness != null)
            {
                skillLootData.Set<TunableEnum>("effectiveness", this.SkillEffectiveness);
            }

            // The level range is switched to its enabled variant first, and the bounds are then
            // written into the tuple that call returns.
            TunableTuple levelRange =
                skillLootData.SetVariant<TunableTuple>("level_range", "enabled");
            levelRange.Set("lower_bound", "1");
            levelRange.Set("upper_bound", "10");

            skillLootData.Set("stat", this.Skill.ToString());
        }

        /// <summary>
        /// Tag order is the subclass's CategoryTags first, then Interaction_Greeting for
        /// introductions, then anything TuneExtraCategoryTags appends.
        /// </summary>
        protected virtual void TuneCategoryTags()
        {
            TunableList interactionCategories = base.Tuning.Get<TunableList>("interaction_category_tags");
            interactionCategories.AddRange<TunableEnum>(this.CategoryTags);

            if (base.Compo.GetBoolValue("IsIntroduction"))
            {
                interactionCategories.Add<TunableEnum>("Interaction_Greeting");
            }

            this.TuneExtraCategoryTags(interactionCategories);
        }

        /// <summary>
        /// Empty hook; subclasses override it to append more category tags to the same list.
        /// </summary>
        protected virtual void TuneExtraCategoryTags(TunableList list) { }

        /// <summary>
        /// Non-introductions get two relationship tests, one tied to Actor and one to Listeners.
        /// Introductions instead get prohibited-relationship tests plus referenced test sets. The
        /// numeric ids are passed through as given.
        /// </summary>
        protected void TuneMetStatus(TunableList testTunable)
        {
            if (!base.Compo.GetBoolValue("IsIntroduction"))
            {
                TestConTuningUtil.TuneRelationshipTest(testTunable, new[] { "15803" }, 0, "Actor", null);
                TestConTuningUtil.TuneRelationshipTest(testTunable, new[] { "15803" }, 1, null, "Listeners");
            }
            else
            {
                TestConTuningUtil.TuneRelationshipProhibitedshipTest(testTunable, new[] { "15803" }, null, "TargetSim");
                TestConTuningUtil.TuneRelationshipProhibitedshipTest(testTunable, new[] { "192631" }, null, null);

                // Age!
                TestConTuningUtil.TuneTestSetRef(testTunable, 100187); // NonAdult Actor
                TestConTuningUtil.TuneTestSetRef(testTunable, 116449); // NonAdult Target

                // Is Not Shadowed!
                TestConTuningUtil.TuneTestSetRef(testTunable, 192959);
            }
        }
        #endregion
    }
}
