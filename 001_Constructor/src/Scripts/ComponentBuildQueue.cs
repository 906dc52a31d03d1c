using System.Collections.Generic;
using Constructor.Components;

namespace Constructor.Scripts
{
    /// <summary>
    /// The components of one element still to build: the highest priority first and, within a
    /// priority, in the order they were added.
    /// </summary>
    public class ComponentBuildQueue
    {
        private readonly PriorityQueue<Component, (int, int)> queue = new PriorityQueue<Component, (int, int)>();
        private int count;

        public void AddToQueue(Component component, int priority)
        {
            queue.Enqueue(component, (-priority, count++));
        }

        internal bool TryDequeue(out Component component)
        {
            return queue.TryDequeue(out component, out _);
        }
    }
}
