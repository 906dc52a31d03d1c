/*
 * Marks an objective as relative to its unlock moment. The component has no properties, so its
 * presence alone makes OnExport write relative_to_unlock_moment as True.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Aspirations.Objectives.SpecialCases
{
  [AcceptedByElement(typeof(Objective), 0)]
  public class RelativeToUnlockMoment: StandardCompoPlug, IExportableTuningCompo
  {
    public override string Label { get; } = "Relative to Unlock Moment";
    public override string GroupLabel { get; } = "Special Cases";
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("TDESC Description: Setting this allows for this objective to reset back to zero for\nc" +
                                                                          "ertain uses, such as for Whim Set activation.");

    /// <summary>
    /// Uses the IExportableTuningCompo hook rather than a relay export script. It sets only the one
    /// tuning entry and writes no SimData.
    /// </summary>
    public void OnExport(ExportScriptParams args, object parameter)
    {
      args.Tun.Set("relative_to_unlock_moment", "True");
    }
  }
}
