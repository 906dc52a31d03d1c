/*
 * Defines an objective that passes when the Sim has any buff from a list. The outer schema holds a
 * list of Value items, each referencing a Buff. On export, Run selects the buff_added test and
 * sets use_test_result completion. It then passes the Values list and the test tuple to
 * PropertyMethods.ExportCollectionCompos. Each Value's own export script expects that test tuple
 * as its parameter.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Buffs;
using Constructor.Attributes;
using Constructor.Components.Templates;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;

namespace StandardContent.Aspirations.Objectives.Types
{
	[AcceptedByElementAttribute(typeof(Objective), 0)]
	public class BuffObjective : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		/// <summary>
		/// One list entry: a single Buff reference whose export strings are appended to the test's
		/// acceptable_buffs list.
		/// </summary>
		public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
		{
			/// <summary>
			/// The parameter must be the buff test TunableTuple. A null or any other object makes
			/// the cast or the Get call throw when the relay runs, not when the script is created.
			/// </summary>
			public ExportScript GetExportScript(Component component, object parameter)
			{
				return new RelayExportScript(delegate(ExportScript script)
				{
					((TunableTuple)parameter).Get<TunableList>("acceptable_buffs").AddRange<TunableBasic>(component.GetObject("Value", true).GetExportStrings());
				});
			}

			protected override void OnSetup(PropSchema schema)
			{
				// Sets the reference type to New with auto-build on, in line with the
				// ShouldAutoBuild option on the list below.
				schema.Add(new RefSchemaItemCreator("Value", typeof(Buff))
				{
					DefaultType = RefTypes.New,
					ShouldAutoBuild = true
				});
			}
		}

		protected class BaseExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return base.Tuning.SetVariant<TunableTuple>("objective_test", "buff_added", null, null);
			}

			protected override void Run(TunableTuple testTunable)
			{
				// There is no iteration count here: the objective passes as soon as the test
				// itself passes.
				base.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result", null);
				PropertyMethods.ExportCollectionCompos(this, "Values", testTunable);
			}
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim has at least one buff from a list.");

		public override string GroupLabel => "■ Objective Types (Only One Allowed)";

		public override string Label => "Buff Objective";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new BaseExportScript();
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Buff), new ListPlugBuildOptions
			{
				Label = "Accepted Buffs",
				ShouldAutoBuild = true
			}), null);
		}
	}
}
