/*
 * Defines the balloon category element type. Building runs the root component builder, and export
 * writes whatever the attached components produce. The result is tagged as a balloon instance of
 * class BalloonCategory in module balloon.balloon_category. Components such as Balloons and
 * SpeechBalloons attach to it and supply the actual values.
 */
using System.Collections.Generic;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PackageNodes;
using Constructor.PackageNodes.Scripts;
using Constructor.PropertyNodes.Plugs;
using Constructor.Tuning;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Scripts;

namespace StandardContent.Balloons {

  public class BalloonCategory : TuningPlug, IBuildableElement {
    public override Constructor.HelpPages.HelpInfo HelpInfo { get; } = HelpInfo.Empty;
    
    public override string GroupLabel { get; } = "Subordinate Types";
    
    public override string Label { get; } = "Balloon Category";
    
    public override List<string> PresetDirs { get; } = new List<string> {
      "Balloon"
    };

    /// <summary>
    /// Adds nothing on creation, whether the element is generated or not.
    /// </summary>
    public override void OnCreate(Constructor.Elements.Element element, bool isGenerated) {
    }

    void IBuildableElement.Build(Constructor.Elements.Element element) {
      // Building is handed entirely to the root component builder; the category adds no build
      // steps of its own.
      RootComponentBuilder.Invoke(element);
    }
    
    protected override void Export(Constructor.Elements.Element element, Constructor.Tuning.Tuning tuning) {
      // The category writes no tuning itself beyond the type info below; every value comes from
      // its components.
      ExportManager.ExportComponents(element, tuning);
    }
    
    protected override TuningPlug.TuningTypeInfo GetTuningTypeInfo(Element element) {
      return new TuningPlug.TuningTypeInfo {
        InstanceType = "balloon",
        Module = "balloon.balloon_category",
        Class = "BalloonCategory"
      };
    }
  }
}
