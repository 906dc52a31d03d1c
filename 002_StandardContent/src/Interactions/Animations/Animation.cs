/*
 * Registers an animation reference element type for the editor: building runs the root component
 * builder with no parameter, export hands the tuning header to the export manager, and the tuning
 * is typed as AnimationElement in module animation.animation_element with instance type animation.
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Interactions.Animations
	{
	public class Animation : TuningPlug
		{
		public override void OnCreate(Element element, bool isGenerated)
			{
			}

		protected override void Export(Element element, TuningHeader tuning)
			{
			ExportManager.ExportComponents(element, tuning);
			}

		protected override TuningTypeInfo GetTuningTypeInfo(Element element)
			{
			return new TuningTypeInfo()
				{
				Class = "AnimationElement", InstanceType = "animation", Module = "animation.animation_element",
				};
			}

		protected override void OnBuild(Element element)
			{
			RootComponentBuilder.Invoke(element, null);
			}

		public override string GroupLabel { get; } = "Subordinate Types";
		public override string Label { get; } = "Animation Reference";
		/// <summary>
		/// Presets for this element type are looked up under the Animation folder, which
		/// OccasionalEvent's Animation reference also uses.
		/// </summary>
		public override List<string> PresetDirs { get; } = new List<string>(){"Animation"};
		}
	}
