/*
 * A test condition that compares a participant's skill level with a threshold. OnSetup registers a
 * participant, a skill reference, a value, a comparison and an effective-level checkbox, and the
 * export script reads each back by key into a "skill_test" variant. The threshold passes through
 * ThresholdUtil into the "threshold" form of "skill_range". The participant is written to
 * "subject" rather than the "who" used by the other tests here.
 */
using Constructor.Attributes;
using Constructor.Utilities;
using Constructor.Interfaces;
using Constructor.Tuning;
using Constructor.Scripts;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using System;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Statistics
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class SkillThresholdTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple => true;

        public override string GroupLabel => "Statistics";

        public override HelpInfo CompoHelp => HelpInfo.CreateSimple("Tests if a Sim's skill level is greater than, less than or equal to a specified value.");

        public override string Label => "Skill Thresold Test";

        /// <summary>
        /// The read is null-conditional, so a null parameter yields a null AutoParticipant. A
        /// non-null argument of another type still throws InvalidCastException.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter)
        {
            TestConExportParams par = (TestConExportParams)parameter;
            return new NewExportScript()
            {
                AutoParticipant = par?.AutoParticipant,
            };
        }

        protected class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.AddVariant<TunableTuple>("skill_test");
            }
            protected override void Run(TunableTuple testTunable)
            {
                // The skill is passed as the raw object stored under the "Skill" reference key.
                testTunable.Set<TunableBasic>("skill", PropGetter.GetObject(Compo, "Skill"));
                // SetVariant switches skill_range to its "threshold" form and hands that tuple to
                // ThresholdUtil, together with the Value and Comparison objects and the field name
                // "skill_threshold".
                ThresholdUtil.HandleTupleExport(testTunable.SetVariant<TunableTuple>("skill_range", "threshold"), "skill_threshold", PropGetter.GetObject(Compo, "Value"), PropGetter.GetObject(Compo, "Comparison"));
                if (PropGetter.GetValueAsBool(Compo, "UseEffectiveSkillLevel"))
                {
                    testTunable.Set<TunableBasic>("use_effective_skill_level", "True");
                }
                // The participant goes under "subject", and AutoParticipant may be null when the
                // script came from a null parameter.
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "subject", "Participant", AutoParticipant);
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));
            // The reference is keyed "Skill", the same key read in Run. It has "Skill" as a preset
            // directory and Input as its default reference type.
            schema.Add((new RefSchemaItemCreator("Skill")
            {
                PresetDirs = { "Skill" },
                DefaultType = RefTypes.Input,
            }));
            schema.Add(ThresholdUtil.CreateValueItem("Value",  1, null, 1, 0));
            schema.Add(ThresholdUtil.CreateComparisonItem("Comparison", 1u, null));
            // Unticked by default, so use_effective_skill_level is omitted unless chosen.
            schema.Add("UseEffectiveSkillLevel", new BooleanPlug("Use Effective Skill Level", false){HelpInfo = HelpInfo.CreateSimple("If checked, the outcome can be changed by effective skill modifiers added to buffs.")});
        }
    }
}
