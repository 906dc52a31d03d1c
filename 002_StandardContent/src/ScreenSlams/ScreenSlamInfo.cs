/*
 * Supplies the editable component for a Screen Slam: its schema holds title, text, icon, audio,
 * size and a hidden active-Sim flag, and its export script copies those values into the value
 * tuple of the tuning. GetExportScript builds a fresh NewExportScript on each call and ignores its
 * arguments; that script reads Compo with a null-forgiving operator, so Compo must be set before
 * Run.
 */
namespace StandardContent.ScreenSlams;

using Constructor.Attributes;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.Tuning;
using Constructor.Components;
using Constructor.Interfaces;


[AcceptedByElement(typeof(ScreenSlam))]
public class ScreenSlamInfo : StandardCompoPlug, ILegacyExportableTuningCompo {
  public override string Label { get; } = "Screen Slam Info";

  /// <summary>
  /// Member order sets the stored numbers: Medium 0, Large 1, ExtraLarge 2, which GetSizeValue maps
  /// back by number.
  /// </summary>
  protected enum Sizes : uint {
    Medium, Large, ExtraLarge
  }

  protected override void OnSetup(PropSchema schema) {
    schema.Add("Title", new TextPlug("Title"));
    schema.Add("Text", new TextPlug("Text"));
    schema.Add("Icon", new ImagePlug { Label = "Icon" });
    schema.Add("Audio", new StringPlug("Audio", "Audio") { DefaultValue = "39b2aa4a:00000000:ea1687e36b0b32f3" });
    schema.Add("Size", OptionPlug.CreateFromEnum("Size", typeof(Sizes), 0));
    schema.Add("ActiveSimOnly", new BooleanPlug("Active Sim Only", true) { IsHidden = true });
  }
  
  public ExportScript GetExportScript(Component component, object? parameter = null) {
    return new NewExportScript();
  }

  protected class NewExportScript : ExportScript {
    protected override void Run() {
      TunableTuple tuple = this.Tuning.Get<TunableTuple>("value");

      tuple.SetVariant<TunableBasic>("text", PropGetter.GetObject(this.Compo!, "Text"), "enabled");
      tuple.SetVariant<TunableBasic>("title", PropGetter.GetObject(this.Compo!, "Title"), "enabled");
      tuple.SetVariant<TunableBasic>("icon", PropGetter.GetObject(this.Compo!, "Icon"), "enabled");
      tuple.SetVariant<TunableTuple>("audio_sting", "enabled").Set<TunableBasic>("audio", PropGetter.GetObject(this.Compo!, "Audio"));
      tuple.SetVariant<TunableTuple>("display_type", "size_based").Set<TunableEnum>("screen_slam_size", this.GetSizeValue());
      
      // The flag defaults to true and is hidden, so normally nothing is written; only a false
      // value writes False explicitly.
      if (!PropGetter.GetValueAsBool(this.Compo!, "ActiveSimOnly")) {
        tuple.Set<TunableBasic>("active_sim_only", "False");
      }
    }

    /// <summary>
    /// Returns null when the stored value is not a uint or falls outside 0 to 2; for example, a
    /// stored Large is uint 1 and yields LARGE.
    /// </summary>
    private string? GetSizeValue() {
      object? obj = PropGetter.GetValueAsObject(this.Compo!, "Size");
      if (obj is uint value) {
        switch (value) {
          case 0:
            return "MEDIUM";
          case 1:
            return "LARGE";
          case 2:
            return "EXTRA_LARGE";
        }
      }
      return null;
    }
  }
}
