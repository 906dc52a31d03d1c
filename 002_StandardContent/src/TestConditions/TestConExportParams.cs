/*
 * Carries shared test-condition export state: the target tuning list, an optional auto
 * participant, and extra set references to merge.
 */
using System.Collections.Generic;
using Constructor.PropertyNodes;
using Constructor.Tuning;

namespace StandardContent.TestConditions
{
	public class TestConExportParams
	{
		public TestConExportParams( TunableList listTunable )
		{
			ListTunable = listTunable;
		}

		public string AutoParticipant { get; set; }

		public TunableList ListTunable { get; }

		public IEnumerable<ObjectProp> MergedConProps { get; set; }
	}
}
