/*
 * Standard plug marked as clone-capable whose Clone returns null for any source and target.
 */
using Constructor.Interfaces;

namespace Constructor.Components
{
    public abstract class SelfGeneratorCompoBase : StandardCompoPlug, ICompoWithCloneAction
    {
        public Component Clone(Component sourceComponent, IHasCompos targetParent)
        {
            return null;
        }
    }
}
