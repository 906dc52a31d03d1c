/*
 * Implements a list entry that points at a TestConditionSet and exports that set's conditions.
 * GetExportScript copies the export params into a TestConSetExportScript. Its Run picks the target
 * list, exports the referenced set there, then exports any sets listed in MergedConProps into that
 * same list.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions
{
	public class TestConditionSetReference : ListValueComponentPlug, ILegacyExportableTuningCompo
	{
		protected class TestConSetExportScript : ExportScript
		{
			public TestConExportParams Info { get; set; }
			public bool IsMergedToExisting { get; set; }
			public TunableList ListTunable { get; set; }
			public IEnumerable<ObjectProp> MergedConditionProperties { get; set; }

			protected override void Run()
			{
				// Non-merged entries add a fresh nested list, so each referenced set stays a
				// separate group. Merged entries append their conditions to the caller's list
				// directly.
				var valueListTunable = IsMergedToExisting ? ListTunable : ListTunable.Add<TunableList>();
				var refElement = PropGetter.GetObject( Compo, "Value" ).GetReferencedElement();
				// An unresolved reference leaves testConSet null and the set is skipped; a plug of
				// another type throws InvalidCastException.
				var testConSet = (TestConditionSet)refElement?.Plug;
				testConSet?.ExportTestCons( refElement, valueListTunable, Info );

				if ( MergedConditionProperties == null )
					return;
				
				// Merged sets are written after the primary set's conditions, in the enumeration
				// order of MergedConditionProperties.
				AddMergedConditions( valueListTunable, Info );
			}

			private void AddMergedConditions( TunableList valueListTunable, TestConExportParams info )
			{
				foreach ( var conditionProp in MergedConditionProperties )
				{
					var refElement = conditionProp.GetReferencedElement();
					var testConSet = (TestConditionSet)refElement?.Plug;
					testConSet?.ExportTestCons( refElement, valueListTunable, info );
				}
			}
		}

		public virtual bool IsMergedToExisting { get; } = false;

		public ExportScript GetExportScript( Component component, object parameter = null )
		{
			// parameter must be a TestConExportParams; null throws at info.ListTunable.
			var info = (TestConExportParams)parameter;
			return new TestConSetExportScript
			{
				ListTunable = info.ListTunable,
				MergedConditionProperties = info.MergedConProps,
				Info = info,
				IsMergedToExisting = IsMergedToExisting,
			};
		}

		public virtual RefTypes DefaultType { get; } = RefTypes.None;

		public override string Label { get; } = "Test Condition Set";

		protected override void OnSetup( PropSchema schema )
		{
			// DefaultType is virtual so subclasses such as MergedTestConditions.TestConditionValue
			// can change the reference type offered first.
			schema.Add( new RefSchemaItemCreator( "Value", typeof( TestConditionSet ) )
			{
				DefaultType = DefaultType, ShouldAutoBuild = true
			} );
		}
	}
}
