/*
 * Checks situation content: simple and career-event situations, the jobs, role states and sim
 * filters they create or reference, and situation goals and goal sets. Tests fill components, call
 * BuildAndExport, and read tuning through two helpers: Value finds the first leaf tunable with a
 * given name at any depth, and Child finds the one direct child with that name. References set to
 * New are generated by the build and fetched with NewRefType.GetOwnedElement, so their keys can be
 * compared with the references in the parent's tuning. Strings resolves hexadecimal string keys to
 * the text set on components.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Constructor.Components;
using Constructor.Components.SpecialComponents;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using StandardContent.Careers.Base;
using StandardContent.Shared;
using StandardContent.Situations.Base;
using StandardContent.Situations.Base.Types;
using StandardContent.Situations.Goals;
using StandardContent.Situations.Goals.General;
using StandardContent.Situations.Goals.Types;
using StandardContent.Situations.GoalSet;
using StandardContent.Situations.GoalSet.General;
using StandardContent.Situations.Jobs;
using StandardContent.Situations.Jobs.General;
using StandardContent.Situations.Jobs.SpecialCases;
using StandardContent.Situations.RoleStates;
using StandardContent.Situations.RoleStates.General;
using StandardContent.Situations.SimFilters;
using StandardContent.Situations.SimFilters.Types;
using StandardContent.Traits;
using StandardContent.Traits.TraitTypes;
using Xunit;

namespace Constructor.Tests.Content
{
    public class SituationTests : ContentTest
    {
        /// <summary>
        /// The text of the first value tunable named name, at any depth.
        /// </summary>
        internal static string Value(XElement tuning, string name)
            => tuning.Descendants().First(e => (string)e.Attribute("n") == name && !e.HasElements).Value;

        /// <summary>
        /// Single throws on zero or several direct children with that name, so duplicates fail
        /// here; deeper descendants are not searched.
        /// </summary>
        internal static XElement Child(XElement tuning, string name) => tuning.Elements().Single(e => (string)e.Attribute("n") == name);

        [Fact]
        public void SituationWithNewJobExportsItsJobRoleStateAndFilterByInstanceId()
        {
            var situation = Create<Situation>("Party");
            // A phase on the situation's simple-situation component, holding one job row.
            var phase = situation.GetFirstCompo(CompoPlugReg.Get<SimpleSituation>()).GetCollection("Phases")
                .CreateUserCompo(CompoPlugReg.Get<SimpleSituation.Value>());
            var jobValue = phase.GetCollection("Jobs").CreateUserCompo(CompoPlugReg.Get<SimpleSituation.Value.JobValue>());
            var job = jobValue.GetObject("Value");
            job.GetObject("Name").Value = "Host";
            // The sim filter and role are both set to New, so the build creates them as elements.
            job.GetObject("SimFilter").GetObject("ReferenceType").Value = (uint)RefTypes.New;
            jobValue.GetObject("Role").GetObject("ReferenceType").Value = (uint)RefTypes.New;

            var resources = BuildAndExport();

            var jobElement = NewRefType.GetOwnedElement(job);
            var role = NewRefType.GetOwnedElement(jobValue.GetObject("Role"));
            var filter = NewRefType.GetOwnedElement(job.GetObject("SimFilter"));
            var tuning = Tuning(resources, situation);
            var jobTuning = Tuning(resources, jobElement);
            Assert.Equal(("SituationSimple", "situation", "situations.situation_simple"), Header(tuning));
            // Two compatible venues are listed without any being set.
            Assert.Equal(new[] { "28614", "9279" }, Child(tuning, "compatible_venues").Elements().Select(e => e.Value));
            // Value finds the first leaf named job, which here is the generated job's key.
            Assert.Equal(Key(jobElement).ToString(), Value(tuning, "job"));
            Assert.Equal(Key(role).ToString(), Value(tuning, "role"));
            Assert.Equal(("SituationJob", "situation_job", "situations.situation_job"), Header(jobTuning));
            Assert.Equal(Key(filter).ToString(), Value(jobTuning, "filter"));
            // With neither set, the job carries a goal score of 10 and
            // confirm_leave_situation_for_work True.
            Assert.Equal(("10", "True"), (Value(jobTuning, "goal_scoring"), Value(jobTuning, "confirm_leave_situation_for_work")));
            Assert.Equal(("RoleState", "role_state", "role.role_state"), Header(Tuning(resources, role)));
            Assert.Equal(("TunableSimFilter", "sim_filter", "filters.tunable"), Header(Tuning(resources, filter)));
            var strings = Strings(resources);
            // The situation's name and the job's name each come back through their string keys.
            Assert.Equal("Party", strings[Convert.ToUInt32(Value(tuning, "_display_name"), 16)]);
            Assert.Equal("Host", strings[Convert.ToUInt32(Value(jobTuning, "display_name"), 16)]);
        }

        [Fact]
        public void ActiveCareerSituationExportsAsCareerEventWithAWorkOutfitJob()
        {
            var situation = Create<Situation>("Shift");
            // The simple-situation component is marked removed, leaving the career situation to
            // decide the export class.
            situation.GetFirstCompo(CompoPlugReg.Get<SimpleSituation>()).IsRemoved = true;
            var career = situation.CreateUserCompo(CompoPlugReg.Get<ActiveCareerSituation>());
            // The career id is entered as raw input.
            InputRefType.SetUserInput(career.GetObject("Career"), "12345");

            var resources = BuildAndExport();

            // The job is generated from the career situation's Job reference.
            var job = NewRefType.GetOwnedElement(career.GetObject("Job"));
            var tuning = Tuning(resources, situation);
            var jobTuning = Tuning(resources, job);
            // Exported as CareerEventSituation rather than SituationSimple.
            Assert.Equal(("CareerEventSituation", "situation", "careers.career_event_situation"), Header(tuning));
            Assert.Equal(Key(job).ToString(), Value(tuning, "situation_job"));
            // A fixed role state key is written, as no role was set.
            Assert.Equal("99710", Value(tuning, "role_state"));
            // The work outfit change uses High priority and the GoToWork reason.
            Assert.Equal(("High", "GoToWork"), (Value(jobTuning, "outfit_change_priority"), Value(jobTuning, "outfit_change_reason")));
            Assert.Equal("15940", Value(jobTuning, "filter"));
            // career_type carries the raw career id from above.
            Assert.Equal("12345", Value(jobTuning, "career_type"));
        }

        [Fact]
        public void SituationJobExportsItsFilterHireCostAndSpawnTags()
        {
            var filter = Create<SimFilter>("Teens");
            var job = Create<SituationJob>("Waiter");
            var filterRef = job.CreateUserCompo(CompoPlugReg.Get<SituationJobSimFilter>()).GetObject("Value");
            filterRef.GetObject("Element").Value = new NodeBases.SerializableNodeReference(filter);
            job.CreateUserCompo(CompoPlugReg.Get<SituationJobHireCost>()).GetObject("Value").Value = 250;
            // A walk-by job, which changes the hiring and spawn tags below.
            job.CreateUserCompo(CompoPlugReg.Get<IsWalkByJob>());
            // An outfit component left at its defaults.
            job.CreateUserCompo(CompoPlugReg.Get<SituationJobOutfit>());

            var tuning = Tuning(BuildAndExport(), job);

            Assert.Equal(Key(filter).ToString(), Value(tuning, "filter"));
            Assert.Equal("250", Value(tuning, "hire_cost"));
            // The walk-by job writes no can_be_hired.
            Assert.DoesNotContain(tuning.Elements(), e => (string)e.Attribute("n") == "can_be_hired");
            // Spawn_Walkby is the only spawner tag.
            Assert.Equal(new[] { "Spawn_Walkby" }, Child(tuning, "sim_spawner_tags").Elements().Select(e => e.Value));
            Assert.Equal("END_SITUATION", Value(tuning, "no_show_action"));
            // The outfit component's defaults give Medium priority and the Category_Party reason.
            Assert.Equal(("Medium", "Category_Party"), (Value(tuning, "outfit_change_priority"), Value(tuning, "outfit_change_reason")));
        }

        [Fact]
        public void CareerTooltipOfAJobOffersAndNamesAnExistingCareer()
        {
            var career = Create<Career>("Clerk");
            var job = Create<SituationJob>("Cashier");
            var reference = job.CreateUserCompo(CompoPlugReg.Get<SituationJobCareerTooltip>()).GetObject("Career");
            // The reference-type property's plug is an OptionPlug, whose options are the allowed
            // reference types.
            var types = (OptionPlug)reference.GetObject(RefPlugConfig.ReferenceTypePropertyId).Plug;
            // A career tooltip offers Existing as its only reference type.
            Assert.Equal(new[] { (uint)RefTypes.Existing }, types.Options.Select(o => o.Value));
            // SetRef, shared with InteractionTests, points the reference at the career.
            InteractionTests.SetRef(reference, RefTypes.Existing, career);

            // career_type holds the career's key.
            Assert.Equal(Key(career).ToString(), Value(Tuning(BuildAndExport(), job), "career_type"));
        }

        [Fact]
        public void RoleStateExportsItsBuffsAndTagsOverTheDefaultOffLotBuff()
        {
            var role = Create<RoleState>("Guest");
            var buffs = role.CreateUserCompo(CompoPlugReg.Get<RoleBuffs>()).GetCollection("Values");
            // Raw input of an id followed by "<<<" and a label; only the id reaches the tuning.
            InputRefType.SetUserInput(buffs.CreateUserCompo(CompoPlugReg.Get<RoleBuffs.Value>()).GetObject("Value"), "27525 <<< Autonomy");
            // A tag row left at its defaults.
            role.CreateUserCompo(CompoPlugReg.Get<RoleTags>()).GetCollection("Values").CreateUserCompo(CompoPlugReg.Get<RoleTags.Value>());

            var tuning = Tuning(BuildAndExport(), role);

            Assert.Equal(("RoleState", "role_state", "role.role_state"), Header(tuning));
            Assert.Equal("27525", Value(Child(tuning, "_buffs"), "buff_type"));
            // The default tag row exports as Role_Guest.
            Assert.Equal("Role_Guest", Child(tuning, "tags").Value);
            // The off-lot autonomy buff is still written beside the role's own buffs.
            Assert.Equal("38292", Value(Child(tuning, "_off_lot_autonomy_buff"), "buff_type"));
        }

        [Fact]
        public void SimFilterExportsOneTermPerFilterTypeAndBuildsItsNewTrait()
        {
            var filter = Create<SimFilter>("Teens");
            var age = filter.CreateUserCompo(CompoPlugReg.Get<AgeFilter>());
            age.GetObject("MinAge").Value = (uint)AgeFilter.Ages.Teen;
            age.GetObject("MaxAge").Value = (uint)AgeFilter.Ages.Teen;
            var trait = filter.CreateUserCompo(CompoPlugReg.Get<TraitFilter>());
            trait.GetObject("Trait").GetObject("ReferenceType").Value = (uint)RefTypes.New;
            trait.GetObject("Inverted").Value = true;

            var resources = BuildAndExport();

            var tuning = Tuning(resources, filter);
            var traitElement = NewRefType.GetOwnedElement(trait.GetObject("Trait"));
            // Only the V children, which are the individual filter terms.
            var terms = Child(tuning, "_filter_terms").Elements("V").ToList();
            // One term per filter component, in the order the components were added.
            Assert.Equal(new[] { "age", "trait" }, terms.Select(t => (string)t.Attribute("t")));
            // MinAge and MaxAge of Teen both export as TEEN.
            Assert.Equal(("TEEN", "TEEN"), (Value(terms[0], "min_value"), Value(terms[0], "max_value")));
            // A fixed template chooser is written.
            Assert.Equal("130580", Value(tuning, "_template_chooser"));
            // The new trait's key, with Inverted written as invert_score True.
            Assert.Equal((Key(traitElement).ToString(), "True"), (Value(terms[1], "trait"), Value(terms[1], "invert_score")));
            // The build gives the new trait a HiddenTrait component.
            Assert.NotNull(traitElement.GetFirstCompo(CompoPlugReg.Get<HiddenTrait>()));
            Assert.IsType<Trait>(traitElement.Plug);
        }

        [Fact]
        public void SituationGoalTakesItsClassFromItsGoalType()
        {
            var goal = Create<SituationGoal>("Get Fit");
            var statistic = goal.CreateUserCompo(CompoPlugReg.Get<SingleSimStatisticGoal>());
            // The statistic is given as raw input with a label.
            InputRefType.SetUserInput(statistic.GetObject("Statistic"), "16659 <<< Fitness");
            statistic.GetObject("Value").Value = 4.0;
            statistic.GetObject("ValueComparison").Value = (uint)ThresholdUtil.ComparisonOptions.Less;
            goal.CreateUserCompo(CompoPlugReg.Get<SituationGoalCooldown>()).GetObject("Value").Value = 60;

            var tuning = Tuning(BuildAndExport(), goal);

            // The goal type decides the class, here SituationGoalActor.
            Assert.Equal(("SituationGoalActor", "situation_goal", "situations.situation_goal_actor"), Header(tuning));
            // The value 4.0 is written as "4", and Less as LESS.
            Assert.Equal(("16659", "4", "LESS"), (Value(tuning, "stat"), Value(tuning, "value"), Value(tuning, "comparison")));
            Assert.Equal("60", Value(tuning, "_cooldown"));
            // A fixed audio sting resource key is written without being set.
            Assert.Equal("39b2aa4a:00000000:ed52c39bcc2a7111", Value(tuning, "audio_sting_on_complete"));
        }

        [Fact]
        public void MultipleSimsInEmotionGoalWritesTheOptionsThatAreTicked()
        {
            var goal = Create<SituationGoal>("Happy Party");
            var emotion = goal.CreateUserCompo(CompoPlugReg.Get<MultipleSimsInEmotionGoal>());
            InputRefType.SetUserInput(emotion.GetObject("Emotion"), "14640 <<< Happy");
            // The only option ticked.
            emotion.GetObject("GiveGoalEvenIfItWouldAutoPass").Value = true;

            var tuning = Tuning(BuildAndExport(), goal);

            // This goal type gives the class SituationGoalMultipleSimsInMood.
            Assert.Equal("SituationGoalMultipleSimsInMood", Header(tuning).Item1);
            // The mood id comes from the raw input; sim_count is 2 without being set.
            Assert.Equal(("14640", "2"), (Value(tuning, "mood"), Value(tuning, "sim_count")));
            // The ticked option is written as True.
            Assert.Equal("True", Value(tuning, "give_goal_even_if_it_would_auto_pass"));
            // The unticked option is left out of the tuning altogether.
            Assert.DoesNotContain(tuning.Elements(), e => (string)e.Attribute("n") == "_select_sims_outside_of_situation");
        }

        [Fact]
        public void SituationGoalSetListsItsNewGoalsWithWeightAndChainsToItself()
        {
            var set = Create<SituationGoalSet>("Party Goals");
            var goals = set.CreateUserCompo(CompoPlugReg.Get<GoalSetGoals>()).GetCollection("Values");
            // First row: a new goal named Dance, with score 20 and weight 3.
            var entry = goals.CreateUserCompo(CompoPlugReg.Get<GoalSetGoals.Value>());
            entry.GetObject("Value").GetObject("Name").Value = "Dance";
            entry.GetObject("Value").GetObject("Score").Value = 20;
            entry.GetObject("Weight").Value = 3;
            // The second row stays at its defaults; its goal becomes a snippet after the first
            // build.
            var snippetRow = goals.CreateUserCompo(CompoPlugReg.Get<GoalSetGoals.Value>());
            // A repeating goal set, which is expected to chain to itself.
            set.CreateUserCompo(CompoPlugReg.Get<RepeatingGoalSet>());

            // The first build generates both rows' goals, so the second one can be edited.
            BuildAndExport();
            // A row whose new goal is a snippet of two copies lists both copies.
            NewRefType.GetOwnedElement(snippetRow.GetObject("Value")).CreateUserCompo(CompoPlugReg.Get<IsSnippetComponentPlug>()).GetObject("Number").Value = 2L;
            // The second build exports the snippet copies.
            var resources = BuildAndExport();

            var goal = NewRefType.GetOwnedElement(entry.GetObject("Value"));
            var tuning = Tuning(resources, set);
            Assert.Equal(("SituationGoalSet", "situation_goal_set", "situations.situation_goal_set"), Header(tuning));
            // Value finds the first goal and weight, both from the Dance row.
            Assert.Equal((Key(goal).ToString(), "3"), (Value(tuning, "goal"), Value(tuning, "weight")));
            // One Dance goal plus two snippet copies gives 3 distinct entries.
            Assert.Equal(3, Child(tuning, "goals").Elements().Select(e => e.Value).Distinct().Count());
            // The repeating set lists its own key as its chained set.
            Assert.Equal(Key(set).ToString(), Child(tuning, "chained_goal_sets").Value);
            var goalTuning = Tuning(resources, goal);
            // The score of 20 set on the row's new goal.
            Assert.Equal("20", Value(goalTuning, "_score"));
            // The goal's display name key resolves to Dance, the name set on the row.
            Assert.Equal("Dance", Strings(resources)[Convert.ToUInt32(goalTuning.Descendants().Single(e => (string)e.Attribute("n") == "instance_display_name").Value, 16)]);
        }
    }
}
