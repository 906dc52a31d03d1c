/*
 * The role state element: building runs the root component builder, and export runs every
 * component's export, then fills defaults. The tuning type info is fixed as class RoleState,
 * instance type "role_state" and module "role.role_state".
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using System.Collections.Generic;

namespace StandardContent.Situations.RoleStates
{
	public class RoleState : TuningPlug
	{
		public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("Situations");
		public override string GroupLabel { get; } = "Subordinate Types";
		public override string Label { get; } = "Role State";
		public override List<string> PresetDirs { get; } = new List<string>() { "RoleState" };


		// Build
		public override void OnCreate(Element element, bool isGenerated)
		{
		}

		protected override void OnBuild(Element element)
		{
			RootComponentBuilder.Invoke(element);
		}


		// Export
		protected override void Export(Element element, TuningHeader tuning)
		{
			ExportManager.ExportComponents(element, tuning);
			// Defaults come after the components, so a value a component already set is never
			// overwritten.
			TuneDefaults(tuning);
		}

		protected override TuningTypeInfo GetTuningTypeInfo(Element element)
		{
			return new TuningTypeInfo()
			{
				Class = "RoleState",
				InstanceType = "role_state",
				Module = "role.role_state"
			};
		}

		private void TuneDefaults(TuningHeader tuning)
		{
			// Only when no component has set "_off_lot_autonomy_buff" does it receive a fixed
			// buff_type ID.
			if (!tuning.IsTunableSet("_off_lot_autonomy_buff"))
			{
				tuning.Get<TunableTuple>("_off_lot_autonomy_buff").Set<TunableBasic>("buff_type", "38292");
			}
		}
	}
}
