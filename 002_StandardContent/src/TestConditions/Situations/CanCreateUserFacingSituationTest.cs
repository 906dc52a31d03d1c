/*
 * A test condition with one checkbox that writes a "can_create_user_facing_situation" variant. It
 * sets "allow_non_prestige_is_exempt" to True only when the box is ticked. Unlike the Sim Info
 * tests, it registers no participant and writes none.
 */
using Constructor.Attributes;
using Constructor.Utilities;
using Constructor.Interfaces;
using Constructor.Tuning;
using Constructor.Scripts;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.References;

namespace StandardContent.TestConditions.Situations
{
    [AcceptedByElement(typeof(TestConditionSet))]
    public class CanCreateUserFacingSituationTest : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override bool AllowMultiple => true;

        public override HelpInfo CompoHelp => HelpInfo.CreateSimple("Tests if the active Sim can create a user-facing situation (one that is displayed in the UI and may have goals)");

        public override string GroupLabel => "Situations";

        public override string Label => "Can Create User Facing Situation Test";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            TestConExportParams par = (TestConExportParams)parameter;
            return new NewExportScript()
            {
                AutoParticipant = par.AutoParticipant,
            };
        }

        public class NewExportScript : TestConditionExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.AddVariant<TunableTuple>("can_create_user_facing_situation");
            }
            protected override void Run(TunableTuple testTunable)
            {
                // When the box is unticked nothing is written, so the field keeps its tuning
                // default rather than receiving an explicit False.
                if (PropGetter.GetValueAsBool(Compo, "AlwaysAllowNonGoaledSituations"))
                {
                    testTunable.Set<TunableBasic>("allow_non_prestige_is_exempt", "True");
                }
            }
        }

        /// <summary>
        /// The property key differs from the tunable name it feeds, so the link between them exists
        /// only in Run. Keep this key in step with the one read there.
        /// </summary>
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("AlwaysAllowNonGoaledSituations", new BooleanPlug("Allow non-goaled situations even if goaled situations are banned", false));
        }
    }
}
