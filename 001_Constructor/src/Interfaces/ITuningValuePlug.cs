/*
 * Extends IObjectPropPlug with a way to get a property's tunable value as a string.
 */
using Constructor.PropertyNodes;

namespace Constructor.Interfaces {
    public interface ITuningValuePlug : IObjectPropPlug {

        string GetTunableValue(ObjectProp property);
    }
}
