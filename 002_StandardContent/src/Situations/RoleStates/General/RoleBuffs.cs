/*
 * Gives a role state a list of buff references and exports them into its "_buffs" tuning list.
 * Each row's schema, build step and export are delegated to one static BuffRefHandler, so the
 * reference is defined, built and written the same way everywhere. Rows can be batch added from
 * Buff elements.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;

namespace StandardContent.Situations.RoleStates.General {

	[AcceptedByElement(typeof(RoleState))]
	public class RoleBuffs : StandardCompoPlug, IExportableTuningCompo {

		#region Overrides

		protected override void OnSetup(PropSchema schema) {

			// Values
			schema.Add("Values", ListPlug.Create(
				plugType: typeof(Value),
				batchAddableElementPlugTypes: typeof(StandardContent.Buffs.Buff),
				options: new() {
					ShouldAutoBuild = true
				}
			));
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sims in the role will receive these buffs. This is typically used for controlling autonomy.");

		public override string Label { get; } = "Role Buffs";

		#endregion

		public void OnExport(ExportScriptParams args, object parameter) {
			// The list is fetched once, before the loop, and the same list is passed to each row's
			// export in row order.
			var tuningParent = args.Tun.Get<TunableList>("_buffs");

			var valueCompos = CompoFinderUtil.GetComposInCollection(
				parent: args.Compo,
				collectionPropId: "Values"
			);

			foreach (var valueCompo in valueCompos) {
				RefHandler.OnExport(
					valueCompo,
					tuningParent
				);
			}
		}

		/// <summary>
		/// Because this is static, one handler instance serves every RoleBuffs component and every
		/// Value row.
		/// </summary>
		public static BuffRefHandler RefHandler { get; } = new();

		public class Value : ListValueComponentPlug {
			protected override void OnSetup(PropSchema schema) {
				// Buff
				schema.Add(RefHandler.OnSetupSchema());
			}
		}


		#region Overrides

		/// <summary>
		/// Mirrors OnExport's walk over "Values", but calls the handler's build step instead of its
		/// export step.
		/// </summary>
		protected override void OnBuild(Component compo, object parameter) {
			var valueCompos = CompoFinderUtil.GetComposInCollection(
				parent: compo,
				collectionPropId: "Values"
			);

			foreach (var valueCompo in valueCompos) {
				RefHandler.OnBuild(valueCompo);
			}
		}

		#endregion
	}
}
