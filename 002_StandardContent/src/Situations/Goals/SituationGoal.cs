/*
 * Defines the Situation Goal element, whose tuning class and module come from an attached goal
 * type component. A user-made goal gets a SituationGoalInfo component named after the element, and
 * export writes the components before adding a fallback completion sting.
 */
namespace StandardContent.Situations.Goals;

using System.Collections.Generic;
using System.Linq;
using Constructor.Attributes;
using Constructor.Elements;
using Constructor.Tuning;
using Constructor.Components;
using Constructor.NodeBases;
using Constructor.Utilities;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.HelpPages;
using Constructor.Interfaces;


public class SituationGoal : TuningPlug {
  public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("SituationGoals");
  public override string GroupLabel { get; } = "Subordinate Types";
  public override string Label { get; } = "Situation Goal";
  public override List<string> PresetDirs { get; } = ["SituationGoal"];

  public override void OnCreate(Element element, bool isGenerated) {
    // Generated elements return here, so only user-created goals get the info component and its
    // name.
    if (isGenerated) return;
    CompoPlugBase goalInfo = CompoPlugReg.Get<Goals.General.SituationGoalInfo>();
    PropGetter.GetObject(CompoCreatorUtil.CreateUserCompo(element, goalInfo)!, "Name").Value = element.Label;
  }

  protected override void Export(Element element, TuningHeader tuning) {
    ExportManager.ExportComponents(element, tuning);

    // Checked after component export so that a value a component set is kept; the fixed string is
    // only a fallback.
    if (!tuning.IsTunableSet("audio_sting_on_complete")) {
      tuning.Set<TunableBasic>("audio_sting_on_complete", "39b2aa4a:00000000:ed52c39bcc2a7111");
    }
  }

  protected override TuningPlug.TuningTypeInfo GetTuningTypeInfo(Element element) {
    var info = new TuningPlug.TuningTypeInfo {
      Class = "SituationGoalObjectInteraction",
      InstanceType = "situation_goal",
      Module = "situations.situation_goal_object_interaction"
    };

    // With no export running, the default class and module are returned even when a type component
    // is attached.
    if (null == ExportManager.Current) return info;

    List<Component> list = CompoFinderUtil.GetComposThatImplement<Types.SituationGoalType>(element).ToList();
    Component? targetCompo = list.FirstOrDefault();
    // More than one type logs an error, but the first is still used; for example, a
    // TimedInteractionGoal yields class SituationGoalInteractionTime and module
    // situations.situation_goal_interaction_time, while the instance type stays situation_goal.
    if (list.Count() > 1) {
      ExportManager.Current.LogError(element, "There are multiple type components when only one is allowed.");
    }

    if (null == targetCompo) return info;
    Types.SituationGoalType goalType = (Types.SituationGoalType) targetCompo.Plug!;
    info.Class = goalType.TunableClass;
    info.Module = goalType.TunableModule;
    return info;
  }

  protected override void OnBuild(Element element) {
    RootComponentBuilder.Invoke(element);
  }
}
