/*
 * Defines the Preferences component of a holiday tradition, a list in which each entry adds one
 * tuple to the "preference" tuning list. An entry is either a custom Value or one of the built-in
 * ChildPref, ToddlerPref and BabyPref entries. A custom Value pairs a Loves/Ignores choice and a
 * reason text with a referenced HolidayTestConditionSet. The built-in entries share StandardPref,
 * which gives each a fixed reason and a single age test. The outer export only hands off to the
 * entries' own export scripts.
 */
using System;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.TestConditions;

namespace StandardContent.HolidayTraditions.General
{
  [AcceptedByElement(typeof (HolidayTradition))]
  public class HolidayTraditionPreferences : StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sims who meet the specified conditions will like or ignore the tradition.");

    public override string Label { get; } = "Preferences";

    public override string Notice { get; } = "Note: If a Sim meets multiple conditions, the one highest on the list will take effect while all others will be ignored.";

    protected override void OnSetup(PropSchema schema)
    {
      // The list offers these four entry kinds and auto-builds its entries.
      schema.Add("Values", ListPlug.Create(new CompoPlugBase[4]
      {
        CompoPlugReg.Get<HolidayTraditionPreferences.Value>(),
        CompoPlugReg.Get<HolidayTraditionPreferences.ChildPref>(),
        CompoPlugReg.Get<HolidayTraditionPreferences.ToddlerPref>(),
        CompoPlugReg.Get<HolidayTraditionPreferences.BabyPref>()
      }, new ListPlugBuildOptions()
      {
        Label = "Values",
        ShouldAutoBuild = true
      }));
    }

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
      // Each entry's export script runs against this same tuning, so all entries add to one
      // preference list.
      return new RelayExportScript(script => PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning, null));
    }

    public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
    {
      /// <summary>
      /// The order of these members fixes their stored values: Loves is 0 and Ignores is 1.
      /// GetPreferenceType relies on these values.
      /// </summary>
      public enum PreferenceTypes : uint
      {
        Loves,
        Ignores,
      }

      public override string Label { get; } = "Custom Preference";

      protected override void OnSetup(PropSchema schema)
      {
        // The option stores a uint, and its default of 0U selects Loves.
        schema.Add("PreferenceType", OptionPlug.CreateFromEnum("Preference Type", typeof (HolidayTraditionPreferences.Value.PreferenceTypes), 0U));
        schema.Add((ISchemaItemFactory) new RefSchemaItemCreator("Value", typeof (HolidayTestConditionSet))
        {
          Label = "Test Condition Set",
          ShouldAutoBuild = true
        });
        PropSchema propSchema = schema;
        string id = "Reason";
        TextPlug textPlug = new TextPlug("Reason");
        textPlug.HelpInfo = HelpInfo.CreateSimple("The text that will be displayed under goal name, for example \"(From Custom Trait)\"");
        propSchema.Add(new PropSchemaItem(id, textPlug));
      }

      public ExportScript GetExportScript(Component component, object parameter = null)
      {
        // Uses a dedicated script class instead of a RelayExportScript, and returns a new instance
        // on each call.
        return new HolidayTraditionPreferences.Value.PreferenceExportScript();
      }

      public class PreferenceExportScript : ExportScript
      {
        protected override void Run()
        {
          // Each run appends a fresh tuple, so every list entry produces its own preference
          // record.
          TunableTuple newVariant = this.Tuning.Get<TunableList>("preference").Add<TunableTuple>();
          newVariant.Set<TunableEnum>("preference", this.GetPreferenceType());
          newVariant.SetVariant<TunableBasic>("reason", this.Compo.GetObject("Reason", true), "enabled");
          this.Compo.GetParentElement();
          // The chosen condition set's element is read through its Plug. That Plug must be a
          // HolidayTestConditionSet, or the cast throws InvalidCastException.
          Element element = this.Compo.GetObject("Value", true).GetReferencedElement();
          HolidayTestConditionSet domainElement = (HolidayTestConditionSet) element.Plug;
          TunableList tunableList = newVariant.Get<TunableList>("tests");
          // The condition set's own export method writes its tests straight into this tuple's
          // tests list.
          TestConExportParams exportParams = new TestConExportParams(tunableList);
          domainElement.ExportTestCons(element, tunableList, exportParams);
        }

        private string GetPreferenceType()
        {
          // Example: Ignores is stored as 1U and maps to "DOES_NOT_CARE". A value that is not a
          // uint, or any number other than 0 or 1, throws ArgumentOutOfRangeException.
          object valueAsObject = this.Compo.GetValueAsObject("PreferenceType", true);
          if (!(valueAsObject is uint))
            throw new ArgumentOutOfRangeException();
          switch ((uint) valueAsObject)
          {
            case 0:
              return "LOVES";
            case 1:
              return "DOES_NOT_CARE";
            default:
              throw new ArgumentOutOfRangeException();
          }
        }
      }
    }

    /// <summary>
    /// Base class for the built-in age preferences. Subclasses supply Reason and AddTests, while
    /// the preference choice and the tuple layout stay here.
    /// </summary>
    public abstract class StandardPref : ListValueComponentPlug, ILegacyExportableTuningCompo
    {
      public ExportScript GetExportScript(Component component, object parameter = null)
      {
        return new RelayExportScript(script =>
       {
        TunableTuple newVariant = script.Tuning.Get<TunableList>("preference").Add<TunableTuple>();
        newVariant.Set<TunableEnum>("preference", this.GetPreferenceType(script));
        // A null Reason skips the reason variant entirely. BabyPref never assigns Reason, so its
        // tuple has no reason.
        if (this.Reason != null)
          newVariant.SetVariant<TunableBasic>("reason", "enabled", this.Reason);
        TunableList tunableList = newVariant.Get<TunableList>("tests");
        this.AddTests(script, tunableList);
       });
      }

      public abstract string Reason { get; }

      protected abstract void AddTests(ExportScript script, TunableList testsTunable);

      protected override string GenerateLabel(Component component) => null;

      protected override void OnSetup(PropSchema schema)
      {
        // Uses StandardPref's own PreferenceTypes enum, whose values match the custom Value's
        // enum: Loves is 0 and Ignores is 1.
        schema.Add("PreferenceType", OptionPlug.CreateFromEnum("Preference Type", typeof (HolidayTraditionPreferences.StandardPref.PreferenceTypes), 0U));
      }

      private string GetPreferenceType(ExportScript script)
      {
        // Same mapping as the custom Value: 0U gives "LOVES" and 1U gives "DOES_NOT_CARE".
        // Anything else throws ArgumentOutOfRangeException.
        object valueAsObject = script.Compo.GetValueAsObject("PreferenceType", true);
        if (!(valueAsObject is uint))
          throw new ArgumentOutOfRangeException();
        switch ((uint) valueAsObject)
        {
          case 0:
            return "LOVES";
          case 1:
            return "DOES_NOT_CARE";
          default:
            throw new ArgumentOutOfRangeException();
        }
      }

      public enum PreferenceTypes : uint
      {
        Loves,
        Ignores,
      }
    }

    public class ChildPref : HolidayTraditionPreferences.StandardPref
    {
      public override string Label { get; } = "Standard - Child";

      public override string Reason { get; } = "0x7201CF06";

      protected override void AddTests(ExportScript script, TunableList testsTunable)
      {
        // Adds one sim_info test whose ages variant is "specified" and contains only CHILD.
        testsTunable.AddVariant<TunableTuple>("sim_info").SetVariant<TunableList>("ages", "specified").Add<TunableEnum>("CHILD");
      }
    }

    public class ToddlerPref : HolidayTraditionPreferences.StandardPref
    {
      public override string Label { get; } = "Standard - Toddler";

      public override string Reason { get; } = "0x175B27F3";

      protected override void AddTests(ExportScript script, TunableList testsTunable)
      {
        // Same test shape as ChildPref, limited to TODDLER.
        testsTunable.AddVariant<TunableTuple>("sim_info").SetVariant<TunableList>("ages", "specified").Add<TunableEnum>("TODDLER");
      }
    }

    public class BabyPref : HolidayTraditionPreferences.StandardPref
    {
      public override string Label { get; } = "Standard - Baby";

      /// <summary>
      /// Has no initializer, so Reason is null and StandardPref leaves out the reason variant for
      /// baby entries.
      /// </summary>
      public override string Reason { get; }

      protected override void AddTests(ExportScript script, TunableList testsTunable)
      {
        testsTunable.AddVariant<TunableTuple>("sim_info").SetVariant<TunableList>("ages", "specified").Add<TunableEnum>("BABY");
      }
    }
  }
}
