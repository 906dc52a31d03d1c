using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;

namespace Constructor.Scripts
{
    /// <summary>
    /// A component's part of the build: Run sets generated values and builds elements for Compo.
    /// </summary>
    public abstract class BuildScript : IScriptParams
    {
        public Component Compo { get; set; }

        protected abstract void Run();

        /// <summary>
        /// Runs with the Compo already set (or none, for scripts that carry their own target).
        /// </summary>
        public void Invoke()
        {
            Run();
        }

        public void Invoke(Component compo)
        {
            Compo = compo;
            Run();
        }

        public Element GetElement()
        {
            return Compo.GetParentElement();
        }
    }
}
