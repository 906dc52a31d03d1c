using Constructor.Components;
using Constructor.Interfaces;

namespace Constructor.Scripts
{
    /// <summary>
    /// The arguments of a build or reference handler: the component being worked on.
    /// </summary>
    public class ScriptParams : IScriptParams
    {
        public Component Compo { get; set; }
    }
}
