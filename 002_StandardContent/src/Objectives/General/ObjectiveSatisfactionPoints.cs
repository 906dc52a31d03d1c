/*
 * Sets how many aspiration points an objective awards, writing the integer both to tuning and to
 * the sim data.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Objectives.General
{
	[AcceptedByElement(typeof(Objective))]
	public class ObjectiveSatisfactionPoints : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Aspiration Points";

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will earn aspiration points from completing the objective.");

		protected class NewExportScript : ExportScript
		{
			protected override void Run()
			{
				Tuning.Set<TunableBasic>("satisfaction_points", PropertyMethods.GetObjectProp(Compo, "Value"));
				// Reads the same property as an Int32 for sim data position 68, while tuning
				// receives the raw property object.
				SimDataHandler.Write(68, PropertyValueMethods.GetInt32Value(Compo, "Value"));
			}
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			// Values start at 0 and step by 50 in the editor; the default is 0.
			schema.Add("Value", new IntegarPlug
			{
				Label = "Value",
				Minimum = 0,
				Increment = 50,
				DefaultValue = 0
			});
		}
	}
}
