/*
 * Base for plugs that hold one object value; each supplies a default value and code that sets it.
 */
using Constructor.Scripts;

namespace Constructor.PropertyNodes.Plugs
{
    public abstract class ObjectPropPlug : PropPlugBase, Interfaces.IObjectPropPlug
    {
        public abstract object DefaultValue { get; set; }
        public abstract string GetSetCode(ObjectProp prop);
        public string Notice { get; set; }
    }
}
