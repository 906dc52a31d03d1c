/*
 * Marks a buff as NPC-only by setting is_npc_only to True in its tuning on export. The component
 * has no settings of its own.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Buffs.General
{
	[AcceptedByElement(typeof(Buff))]
	public class BuffNPCOnly : StandardCompoPlug, IExportableTuningCompo
	{
		public void OnExport(
			ExportScriptParams args,
			object parameter)
		{
			args.Tun.Set<TunableBasic>("is_npc_only","True");
		}

		public override string GroupLabel { get; } = "Special Cases";

		public override string Label { get; } = "NPC Only";
	}
}
