/*
 * Defines the tuning element for career events, with IsFnv32 set to true, a "Subordinate Types"
 * group and a CareerEvent preset folder. Building and export are handed to the shared root
 * component builder and export manager, and the output is tagged as class CareerEvent, instance
 * type career_event, in module careers.career_event.
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Tuning;

namespace StandardContent.Careers.Events
{
	public class CareerEvent : TuningPlug
	{
		public override bool IsFnv32 { get; } = true;

		public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;

		public override string GroupLabel { get; } = "Subordinate Types";

		public override string Label { get; } = "Career Event";
		public override List<string> PresetDirs { get; } = new List<string>{"CareerEvent"};

		public override void OnCreate(Element element, bool isGenerated)
		{
		}

		protected override void OnBuild(Element element)
		{
			Constructor.Scripts.RootComponentBuilder.Invoke(element);
		}

		/// <summary>
		/// Writes no tuning itself; whatever ExportComponents produces for this element is the
		/// entire export.
		/// </summary>
		protected override void Export(Element element, TuningHeader tuning)
		{
			Constructor.Scripts.ExportManager.ExportComponents(element, tuning);
		}

		protected override TuningTypeInfo GetTuningTypeInfo(Element element)
		{
			return new TuningTypeInfo
			{
				Class = "CareerEvent",
				InstanceType = "career_event",
				Module = "careers.career_event"
			};
		}
	}
}
