/*
 * Defines a test condition that checks whether a participant's skill falls within a range, and
 * exports it as tuning. OnSetup declares the editable properties. The nested export script later
 * reads them back by the same string names and fills a "skill_test" variant. Renaming a property
 * in OnSetup therefore needs the same change in Run.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Statistics {
    [AcceptedByElement(typeof(TestConditionSet))]
    public class SkillRangeTest : StandardCompoPlug, ILegacyExportableTuningCompo {
        public override bool AllowMultiple { get; } = true;

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if a skill is within a specified range (for example, 2-5)");

        public override string GroupLabel { get; } = "Statistics";

        public override string Label { get; } = "Skill Range Test";

        public ExportScript GetExportScript(Component component, object parameter) {
            // A null parameter gives a null AutoParticipant. A non-null parameter of another type
            // makes the cast throw.
            return new NewExportScript() { AutoParticipant = ((TestConExportParams)parameter)?.AutoParticipant };
        }

        protected override void OnSetup(PropSchema schema) {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem());

            schema.Add(new RefSchemaItemCreator("Skill") {
                PresetDirs = { "Skill" },
                DefaultType = RefTypes.Input,
            });

            // With these defaults the range starts as 1 to 10. Each bound is limited only by its
            // own minimum of 1.
            schema.Add("LowerBound", new DoublePlug { Minimum = 1, DefaultValue = 1, Label = "Lower Bound" });
            schema.Add("UpperBound", new DoublePlug { Minimum = 1, DefaultValue = 10, Label = "Upper Bound"});
            schema.Add("UseEffectiveSkillLevel", new BooleanPlug("Use Effective Skill Level", false) {
                HelpInfo = HelpInfo.CreateSimple("If checked, the outcome can be changed by effective skill modifiers added to buffs.")
            });
        }

        protected class NewExportScript : TestConditionExportScript {
            protected override TunableTuple GetTestTunable() {
                return Tuning.AddVariant<TunableTuple>("skill_test");
            }

            protected override void Run(TunableTuple testTunable) {
                testTunable.Set("skill", PropGetter.GetObject(Compo, "Skill", true));
                // Chooses the "interval" option of the skill_range variant, then takes its nested
                // skill_interval tuple, which receives both bounds.
                var interval = testTunable.SetVariant<TunableTuple>("skill_range", "interval").Get<TunableTuple>("skill_interval");
                interval.Set("lower_bound", PropGetter.GetObject(Compo, "LowerBound", true));
                interval.Set("upper_bound", PropGetter.GetObject(Compo, "UpperBound", true));
                
                // The key is written only when the box is checked. When unchecked, it is left out
                // of the tuning entirely.
                if (PropGetter.GetValueAsBool(Compo, "UseEffectiveSkillLevel"))
                    testTunable.Set("use_effective_skill_level", "True");

                // Exports the Participant property under the "subject" key, passing along the
                // AutoParticipant taken from the export parameters.
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "subject", "Participant", AutoParticipant);
            }
        }
    }
}
