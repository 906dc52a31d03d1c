using System.Xml.Serialization;

namespace Constructor.Tuning
{
    /// <summary>
    /// A child of a tuning part; list items leave Name null, so their n attribute is omitted.
    /// </summary>
    public abstract class Tunable : TuningPart
    {
        [XmlAttribute("n")]
        public string Name { get; set; }

        /// <summary>
        /// Takes the value given to Set, Add and SetVariant. Returns false for the kinds that hold
        /// no value (lists and tuples), which ignore it.
        /// </summary>
        internal virtual bool ApplyValue(string value)
        {
            return false;
        }
    }
}
