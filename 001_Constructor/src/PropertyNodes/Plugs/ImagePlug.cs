/*
 * Image property plug: edits through an ImageControl, reports the stored value as text for tuning,
 * and emits set code that rebuilds an ImagePropertyValue from an ImagePropValue's DisplayPath and
 * InstanceKeyString.
 */
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.ViewModels;
using Constructor.Views;
using System.IO;

namespace Constructor.PropertyNodes.Plugs
{
    /// <summary>
    /// A Plug for selecting Images
    /// </summary>
    public class ImagePlug : StandardPropPlugBase, Interfaces.ITuningValuePlug
    {
        public string GetTunableValue(ObjectProp property)
        {
            // For an ImagePropValue, ToString returns its InstanceKeyString, so that key string is
            // what StripAt receives.
            return property.Value.ToString().StripAt(" <<<");
        }

        public override string GetSetCode(ObjectProp prop)
        {
            // No user-set value means no set code.
            if (prop.UserValue == null) return null;
            if (prop.UserValue is ImagePropValue data)
                return "new ImagePropertyValue{Path=" + data.DisplayPath.ToCodeLiteral() + ",Value=" + data.InstanceKeyString.ToCodeLiteral() + "}";

            // Any value that is not an ImagePropValue is wrapped in quotes as is.
            return $"\"{prop.Value}\"";
        }

        protected override object GetWrappedContent(ObjectProp property)
        {
            return new ImageControl() { DataContext = property, };
        }

        /* Constructor functions */

        public override object DefaultValue { get; set; } = new ImagePropValue
        {
            DisplayPath = Path.Combine("Icons", "BG Misc", "missing_image 30f0846c783606f9.png"),
            InstanceKeyString = "2f7d0004:00000000:30f0846c783606f9 <<<Default Image"
        };
    }
}
