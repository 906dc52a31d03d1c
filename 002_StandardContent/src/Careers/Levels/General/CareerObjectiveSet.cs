/*
 * Links a career level to one career objective set. The build step generates the referenced
 * element and expands its ObjectiveSetObjectives generator. Export writes the reference to the
 * aspiration tunable and its integer form to SimData.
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
using StandardContent.Aspirations.ObjectiveSets;
using StandardContent.Aspirations.ObjectiveSets.General;
using StandardContent.Careers;

namespace StandardContent.Careers.Levels.General
{
  [AcceptedByElement(typeof (CareerLevel))]
  public class CareerObjectiveSet : StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Career Objective Set";

    /// <summary>
    /// Runs on the element generated for "Value": it fetches an unowned ObjectiveSetObjectives
    /// compo on that element and sets its IsGeneratorExpanded flag.
    /// </summary>
    public override BuildScript GetBuildScript(Component component, object parameter) => new RelayBuildScript(script => ElementMethods.GenerateElement(component, "Value", (property, element) => CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<ObjectiveSetObjectives>()).IsGeneratorExpanded = true));

    public ExportScript GetExportScript(Component component, object parameter) => new RelayExportScript(script =>
    {
      script.Tuning.Set<TunableBasic>("aspiration", PropGetter.GetObject(script.Compo, "Value"));
      // GetRefInt gives the same reference as an integer, which goes to the SimData handler
      // together with 264.
      script.SimDataHandler.Write(264, PropGetter.GetRefInt(script.Compo, "Value"));
    });

    /// <summary>
    /// Limits "Value" to CareerObjectiveSetElement references, which both the build and export
    /// scripts read.
    /// </summary>
    protected override void OnSetup(PropSchema schema) => schema.Add((ISchemaItemFactory) new RefSchemaItemCreator("Value", typeof (CareerObjectiveSetElement)));
  }
}
