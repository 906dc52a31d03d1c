/*
 * Attaches a performance statistic to a career level. The build step generates the referenced
 * Statistic element and sets the MinValue of its StatisticMinValue compo to -100. Export writes
 * the reference to performance_stat and its integer form to SimData.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Statistics;
using StandardContent.Statistics.General;

namespace StandardContent.Careers.Levels.General
{
  [AcceptedByElement(typeof (CareerLevel))]
  public class CareerStatistic : StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Career Performance Statistic";

    /// <summary>
    /// The -100 minimum is set only on the element generated for "Value", through SetGenValue on
    /// the "MinValue" key.
    /// </summary>
    public override BuildScript GetBuildScript(Component component, object parameter) => new RelayBuildScript(script => ElementMethods.GenerateElement(component, "Value", (property, element) => PropGetter.SetGenValue(CompoCreatorUtil.GetUnownedCompo(element, true, CompoPlugReg.Get<StatisticMinValue>()), "MinValue", -100)));

    public ExportScript GetExportScript(Component component, object parameter) => new RelayExportScript(script =>
    {
      script.Tuning.Set<TunableBasic>("performance_stat", PropGetter.GetObject(script.Compo, "Value"));
      script.SimDataHandler.Write(288, PropGetter.GetRefInt(script.Compo, "Value"));
    });

    /// <summary>
    /// Limits "Value" to Statistic references, which both the build and export scripts read.
    /// </summary>
    protected override void OnSetup(PropSchema schema) => schema.Add((ISchemaItemFactory) new RefSchemaItemCreator("Value", typeof (Statistic)));
  }
}
