/*
 * Adds an integer missed-work penalty to a career level and, on export, copies it into
 * performance_metrics.missed_work_penalty.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Careers.Levels.General
{
  [AcceptedByElement(typeof (CareerLevel))]
  public class CareerMissedWorkPenalty : StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Missed Work Penalty";

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The penalty applied to Sims who don't perform a full day of work.");

    /// <summary>
    /// The relay reads the "Value" property declared in OnSetup (default 15), so the key strings
    /// must match. The object is passed as it is, with no conversion to text here.
    /// </summary>
    public ExportScript GetExportScript(Component component, object parameter) => new RelayExportScript(script => script.Tuning.Get<TunableTuple>("performance_metrics").Set<TunableBasic>("missed_work_penalty", PropGetter.GetObject(script.Compo, "Value")));

    protected override void OnSetup(PropSchema schema) => schema.Add("Value", new IntegarPlug()
    {
      Label = "Value",
      DefaultValue = 15
    });
  }
}
