/*
 * A plug whose Clone returns null, so CompoCloner.CopyComponent makes no copy of its components.
 */
namespace Constructor.Components
{
    public abstract class SelfGeneratorCompo : StandardCompoPlug, ICompoWithCloneAction
    {
        protected SelfGeneratorCompo() {}

        public Component Clone(Component sourceComponent, ICompoParent targetParent)
        {
            return null;
        }
    }
}
