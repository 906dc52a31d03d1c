using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.ViewModels;

namespace Constructor.PropertyNodes.Plugs.References
{
    /// <summary>
    /// An empty type of reference for situations where there should be no reference by default
    /// </summary>
    public class NoneRefType : RefTypeBase
    {
        private NoneRefType() { }

        /// <summary>
        /// Left at 0, which is the default RefTypes.None value.
        /// </summary>
        public override uint Id { get; }
        /// <summary>
        /// All members return null, so a None reference has no label, element or export.
        /// </summary>
        public override string GenerateLabel(ObjectProp prop) => null;
        public override Element GetElement(ObjectProp prop) => null;
        public override string GetSingleExportString(ObjectProp prop) => null;

        public static NoneRefType Instance { get; } = new NoneRefType();
    }
}
