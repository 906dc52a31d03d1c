/*
 * Manages an aspiration track's ordered objective sets, one per milestone level. On build, the
 * track generates two screen slam elements, then builds each list entry into an objective set
 * element. Each set is wired to the right slam and flags. On export, each entry writes its sets
 * into the aspirations tuning list under LEVEL_1, LEVEL_2 and so on, and the references also go to
 * SimData offset 232. Build and export each keep their own level counter, which all entries share
 * through the parameter object.
 */
using System.Linq;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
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
using StandardContent.Aspirations.ObjectiveSets.General;
using StandardContent.Aspirations.ObjectiveSets.SpecialCases;
using StandardContent.ScreenSlams;
using StandardContent.Shared.Utilities;

namespace StandardContent.Aspirations.Tracks.General
{
  [AcceptedByElement(typeof(AspirationTrack), 0)]
  public class AspirationObjectiveSets: StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Objective Sets";

    public override BuildScript GetBuildScript(Component component, object parameter)
    {
      return new NewBuildScript();
    }

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
      return new RelayExportScript(script =>
        {
          // One ExportData is created per export and handed to every entry, so Value's export
          // script numbers levels in list order, starting at 1.
          PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning, script.SimDataHandler, new ExportData());
          
          script.SimDataHandler.WriteReferenceList(232, script.Compo, 4, 8);
        });
    }

    /// <summary>
    /// Per-build state shared by every entry's build script. NumLevels is fixed before any entry
    /// builds, and CurrentLevel advances by one after each entry.
    /// </summary>
    public class BuildData
    {
      public int NumLevels { get; set; }

      public int CurrentLevel { get; set; } = 1;
    }

    public class NewBuildScript : BuildScript
    {
      protected override void Run()
      {
        // NumLevels counts only what GetLegacyBuildableCompos returns. The final-level check in
        // SetupObjectiveSet compares against this count.
        var data = new BuildData
        {
          NumLevels = PropGetter.GetCollection(Compo, "Values", true).GetLegacyBuildableCompos(true)
            .Count()
        };

        // The screen slams come first: each set that an entry builds references one of them.
        ElementMethods.GenerateElement(Compo, "ScreenSlam", SetupScreenSlam);
        ElementMethods.GenerateElement(Compo, "FinalScreenSlam", SetupFinalScreenSlam);

        // The same data object reaches every entry as its build parameter, and
        // Value.GetBuildScript casts it back to BuildData.
        PropertyMethods.BuildCollectionCompos(Compo, "Values", data);
      }

      /// <summary>
      /// Fills the final screen slam with a fixed title, text, audio and Size 1. It then copies the
      /// icon from the track's AspirationInfo.
      /// </summary>
      private void SetupFinalScreenSlam(ObjectProp property, Element element)
      {
        var screenSlam = element.GetUnownedCompo(false, CompoPlugReg.Get<ScreenSlamInfo>());

        PropGetter.SetGenValue(screenSlam, "Title", "0x1C245A8 <<< Aspiration Achieved");
        PropGetter.SetGenValue(screenSlam, "Text", "0x7441E51 <<< {0.SimFirstName} has completed the {2.String} Aspiration!");
        PropGetter.SetGenValue(screenSlam, "Audio", "39b2aa4a:00000000:ff61943a5171bd0f");
        PropGetter.SetGenValue(screenSlam, "Size", 1u);

        var track = property.GetParentElement().GetFirstCompo(CompoPlugReg.Get<AspirationInfo>(), true);

        // Without an AspirationInfo on the parent element, the slam keeps its other values but
        // gets no icon.
        if (track == null)
          return;

        PropGetter.SetGenValue(screenSlam, "Icon", PropGetter.GetValueAsObject(track, "Icon", true));
      }

      /// <summary>
      /// Same as the final slam setup, minus audio and size. It is used for every level except the
      /// last.
      /// </summary>
      private void SetupScreenSlam(ObjectProp property, Element element)
      {
        var screenSlam = element.GetUnownedCompo(false, CompoPlugReg.Get<ScreenSlamInfo>());

        PropGetter.SetGenValue(screenSlam, "Title", "0xF534069E <<< Milestone Complete");
        PropGetter.SetGenValue(screenSlam, "Text", "0x2FCDF82A <<< {0.SimFirstName} has completed {1.String} of the {2.String} Aspiration!");

        var track = property.GetParentElement().GetFirstCompo(CompoPlugReg.Get<AspirationInfo>(), true);

        if (track == null)
          return;

        PropGetter.SetGenValue(screenSlam, "Icon", PropGetter.GetValueAsObject(track, "Icon", true));
      }
    }

    public class Value: ListValueComponentPlug, ILegacyExportableTuningCompo
    {
      public ObjectiveSetRefHandler RefHandler { get; } = new ObjectiveSetRefHandler();

      public override BuildScript GetBuildScript(Component component, object parameter)
      {
        // The parameter must be the BuildData that NewBuildScript passes in. Any other type makes
        // the cast throw.
        return new ValueBuildScript()
        {
          RefHandler = RefHandler,
          Data = (BuildData) parameter
        };
      }

      public ExportScript GetExportScript(Component component, object parameter)
      {
        return new RelayExportScript(script =>
        {
          var objectives = script.Tuning.Get<TunableList>("aspirations");

          // Each export string of the reference becomes its own tuple, and all of them share the
          // current level key. For example, the second entry writes LEVEL_2 for each of its sets.
          foreach (var val in RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value", true)))
          {
            var objectiveSet = objectives.Add<TunableTuple>();
            
            objectiveSet.Set<TunableEnum>("key", $"LEVEL_{((ExportData) parameter).CurrentLevel}");
            objectiveSet.Set<TunableBasic>("value", val);
          }

          ((ExportData) parameter).CurrentLevel++;
        });
      }

      protected override void OnSetup(PropSchema schema)
      {
        schema.Add(RefHandler.OnSetupSchema());
      }

      protected override string GenerateLabel(Component component)
      {
        return RefHandler.GenerateLabel(component);
      }

      public class ValueBuildScript: BuildScript
      {
        public ObjectiveSetRefHandler RefHandler { get; set; }
        
        public BuildData Data { get; set; }

        protected override void Run()
        {
          // CurrentLevel is incremented only after OnBuild returns, so the next entry sees the
          // next level.
          RefHandler.OnBuild(this, SetupObjectiveSet);

          Data.CurrentLevel++;
        }

        private void SetupObjectiveSet(Property property, Element element)
        {
          var objectivesComponent = element.GetUnownedCompo(false, CompoPlugReg.Get<ObjectiveSetObjectives>());

          objectivesComponent.IsGeneratorExpanded = true;

          //add require previous set for the special care
          element.GetUnownedCompo(true, CompoPlugReg.Get<CompleteOnlyInSequence>());

          // Picks the slam to clone. With three entries, levels 1 and 2 get ScreenSlam, and level
          // 3, which equals NumLevels, gets FinalScreenSlam. Two GetParentCompo steps reach the
          // track component that holds both references.
          PropertyMethods.CloneProp(PropGetter.GetObject(property.GetParentCompo().GetParentCompo(), Data.CurrentLevel == Data.NumLevels ? "FinalScreenSlam" : "ScreenSlam", true),
            element.GetUnownedCompo(true, CompoPlugReg.Get<ObjectiveSetScreenSlam>()), "Value"); //add screen slam

          //if the parent track is children aspirations make the sub-element a child aspiration
          if (PropGetter.GetValueAsBool(Compo.GetParentCompo(), "IsChildAspiration"))
          {
            element.GetUnownedCompo(false, CompoPlugReg.Get<IsChildAspiration>()); //add is child aspiration
          }

        }
      }
    }

    protected class ExportData
    {
      public int CurrentLevel { get; set; } = 1;
    }
    
    protected override void OnSetup(PropSchema schema)
    {
      // The list options carry Limit 4, which bounds the entries and so the LEVEL_n keys written
      // on export.
      schema.Add("Values", ListPlug.Create(typeof(Value), new ListPlugBuildOptions { Limit = 4 }));

      schema.Add(new RefSchemaItemCreator("ScreenSlam", typeof(ScreenSlam)) {Mode = RefSchemaItemCreator.TypeMode.Automatic, Label = "Screen Slam"});
      schema.Add(new RefSchemaItemCreator("FinalScreenSlam", typeof(ScreenSlam)) {Mode = RefSchemaItemCreator.TypeMode.Automatic, Label = "Final Screen Slam"});

      //child configuration
      schema.Add("IsChildAspiration", new BooleanPlug {Label = "Add \"Is Child Aspiration\" component to generated elements" });
    }
  }
}
