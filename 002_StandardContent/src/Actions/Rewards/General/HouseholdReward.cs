/*
 * Makes a reward apply to the whole household, with optional delivery by mail. The component's
 * presence marks the household case, since Reward checks for it when it picks the tuning class.
 * Its export script writes deliver_with_mail only when the checkbox is on.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Actions.Rewards.General
{
    [AcceptedByElement(typeof(Reward))]
    public class HouseholdReward : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the reward will apply to the entire household.");
        public override string Label { get; } = "Household Reward";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The checkbox defaults to false, so a newly added component exports no
            // deliver_with_mail entry.
            schema.Add(
                "DeliverWithMail",
                new BooleanPlug("Deliver with Mail", false)
                {
                    HelpInfo = HelpInfo.CreateSimple("If checked, the reward will be delivered through the mail. If unchecked, it will immediately appear in the household inventory.")
                });
        }

        protected class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // An unchecked box leaves deliver_with_mail out of the tuning instead of writing
                // False.
                if (PropGetter.GetValueAsBool(Compo, "DeliverWithMail"))
                {
                    Tuning.Set<TunableBasic>("deliver_with_mail", "True");
                }
            }
        }
    }
}
