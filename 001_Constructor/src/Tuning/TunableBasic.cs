using System.Xml.Serialization;

namespace Constructor.Tuning
{
    /// <summary>
    /// A plain value, written as &lt;T&gt;.
    /// </summary>
    public class TunableBasic : Tunable
    {
        [XmlText]
        public string Value { get; set; }

        internal override bool ApplyValue(string value)
        {
            Value = value;
            return true;
        }
    }
}
