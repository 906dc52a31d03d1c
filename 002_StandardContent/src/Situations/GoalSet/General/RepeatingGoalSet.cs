/*
 * Makes a situation goal set chain to itself. On export it finds the goal set element that owns
 * this component and appends that element's own tuning instance key to "chained_goal_sets".
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Situations.GoalSet.General {

	[AcceptedByElement(typeof(SituationGoalSet))]
	public class RepeatingGoalSet : StandardCompoPlug, IExportableTuningCompo {

		#region Overrides

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, another goal from the set will appear once the Sim has completed the current one.");

		public override string Label { get; } = "Repeating Goal Set";

		#endregion


		public void OnExport(ExportScriptParams args, object parameter) {
			var tun = args.Tun.Get<TunableList>("chained_goal_sets");

			Element parentElement = args.Compo.GetParentElement();
			// The cast requires the parent element's plug to be a TuningPlug; any other plug type
			// throws InvalidCastException here.
			tun.Add<TunableBasic>(((TuningPlug)parentElement.Plug)
				.GetTuningInstanceKey(parentElement)
				.ToString()
			);
		}

	}
}
