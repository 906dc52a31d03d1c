/*
 * Adds an immediate interaction to objects through a generated Python script rather than through
 * tuning. At export, the script registers the shared generator and finds the enclosing element. It
 * then hands the generator the parsed object IDs together with that element's tuning instance key.
 * The IDs come from a single comma-separated string property.
 */
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.ImmediateInteractions;
using StandardContent.PythonScripts;

namespace StandardContent.InteractionsShared
{
	[AcceptedByElement(typeof(ImmediateInteraction))]
	public class AddInteractionToObjects : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Add to Objects (Script)";

		public override string GroupLabel { get; } = "Accessibility";

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The interaction will be added to an object via a script.");

		protected class NewExportScript : ExportScript
		{
			protected override void Run()
			{
				// Registers the shared script generator before giving it any data; this runs on
				// every export of the component.
				PythonScriptManager.Current.AddGenerator(AddInteractionToObjectScript.I);
				Element nearestAncestor = Compo.GetNearestAncestor<Element>(false);
				TuningPlug tuningPlug = nearestAncestor.Plug;
				// Pairs the object ID list with the tuning key of the nearest ancestor element,
				// the interaction being exported.
				AddInteractionToObjectScript.I.AddInteraction(GetUlongList(), tuningPlug.GetTuningInstanceKey(nearestAncestor));
			}

			/// <summary>
			/// Splits on commas and keeps only the pieces that parse as ulong. For example, "14965,
			/// 20,x,," yields [14965, 20], because ulong.TryParse accepts surrounding spaces and
			/// skips "x" and the empty pieces. An empty property gives an empty list.
			/// </summary>
			private List<ulong> GetUlongList()
			{
				string[] array = PropertyValueMethods.GetStringValue(Compo, "Objects").Split(new string[1]
				{
					","
				}, System.StringSplitOptions.None);
				List<ulong> list = new List<ulong>();
				foreach (var s in array)
				{
					if (ulong.TryParse(s, out var num))
					{
						list.Add(num);
					}
				}
				return list;
			}
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add("Objects", new StringPlug
			{
				Label = "Object IDs (seperated by commas)",
				DefaultValue = "14965"
			});
		}
	}
}
