/*
 * Defines the Holiday Buffs component of a holiday tradition, which holds a list of buff
 * references plus a reason text. On export, the outer component has every list entry export into
 * the same tuning, and each entry adds its buff's export strings to holiday_buffs. The outer
 * script then writes the reason text into holiday_buff_reason under the "enabled" variant.
 */
using System;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared.Utilities;

namespace StandardContent.HolidayTraditions.General
{
  [AcceptedByElement(typeof (HolidayTradition))]
  public class HolidayBuffs : StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sims will have these buffs during a holiday with this tradition.");

    public override string Label { get; } = "Holiday Buffs";

    protected override void OnSetup(PropSchema schema)
    {
      // Each list entry is a HolidayBuffs.Value that references a Buff element, and the list's
      // build options turn on ShouldAutoBuild.
      schema.Add("Values", ListPlug.Create(typeof (HolidayBuffs.Value), typeof (StandardContent.Buffs.Buff), new ListPlugBuildOptions()
      {
        ShouldAutoBuild = true
      }));
      PropSchema propSchema = schema;
      string id = "Reason";
      TextPlug textPlug = new TextPlug("Reason");
      textPlug.HelpInfo = HelpInfo.CreateSimple("The text that will be displayed under the buff name, for example \"(From Holiday Tradition)\"");
      propSchema.Add(new PropSchemaItem(id, textPlug));
    }

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
      return new RelayExportScript(script =>
     {
      // Hands off to each Value entry's own export script with this component's tuning, so every
      // entry writes into one shared holiday_buffs list.
      PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning, null);
      script.Tuning.SetVariant<TunableBasic>("holiday_buff_reason", component.GetObject("Reason", true), "enabled");
     });
    }

    public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
    {
      /// <summary>
      /// One handler supplies the entry's schema, its build step and its label. It is configured
      /// with the IncludeEmotion flag.
      /// </summary>
      protected BuffRefHandler RefHandler { get; } = new BuffRefHandler()
      {
        IncludeOptions = BuffRefHandlerFlags.IncludeEmotion
      };

      public override BuildScript GetBuildScript(Component component, object parameter)
      {
        return new RelayBuildScript(script => this.RefHandler.OnBuild(script));
      }

      public ExportScript GetExportScript(Component component, object parameter = null)
      {
        // All export strings of the entry's referenced Value are added to the holiday_buffs list
        // of the shared tuning.
        return new RelayExportScript(script => script.Tuning.Get<TunableList>("holiday_buffs").AddRange<TunableBasic>(RefPlug.GetExportStrings(component.GetObject("Value", true))));
      }

      protected override string GenerateLabel(Component component) => this.RefHandler.GenerateLabel(component);

      protected override void OnSetup(PropSchema schema) => schema.Add(this.RefHandler.OnSetupSchema());
    }
  }
}
