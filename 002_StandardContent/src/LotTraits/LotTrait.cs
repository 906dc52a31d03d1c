/*
 * Tuning element plug for lot traits, exported as zone modifier tuning. A user-created element
 * starts with the info component, and building runs the root component builder. Export only lets
 * the components write the tuning.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.LotTraits
{
	/// <summary>
	/// Lot trait (zone modifier). Its info component generates the LotTraitUI element that shows
	/// it in the game.
	/// </summary>
	public class LotTrait : TuningPlug
	{
		public override string GroupLabel { get; } = "2: Intermediate";
		public override string Label { get; } = "Lot Trait";
		public override List<string> PresetDirs { get; }

		public override void OnCreate(Element element, bool isGenerated)
		{
			// Generated elements start with no components.
			if (isGenerated)
				return;

			element.CreateUserCompo(CompoPlugReg.Get<LotTraitInfo>());
		}

		protected override void OnBuild(Element element) => RootComponentBuilder.Invoke(element);

		protected override void Export(Element element, TuningHeader tuning)
		{
			// Unlike the aspiration types, no SimData handler is passed, so no SimData resource is
			// built or queued here.
			ExportManager.ExportComponents(element, tuning);
		}

		protected override TuningTypeInfo GetTuningTypeInfo(Element element)
		{
			// The class and module are zone modifier names, not "LotTrait".
			return new TuningTypeInfo()
			{
				Class = "ZoneModifier",
				InstanceType = "zone_modifier",
				Module = "zone_modifier.zone_modifier"
			};
		}
	}
}
