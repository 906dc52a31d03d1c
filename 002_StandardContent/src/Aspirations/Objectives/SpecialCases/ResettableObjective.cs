/*
 * Marks an objective as resettable. The component carries no properties, so adding it is the whole
 * setting, and OnExport writes resettable as True into the objective's tuning.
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
  public class ResettableObjective: StandardCompoPlug, IExportableTuningCompo
  {
    public override string Label { get; } = "Resettable";
    public override string GroupLabel { get; } = "Special Cases";
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("TDESC Description: Setting this allows for this objective to reset back to zero for\nc" +
                                                                          "ertain uses, such as for Whim Set activation.");

    public void OnExport(ExportScriptParams args, object parameter)
    {
      // The value is written as the string True, and no SimData field is touched.
      args.Tun.Set("resettable", "True");
    }
  }
}
