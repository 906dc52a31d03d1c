/*
 * A role state component listing buffs given to Sims in the role. The outer component holds a
 * "Values" list whose items are Value entries referencing Buff elements. Its build and export do
 * nothing but forward to each list item. Each Value delegates its schema item, build step and
 * export to its BuffRefHandler, and export hands the handler the role state's "_buffs" list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Buffs;
using StandardContent.Utilities;

namespace StandardContent.RoleStates.General
{
	[AcceptedByElement(typeof(RoleState))]
	public class RoleBuffs : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sims in the role will receive these buffs. This is typically used for controlling autonomy.");
		public override string Label { get; } = "Role Buffs";


		public BuildScript GetBuildScript(Component component, object parameter)
		{
			return new RelayBuildScript(script =>
			{
				// Building the outer component only builds each list item; it has no build work of
				// its own.
				component.BuildCollectionCompos("Values");
			});
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(script =>
			{
				// The script's tuning is passed down so every item writes into the same role state
				// tuning.
				component.ExportCollectionCompos("Values", script.Tuning);
			});
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(new ListItemCreator("Values", typeof(Value), typeof(Buff)));
		}

		public class Value : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
		{
			/// <summary>
			/// A single handler object supplies the schema item, build help and export for this
			/// entry, keeping those three in step.
			/// </summary>
			public BuffRefHandler RefHandler { get; } = new BuffRefHandler();


			public BuildScript GetBuildScript(Component component, object parameter)
			{
				return new RelayBuildScript(script =>
				{
					RefHandler.HelpBuildScript(script);
				});
			}

			public ExportScript GetExportScript(Component component, object parameter = null)
			{
				return new RelayExportScript(script =>
				{
					// Every item fetches the same "_buffs" list from the shared tuning and passes
					// it to the handler with the script.
					var tunable = script.Tuning.Get<TunableList>("_buffs");
					RefHandler.HandleExport(script, tunable);
				});
			}

			protected override void SetupSchema(PropSchema schema)
			{
				schema.Add(RefHandler.GetSchemaItem());
			}
		}
	}
}
