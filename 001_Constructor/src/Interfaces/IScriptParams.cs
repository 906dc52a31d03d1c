/*
 * Requires implementers to expose a readable and writable Component through Compo.
 */
using Constructor.Components;

namespace Constructor.Interfaces {

    public interface IScriptParams {

        Component Compo { get; set; }
    }
}
