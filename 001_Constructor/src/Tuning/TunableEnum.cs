using System.Xml.Serialization;

namespace Constructor.Tuning
{
    /// <summary>
    /// An enum value, written as &lt;E&gt;.
    /// </summary>
    public class TunableEnum : Tunable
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
