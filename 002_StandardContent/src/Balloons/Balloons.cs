/*
 * Lets a balloon category hold a weighted list of balloon icons. Balloons keeps a Values list
 * whose items are Value components. At export it relays to each item's script, and each item
 * appends one tuple to the tuning's balloons list holding its icon, an optional overlay and its
 * weight.
 */
using Constructor.NodeBases;
using Constructor.PackageNodes;
using Constructor.Projects;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.PackageNodes.Scripts;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Balloons {
  
  [Constructor.Attributes.AcceptedByElement(typeof(BalloonCategory))]
  public class Balloons : Constructor.Components.StandardCompoPlug, Constructor.Components.IExportableTuningCompo {

    public override string Label { get; } = "Balloons";
    
    public ExportScript GetExportScript(Constructor.Components.Component component, object parameter = null) {
      return new StandardExportScripts.RelayExportScript(s => {
        // Runs every Values item's export against the same tuning and passes the caller's
        // parameter through, so each item appends its own entry.
        PropertyMethods.ExportCollectionCompos(component, "Values", s.Tuning, null, parameter);
      });
    }
    
    protected override void SetupSchema(PropSchema schema) {
      // New list rows are created with the Value plug, which defines the per-balloon fields.
      schema.Add(new ListItemCreator("Values") { 
        Plug = CompoPlugReg.Get<Value>()
      });
    }

    public class Value : ListValueComponentPlug, IExportableTuningCompo {

      protected override string GenerateLabel(Constructor.Components.Component component) {
        // The list row shows the item's comment if it has one, otherwise its Value.
        return PropertyGetter.GetCommentOrValue(component, "Value");
      }

      public ExportScript GetExportScript(Constructor.Components.Component component, object parameter = null) {
        return new NewExportScript();
      }

      protected override void SetupSchema(PropSchema schema) {
        schema.Add("Value", new ImagePlug {
          Label = "Value"
        });
        schema.Add(new PropSchemaItem("Weight", new IntegarPlug {
          Label = "Weight",
          DefaultValue = 1,
          Minimum = 0
        }));
        schema.Add("AddOverlay", new BooleanPlug {
          Label = "Add Overlay"
        });
        // Defaults to a headline icon, so the overlay has an image even if none is picked; it is
        // only exported when AddOverlay is set.
        schema.Add("Overlay", new ImagePlug {
          Label = "Overlay",
          DefaultValue = new ImagePropertyValue {
            Path = System.IO.Path.Combine("Icons", "BG Headlines", "headline_Prohibit ab4a67c934164fb1.png"),
            Value = "2f7d0004:00000000:ab4a67c934164fb1"
          }
        });
      }
      
      public class NewExportScript : ExportScript {
        protected override void Run() {
          // Appends a new tuple to balloons for this item and sets its item variant to
          // balloon_icon; the icon variant below is resource_key.
          var tunable = Tuning.Get<TunableList>("balloons").Add<TunableTuple>(null)
            .SetVariant<TunableTuple>("item", "balloon_icon");
          tunable.SetVariant<TunableTuple>("icon", "resource_key")
            .Set<TunableBasic>("key", PropertyMethods.GetObjectProp(Compo, "Value", true));
          if (PropertyValueMethods.GetBoolValue(Compo, "AddOverlay"))
            tunable.Set<TunableBasic>("overlay", PropertyMethods.GetObjectProp(Compo, "Overlay", true));
          int weight = PropertyValueMethods.GetInt32Value(Compo, "Weight");
          // A weight of 1, the schema default, is left out. For example, weight 3 writes weight
          // "3", weight 1 writes nothing, and 0 is written as "0".
          if (weight != 1)
            tunable.Set<TunableBasic>("weight", weight.ToString());
        }
      }
    }
  }
}
