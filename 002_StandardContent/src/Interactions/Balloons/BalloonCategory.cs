/*
 * Registers the balloon category element that the Balloons and SpeechBalloons components attach
 * to. Building runs the root component builder, export passes the tuning header to the export
 * manager, and the result is typed as BalloonCategory in balloon.balloon_category.
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Interactions.Balloons
	{
	public class BalloonCategory : TuningPlug
		{
		public override void OnCreate(Element element, bool isGenerated)
			{
			}

		protected override void OnBuild(Element element)
			{
			RootComponentBuilder.Invoke(element, null);
			}

		protected override void Export(Element element, TuningHeader tuning)
			{
			ExportManager.ExportComponents(element, tuning);
			}

		protected override TuningTypeInfo GetTuningTypeInfo(Element element)
			{
			return new TuningTypeInfo()
				{
				Class = "BalloonCategory", InstanceType = "balloon", Module = "balloon.balloon_category",
				};
			}

		/// <summary>
		/// No help page is offered for this element type.
		/// </summary>
		public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
		public override string GroupLabel { get; } = "Subordinate Types";
		public override string Label { get; } = "Balloon Category";
		public override List<string> PresetDirs { get; } = new List<string>(){"Balloon"};
		}
	}
