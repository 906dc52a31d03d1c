/*
 * Defines the tuning element for career gig picker drama nodes, grouped under "Subordinate Types"
 * with a CareerGigDramaNode preset folder. It builds through the shared root component builder,
 * exports only what ExportComponents produces, and tags the result as class PickerDramaNode,
 * instance type drama_node, in module drama_scheduler.picker_drama_node.
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Tuning;

namespace StandardContent.Careers.Gigs.DramaNode
{
	public class CareerGigPickerDramaNode : TuningPlug
	{
		public override string GroupLabel { get; } = "Subordinate Types";

		public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;

		public override string Label { get; } = "Career Gig Picker Drama Node";
		public override List<string> PresetDirs { get; } = new List<string>{"CareerGigDramaNode"};

		public override void OnCreate(Element element, bool isGenerated)
		{
		}

		protected override void OnBuild(Element element)
		{
			Constructor.Scripts.RootComponentBuilder.Invoke(element);
		}

		protected override void Export(Element element, TuningHeader tuning)
		{
			Constructor.Scripts.ExportManager.ExportComponents(element, tuning);
		}

		protected override TuningTypeInfo GetTuningTypeInfo(Element element)
		{
			return new TuningTypeInfo
			{
				Class = "PickerDramaNode",
				InstanceType = "drama_node",
				Module = "drama_scheduler.picker_drama_node"
			};
		}
	}
}
