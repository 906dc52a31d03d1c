/*
 * Gives an immediate interaction a single outcome that runs loot. The component holds a Loot list
 * of LootValue items, each referencing a Loot element. Building generates each referenced element.
 * Exporting writes each item's reference strings into the loot_list of the tuning's single
 * outcome. Build and export both walk the same Loot collection and relay to each item.
 */
using System;
using System.Collections.Generic;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Components.Templates;
using StandardContent.Loot;


namespace StandardContent.InteractionsShared {
  [Constructor.Attributes.AcceptedByElement(typeof(ImmediateInteractions.ImmediateInteraction))]
  public class SingleOutcomeInteraction : Constructor.Components.StandardCompoPlug, Constructor.Components.IExportableTuningCompo, Constructor.Components.IBuildableCompo {
    
    public override Constructor.HelpPages.HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The interaction will perform a loot action and will always be considered successful.");
    
    public override string GroupLabel { get; } = "■ Outcomes (Only One Allowed)";
    
    public override string Label { get; } = "Single Outcome";
    
    public BuildScript GetBuildScript(Constructor.Components.Component component, object parameter) {
      return new StandardExportScripts.RelayBuildScript(s => {
        // Builds each Loot item in turn; in LootValue this generates the referenced element.
        PropertyMethods.BuildCollectionCompos(component, "Loot");
      });
    }
    
    public ExportScript GetExportScript(Constructor.Components.Component component, object parameter = null) {
      return new StandardExportScripts.RelayExportScript(s => {
        // Passes the SimData handler to each item's export as well as the tuning.
        PropertyMethods.ExportCollectionCompos(component, "Loot", s.Tuning, s.SimDataHandler);
      });
    }
    
    protected override void SetupSchema(PropSchema schema) {
      schema.Add(new Constructor.PropertyNodes.Plugs.Schemas.ListItemCreator("Loot", typeof(LootValue), typeof(StandardContent.Loot.Loot)));
    }
    
    public class LootValue : Constructor.Components.Templates.ListValueComponentPlug, Constructor.Components.IBuildableCompo, Constructor.Components.IExportableTuningCompo {
      
      public BuildScript GetBuildScript(Constructor.Components.Component component, object parameter) {
        return new Constructor.Scripts.StandardExportScripts.RelayBuildScript(delegate(BuildScript script) {
          // Generates the element that the Value reference points to, passing no parameter.
          ElementMethods.GenerateElement(component, "Value", null);
        });
      }
      
      public ExportScript GetExportScript(Constructor.Components.Component component, object parameter = null) {
        return new Constructor.Scripts.StandardExportScripts.RelayExportScript(delegate(ExportScript script) {
          // Each item appends its strings to loot_list under the single outcome variant; a
          // reference yielding several export strings adds one entry per string.
          script.Tuning.SetVariant<TunableTuple>("outcome", "single")
            .Get<TunableTuple>("actions")
              .Get<TunableList>("loot_list")
                .AddRange<TunableBasic>(Constructor.PropertyNodes.Plugs.References.RefExportUtil.GetExportStrings(PropertyMethods.GetObjectProp(component, "Value", true)));
        });
      }
      
      protected override void SetupSchema(PropSchema schema) {
        // Value is a reference to a Loot element.
        schema.Add(new Constructor.PropertyNodes.Plugs.References.RefSchemaItemCreator("Value", typeof(StandardContent.Loot.Loot)));
      }
    }
  }
}
