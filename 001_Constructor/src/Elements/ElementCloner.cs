/*
 * Copies an element's components into a generated child element of Parent. A flag on Source still
 * pointing to the clone from an earlier run lets that clone be reused. Index keeps separate clones
 * of the same source apart and appears in both the flag name and the label. Set Parent, Source and
 * Index before calling Clone.
 */
using Constructor.Components;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.Utilities;

namespace Constructor.Elements
{
    public class ElementCloner
    {
        public int Index { get; set; }

        public Element Parent { get; set; }

        public Element Source { get; set; }

        public Element Clone()
        {
            var element = GetExistingElement(out var flag) ?? CreateNewElement(flag);

            // Runs for new and reused clones alike, so every call copies all of Source's
            // components again.
            foreach (var component in CompoFinderUtil.GetAllCompos(Source))
            {
                CompoCloner.CloneCompo(element, component);
            }

            return element;
        }

        private GeneratedElement CreateNewElement(Flag flag)
        {
            // For example, a parent labeled "Hat" with Index 3 gives "Hat - Clone 3"; the new
            // element uses Parent's plug, not Source's.
            var label = $"{Parent.Label} - Clone {Index}";
            var element = GeneratedElement.Create(Parent.Plug, label);

            Parent.StandardAddChild(element, false);
            // Records the new element on Source's flag so the next call with the same Index reuses
            // it.
            flag.Value = new SerializableNodeReference(element);

            return element;
        }

        private GeneratedElement GetExistingElement(out Flag flag)
        {
            flag = Flag.Get(Source, $"CloneElement_{Index}");

            return (flag.Value as SerializableNodeReference)?.Node as GeneratedElement;
        }
    }
}
