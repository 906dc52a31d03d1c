/*
 * Turns a Commodity element into statistic tuning. Building runs the shared root component
 * builder. Export follows a fixed order: SetDefaultTunables fills baseline values, then
 * ExportManager.ExportComponents lets each attached component write its own tunables into the same
 * header. Last, SetUnsetTunablesAfterComponentExport supplies fallbacks that depend on what the
 * components wrote.
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Commodities
{
  public class Commodity : TuningPlug
  {
    public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;

    public override string GroupLabel { get; } = "Subordinate Types";

    public override List<string> PresetDirs { get; } = new List<string>()
    {
      "Commodity"
    };

    public override string Label { get; } = "Commodity";

    public override void OnCreate(Element element, bool isGenerated)
    {
    }

    protected override void OnBuild(Element element)
    {
      // Building is handed entirely to the root component builder, with no parameter.
      RootComponentBuilder.Invoke(element, (object) null);
    }

    protected override void Export(Element element, TuningHeader tuning)
    {
      // Defaults must be written first and the fallbacks last, because the fallbacks check whether
      // a component already set max_value_tuning and maximum_auto_satisfy_time.
      this.SetDefaultTunables(tuning);
      ExportManager.ExportComponents((IHasCompos) element, (TuningPart) tuning);
      this.SetUnsetTunablesAfterComponentExport(tuning);
    }

    protected override TuningTypeInfo GetTuningTypeInfo(Element element)
    {
      return new TuningTypeInfo()
      {
        Class = "Commodity",
        InstanceType = "statistic",
        Module = "statistics.commodity"
      };
    }

    private void SetDefaultTunables(TuningHeader tuning)
    {
      // These are baseline values. The arrow_data thresholds are symmetric: ±1, ±20 and ±30 for
      // single, double and triple arrows.
      tuning.Set<TunableBasic>("_default_convergence_value", "0");
      TunableList tunableList = tuning.Get<TunableList>("arrow_data");
      tunableList.Set<TunableBasic>("negative_double_arrow", "-20");
      tunableList.Set<TunableBasic>("negative_single_arrow", "-1");
      tunableList.Set<TunableBasic>("negative_triple_arrow", "-30");
      tunableList.Set<TunableBasic>("positive_double_arrow", "20");
      tunableList.Set<TunableBasic>("positive_single_arrow", "1");
      tunableList.Set<TunableBasic>("positive_triple_arrow", "30");
      tuning.Set<TunableBasic>("auto_satisfy_curve_random_time_offset", "120");
      tuning.Set<TunableBasic>("decay_rate", "1");
      TunableTuple tunableTuple = tuning.Get<TunableTuple>("initial_tuning");
      tunableTuple.Set<TunableBasic>("_use_auto_satisfy_curve_as_initial_value", "False");
      tunableTuple.Set<TunableBasic>("_value", "0");
      tuning.Set<TunableBasic>("min_value_tuning", "0");
      tuning.Set<TunableBasic>("ui_sort_order", "0");
      tuning.Set<TunableBasic>("ui_visible_distress_threshold", "0");
      tuning.Set<TunableBasic>("weight", "1");
    }

    private void SetUnsetTunablesAfterComponentExport(TuningHeader tuning)
    {
      // Example: if no component sets either tunable, max_value_tuning becomes "10" and
      // maximum_auto_satisfy_time copies it as "10". If a component set max_value_tuning to "100",
      // the copy is "100".
      if (!tuning.IsTunableSet("max_value_tuning"))
        tuning.Set<TunableBasic>("max_value_tuning", "10");
      // A maximum_auto_satisfy_time already set by a component is kept as it is.
      if (tuning.IsTunableSet("maximum_auto_satisfy_time"))
        return;
      tuning.Set<TunableBasic>("maximum_auto_satisfy_time", tuning.Get<TunableBasic>("max_value_tuning").Value);
    }
  }
}
