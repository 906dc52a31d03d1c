/*
 * Pairs a component plug with an integer priority in a mutable value type; nothing here reads or
 * orders the priority.
 */
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.NodeBases;
using Constructor.Projects;

namespace Constructor.Elements
{
    public struct AcceptedCompoPlug
    {
        public AcceptedCompoPlug(CompoPlugBase plug, int priority)
        {
            Plug = plug;
            Priority = priority;
        }

        public CompoPlugBase Plug { get; set; }
        public int Priority { get; set; }
    }
}
