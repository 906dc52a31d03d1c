/*
 * Defines the Screen Slam element type: a tuning plug that builds its root component on build,
 * exports by handing its components to the export manager, and reports a fixed snippet class,
 * instance type and module.
 */
namespace StandardContent.ScreenSlams;

using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Elements;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.HelpPages;
using Constructor.Tuning;
using Constructor.Interfaces;


public class ScreenSlam : TuningPlug {
  public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
  public override string GroupLabel { get; } = "Subordinate Types";
  public override string Label { get; } = "Screen Slam";
  public override List<string> PresetDirs { get; } = ["ScreenSlam"];

  /// <summary>
  /// Left empty, so a new Screen Slam gets no component here, unlike SituationGoal, which adds its
  /// info component on creation.
  /// </summary>
  public override void OnCreate(Element element, bool isGenerated) { }

  protected override void OnBuild(Element element) {
    RootComponentBuilder.Invoke(element);
  }

  protected override void Export(Element element, TuningHeader tuning) {
    ExportManager.ExportComponents(element, tuning);
  }

  protected override TuningPlug.TuningTypeInfo GetTuningTypeInfo(Element element) {
    return new TuningPlug.TuningTypeInfo {
      Class = "ScreenSlam",
      InstanceType = "snippet",
      Module = "snippets"
    };
  }
}
