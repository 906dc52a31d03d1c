using System.Xml.Serialization;

namespace Constructor.Tuning
{
    /// <summary>
    /// A choice between branches, written as &lt;V t="branch"&gt; with the chosen branch as its
    /// child of the same name.
    /// </summary>
    public class TunableVariant : Tunable
    {
        [XmlAttribute("t")]
        public string Variant { get; set; }

        /// <summary>
        /// The value is the branch. Switching to another branch drops the old branch's children;
        /// the same branch keeps them, so several components can fill one branch.
        /// </summary>
        internal override bool ApplyValue(string value)
        {
            if (Variant != value)
            {
                ChildTunables.Clear();
                Variant = value;
            }

            return true;
        }
    }
}
