/*
 * Holds the shared Run step for every career test export script. It sets negation when Inverted is
 * checked, lets the subclass fill its own test-type tuple, and then exports the participant as
 * subjects.
 */
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Careers;

public abstract partial class CareerTestExportScriptBase : TestConditionExportScript
{
    protected override void Run(TunableTuple testTunable)
    {
        if (PropGetter.GetValueAsBool(Compo, "Inverted"))
        {
            testTunable.Set("negate", "True");
        }

        // GetCareerTestTunable picks the subclass's test_type variant, and RunCareer fills the
        // tuple it returns. Each subclass therefore writes only its own fields.
        RunCareer(GetCareerTestTunable(testTunable));

        // Career tests write the participant under subjects, into the outer test tuple rather than
        // the test-type tuple.
        Shared.ParticipantUtil.HandleParticipantPropExport(this, testTunable, "subjects", "Participant", AutoParticipant);
    }
}
