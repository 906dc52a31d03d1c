/*
 * Base for reference kinds; each gives an Id, a label, the referenced element and export text for
 * a reference property.
 */
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.ViewModels;
using System.Collections.Generic;

namespace Constructor.PropertyNodes.Plugs.References
{
    public abstract class RefTypeBase
    {
        public abstract uint Id { get; }
        public abstract string GenerateLabel(ObjectProp prop);
        public abstract Element GetElement(ObjectProp prop);
        public abstract string GetSingleExportString(ObjectProp prop);
        /// <summary>
        /// By default a one-item sequence, which may hold null, as NoneRefType's export does.
        /// </summary>
        public virtual IEnumerable<string> GetExportStrings(ObjectProp prop) => new[] { GetSingleExportString(prop) };
    }
}
