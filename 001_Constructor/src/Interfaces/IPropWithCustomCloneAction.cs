/*
 * Lets a property run its own step when a cloner copies it.
 */
using Constructor.PropertyNodes;
using Constructor.Utilities;

namespace Constructor.Interfaces {

    public interface IPropWithCustomCloneAction {

        void OnClone(CompoCloner cloner, ObjectProp sourceProp, IHasProps targetParent, string targetId);
    }
}
