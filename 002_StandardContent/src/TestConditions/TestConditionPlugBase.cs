/*
 * Base for single test conditions: OnExport lets the subclass create its test tuple, then fill it,
 * passing along the auto participant from the export params.
 */
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.TestConditions
{
	public abstract class TestConditionPlugBase : StandardCompoPlug, IExportableTuningCompo
	{
		public abstract TunableTuple GetTestTuple( ExportScriptParams args );
		protected abstract void OnExportTestCondition( ExportScriptParams args, TunableTuple tunableTuple, string autoParticipant );

		public void OnExport( ExportScriptParams args, object parameter )
		{
			// A null parameter throws on the next line; a parameter of another type throws
			// InvalidCastException.
			var testConSetInfo = (TestConExportParams)parameter;
			var autoParticipant = testConSetInfo.AutoParticipant;

			OnExportTestCondition( args, GetTestTuple( args ), autoParticipant );
		}
	}
}
