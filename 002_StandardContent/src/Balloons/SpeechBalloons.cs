/*
 * Marks a balloon category as using speech bubbles: adding the component sets the tuning's
 * balloon_type to SPEECH, and it has no properties of its own.
 */
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PackageNodes;
using Constructor.PackageNodes.Scripts;
using Constructor.Projects;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts;
using Constructor.Scripts.StandardBuildScripts;
using Constructor.Tuning;

namespace StandardContent.Balloons {
  [Constructor.Attributes.AcceptedByElement(typeof(BalloonCategory))]
  public class SpeechBalloons : Constructor.Components.StandardCompoPlug, Constructor.Components.IExportableTuningCompo {
    public override Constructor.HelpPages.HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the balloons will be displayed using speech bubbles (as opposed to thought bubbles).");

    public override string Label { get; } = "Speech Balloons";
    
    public ExportScript GetExportScript(Constructor.Components.Component component, object parameter = null) {
      // Writes a fixed value; with no schema, nothing on the component can change what is
      // exported.
      return new SimpleTuningSetterScript("balloon_type", "SPEECH");
    }
  }
}
