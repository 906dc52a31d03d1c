/*
 * Abstract export script whose Run first asks the subclass for a test tuple, then hands that tuple
 * to the subclass's Run overload.
 */
using System;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.TestConditions
{
	[Obsolete]
	public abstract class TestConditionExportScript : ExportScript
	{
		public string AutoParticipant { get; set; } = null;

		protected override void Run()
		{
			Run( GetTestTunable() );
		}

		protected abstract TunableTuple GetTestTunable();
		protected abstract void Run( TunableTuple testTunable );
	}
}
