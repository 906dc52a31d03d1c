/*
 * Defines the info component of a holiday tradition: a name, a multi-line description, an icon and
 * a required situation goal reference. When the referenced goal is built, the tradition's Name,
 * Description and Icon are copied onto that goal's SituationGoalInfo component. Export writes the
 * three display fields as enabled variants inside _display_data and stores the goal reference. It
 * also writes the name and description string keys and the icon TGI through the SimData handler.
 */
using System;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;
using StandardContent.Situations.Goals.General;

namespace StandardContent.HolidayTraditions.General
{
  [AcceptedByElement(typeof (HolidayTradition))]
  public class HolidayTraditionInfo : StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Holiday Tradition Info";

    /// <summary>
    /// The goal picker hides info and score and shows scored iterations. It stores its reference
    /// under "Goal", which the export reads back as situation_goal.
    /// </summary>
    public SituationGoalRefHandler RefHandler { get; } = new SituationGoalRefHandler()
    {
      ShowInfo = false,
      ShowScore = false,
      ShowScoredIterations = true,
      PropId = "Goal",
      PropLabel = "Goal (Required)"
    };

    protected override void OnSetup(PropSchema schema)
    {
      schema.Add("Name", new TextPlug("Name"));
      schema.Add("Description", new TextPlug("Description")
      {
        IsMultiLine = true
      });
      PropSchema propSchema = schema;
      string id = "Icon";
      ImagePlug imagePlug = new ImagePlug();
      imagePlug.Label = ("Icon");
      propSchema.Add(id, imagePlug);
      schema.Add(this.RefHandler.OnSetupSchema());
    }

    public override BuildScript GetBuildScript(Component component, object parameter)
    {
      return new RelayBuildScript(script => this.RefHandler.OnBuild(script, (property, element) =>
     {
      // Runs for the referenced goal element. The tradition's Description is copied into the
      // goal's Tooltip, not into a field named Description.
      Component unownedCompo = CompoCreatorUtil.GetUnownedCompo(element, false, CompoPlugReg.Get<SituationGoalInfo>());
      unownedCompo.SetGenValue("Name", component.GetValueAsObject("Name", true));
      unownedCompo.SetGenValue("Tooltip", component.GetValueAsObject("Description", true));
      unownedCompo.SetGenValue("Icon", component.GetValueAsObject("Icon", true));
     }));
    }

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
      return new RelayExportScript(script =>
     {
      // Name, Description and Icon each go into their own enabled_* variant inside the
      // optional_display_mixin tuple.
      TunableTuple variant = script.Tuning.SetVariant<TunableTuple>("_display_data", "optional_display_mixin");
      variant.SetVariant<TunableBasic>("instance_display_description", script.Compo.GetObject("Description", true), "enabled_display_description");
      variant.SetVariant<TunableBasic>("instance_display_icon", script.Compo.GetObject("Icon", true), "enabled_display_icon");
      variant.SetVariant<TunableBasic>("instance_display_name", script.Compo.GetObject("Name", true), "enabled_display_name");
      script.Tuning.Set<TunableBasic>("situation_goal", script.Compo.GetObject("Goal", true));
      // Because of GetValueOrDefault, a string that has no string-table key is written as the key
      // type's default value instead of throwing.
      script.SimDataHandler.Write(228, STBLManager.I.GetKey(script.Compo.GetObject("Name", true)).GetValueOrDefault());
      script.SimDataHandler.Write(224, STBLManager.I.GetKey(script.Compo.GetObject("Description", true)).GetValueOrDefault());
      // The Icon object is cast to ObjectProp so its ImagePlug can turn it into the TGI that is
      // written here.
      ObjectProp value = (ObjectProp) script.Compo.GetObject("Icon", true);
      script.SimDataHandler.WriteTGI(240, value.GetPlug<ImagePlug>().GetTunableValue(value));
     });
    }
  }
}
