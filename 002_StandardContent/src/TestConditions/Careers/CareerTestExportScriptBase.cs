/*
 * Base export script for career tests. It always opens a career_test variant as the test tuple.
 * Subclasses choose the test_type variant in GetCareerTestTunable and fill it in RunCareer.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Utilities;
using StandardContent.Careers.Base;
using Constructor.Tuning;
using StandardContent.Shared;
using Constructor.PropertyNodes.Plugs;

namespace StandardContent.TestConditions.Careers
{
    public abstract partial class CareerTestExportScriptBase : TestConditionExportScript
    {
        protected override TunableTuple GetTestTunable()
        {
            return Tuning.AddVariant<TunableTuple>("career_test");
        }

        protected abstract TunableTuple GetCareerTestTunable(TunableTuple testTunable);
        protected abstract void RunCareer(TunableTuple careerTestTunable);
    }
}
