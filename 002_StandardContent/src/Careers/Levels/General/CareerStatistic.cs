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
    /// A generated performance statistic gets a StatisticMinValue component with MinValue -100.
    /// This is an owned creation, unlike the objective set, so the floor is seeded in the generated
    /// element.
    /// </summary>
    public override BuildScript GetBuildScript(Component component, object parameter) => (BuildScript) new RelayBuildScript((System.Action<BuildScript>) (script => ElementMethods.GenerateElement((IHasProps) component, "Value", (System.Action<ObjectProp, Element>) ((property, element) => PropGetter.SetGenValue((IHasProps) CompoCreatorUtil.GetUnownedCompo((IHasCompos) element, true, (CompoPlugBase) CompoPlugReg.Get<StatisticMinValue>()), "MinValue", (object) -100)))));

    public ExportScript GetExportScript(Component component, object parameter) => (ExportScript) new RelayExportScript((System.Action<ExportScript>) (script =>
    {
      // Written both as tuning performance_stat and as SimData slot 288. Both come from the same
      // Value reference, so they cannot disagree.
      script.Tuning.Set<TunableBasic>("performance_stat", PropGetter.GetObject(script.Compo, "Value"));
      script.SimDataHandler.Write(288, PropGetter.GetRefInt(script.Compo, "Value"));
    }));

    /// <summary>
    /// Any Statistic element can be referenced here.
    /// </summary>
    protected override void OnSetup(PropSchema schema) => schema.Add((ISchemaItemFactory) new RefSchemaItemCreator("Value", typeof (Statistic)));
  }
}
