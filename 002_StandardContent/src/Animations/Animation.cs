/*
 * Registers an element type labelled "Animation Reference" under "Subordinate Types", with presets
 * from the "Animation" directory. Building runs the root component builder with no parameter.
 * Exporting passes the element's components to the export manager, which uses the class and module
 * from GetTuningTypeInfo.
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;

namespace StandardContent.Animations {
	public class Animation : TuningPlug, IBuildableElement {
		public override HelpInfo HelpInfo {
			get;
		} = HelpInfo.Empty;

		public override string GroupLabel {
			get;
		} = "Subordinate Types";

		public override string Label {
			get;
		} = "Animation Reference";

		public override List<string> PresetDirs { get; } = new List<string> { "Animation" };

		/// <summary>
		/// Creation needs no setup, whether or not the element is generated.
		/// </summary>
		public override void OnCreate(Element element, bool isGenerated) {}

		void IBuildableElement.Build(Element element) {
			RootComponentBuilder.Invoke(element, null);
		}

		protected override void Export(Element element, Constructor.Tuning.Tuning tuning) {
			ExportManager.ExportComponents(element, tuning);
		}

		protected override TuningTypeInfo GetTuningTypeInfo(Element element) {
			return new TuningTypeInfo {
				Class = "AnimationElement",
				InstanceType = "animation",
				Module = "animation.animation_element"
			};
		}
	}
}
