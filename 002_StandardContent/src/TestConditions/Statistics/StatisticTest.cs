/*
 * A test condition that compares a statistic on a participant with a threshold, exported as a
 * "statistic" variant. OnSetup declares the participant, a must-have checkbox, a Commodity
 * reference, and the value and comparison. The export script reads these back by the same keys. A
 * build script is also supplied, which works on the component through the "Statistic" key.
 */
using Constructor.Attributes;
using Constructor.Utilities;
using Constructor.Interfaces;
using Constructor.Tuning;
using Constructor.Scripts;
using Constructor.Components;
using System;
using StandardContent.Shared;
using Constructor.Scripts.StandardExportScripts;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using StandardContent.Commodities;

namespace StandardContent.TestConditions.Statistics
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class StatisticTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple => true;

        public override string GroupLabel => "Statistics";

        public override string Label => "Statistic Test";

        /// <summary>
        /// The parameter is null-checked, so a null parameter gives a script whose AutoParticipant
        /// is null.
        /// </summary>
        public ExportScript GetExportScript(Component component, object parameter)
        {
            TestConExportParams par = (TestConExportParams)parameter;
            return new StatisticTestExportScript()
            {
                AutoParticipant = par?.AutoParticipant,
            };
        }

        public override BuildScript GetBuildScript(Component component, object parameter = null)
        {
            // The lambda calls GenerateElement on the script's component with "Statistic", the
            // same key under which the Commodity reference is registered in OnSetup.
            return new RelayBuildScript(script => script.Compo.GenerateElement("Statistic"));
        }

        protected class StatisticTestExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable() => Tuning.AddVariant<TunableTuple>("statistic");

            protected override void Run(TunableTuple testTunable)
            {
                // must_have_stat is written only as True, and when the box is unticked the field
                // is left out.
                if (PropGetter.GetValueAsBool(Compo, "MustHaveStatistic"))
                {
                    testTunable.Set<TunableBasic>("must_have_stat", "True");
                }
                testTunable.Set<TunableBasic>("stat", PropGetter.GetObject(Compo, "Statistic"));
                // Unlike SkillThresholdTest, no variant is selected first. The "threshold" field,
                // the Value and Comparison objects, and "value_threshold" are all handed to
                // HandleVariantExport.
                ThresholdUtil.HandleVariantExport(testTunable, "threshold", PropGetter.GetObject(Compo, "Value"), PropGetter.GetObject(Compo, "Comparison"), "value_threshold");
                ParticipantUtil.HandleParticipantPropExport(this, testTunable, "who", "Participant", AutoParticipant);
            }
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add((ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."))); // whom
            schema.Add("MustHaveStatistic", new BooleanPlug("Must Have Statistic", false)); // optional
            // The reference is typed to Commodity and defaults to RefTypes.Existing, whereas the
            // skill reference in SkillThresholdTest defaults to Input.
            schema.Add((new RefSchemaItemCreator("Statistic", typeof(Commodity))
            {
                DefaultType = RefTypes.Existing,
            })); // stat
            schema.Add(ThresholdUtil.CreateValueItem("Value", 0, null, 100, Int32.MinValue));
            schema.Add(ThresholdUtil.CreateComparisonItem("Comparison", 1u, null));
        }
    }
}
