/*
 * Adds an accessibility option to social interactions that exports allow_autonomous as False; it
 * has no settings, so only its presence decides the output.
 */
using Constructor.Components;
using Constructor.PackageNodes;
using Constructor.PackageNodes.Scripts;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts.StandardBuildScripts;
using StandardContent.ImmediateInteractions;
using StandardContent.SocialInteractions;

namespace StandardContent.InteractionsShared {
  [Constructor.Attributes.AcceptedByElement(typeof(SocialInteraction))]
  public class DisableAutonomous : StandardCompoPlug, IExportableTuningCompo {

    public override string GroupLabel { get; } = "Accessibility";

    public override string Label { get; } = "Disable Autonomous";
    
    public Constructor.Scripts.ExportScript GetExportScript(Constructor.Components.Component component, object parameter = null) {
      // Both key and value go in as text, so the boolean is spelled False.
      return new SimpleTuningSetterScript("allow_autonomous", "False");
    }
  }
}
