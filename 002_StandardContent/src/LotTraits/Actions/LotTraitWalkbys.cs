/*
 * Supplies a lot trait's extra walkby situations to the shared situation-schedule logic by
 * pointing it at the additional_situations tuple of the exported tuning.
 */
using Constructor.Attributes;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Shared;

namespace StandardContent.LotTraits.Actions
{
	[AcceptedByElement(typeof(LotTrait))]
	public class LotTraitWalkbys : SituationSchedule
	{
		protected override TunableTuple GetMainTuple(IScriptParams args)
			=> ((ExportScriptParams)args).Tun.Get<TunableTuple>("additional_situations");

		public override string Label { get; } = "Additional Walkbys";
	}
}
