using Constructor.Attributes;
using Constructor.Components;
using Constructor.Utilities;
using StandardContent.Careers.Base;
using Constructor.Tuning;
using StandardContent.Shared;
using Constructor.PropertyNodes.Plugs;

namespace StandardContent.TestConditions.Careers
{
    /// <summary>
    /// Every career test exports under career_test. Subclasses only pick a subtype and fill it.
    /// </summary>
    public abstract class CareerTestExportScriptBase : TestConditionExportScript
    {
        protected override TunableTuple GetTestTunable()
        {
            return Tuning.AddVariant<TunableTuple>("career_test");
        }

        /// <summary>
        /// Sealed so that the order stays fixed. The subtype tuple is created before RunCareer
        /// fills it, and the subject goes on the outer test tuple rather than the subtype tuple.
        /// </summary>
        protected sealed override void Run(TunableTuple testTunable)
        {
            TunableTuple careerTestTunable = GetCareerTestTunable(testTunable);
            RunCareer(careerTestTunable);
            ParticipantUtil.HandleParticipantPropExport(this, testTunable, "subject", "Participant", AutoParticipant);
        }
        protected abstract TunableTuple GetCareerTestTunable(TunableTuple testTunable);
        protected abstract void RunCareer(TunableTuple careerTestTunable);
    }
}
