/*
 * Marks a reward as applying to the whole household and lets the user choose mail delivery.
 * Reward.GetTuningTypeInfo checks whether this component is present and switches the tuning class
 * when it is. The export script writes only the mail flag.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Reward.General
{
	[AcceptedByElement(typeof(Reward))]
	public class HouseholdReward : StandardCompoPlug, IExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the reward will apply to the entire household.");
		public override string Label { get; } = "Household Reward";


		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add("DeliverWithMail", new BooleanPlug()
			{
				Label = "Deliver with Mail",
				HelpInfo = HelpInfo.CreateSimple("If checked, the reward will be delivered through the mail. " +
					"If unchecked, it will immediately appear in the household inventory.")
			});
		}

		protected class NewExportScript : ExportScript
		{
			protected override void Run()
			{
				// The flag is written only when checked, so an unchecked box leaves
				// deliver_with_mail absent from the tuning instead of writing False.
				if (Compo.GetBoolValue("DeliverWithMail"))
				{
					Tuning.Set<TunableBasic>("deliver_with_mail", "True");
				}
			}
		}
	}
}
