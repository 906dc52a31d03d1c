/*
 * Nested timing helper: each Start pushes a running stopwatch with a label, and each Stop pops the
 * most recent one and prints "label: milliseconds" to the console.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Constructor.Utilities
{
    public static class BenchmarkUtil
    {
        private static Stack<Tuple<Stopwatch, string>> Active { get; } = new Stack<Tuple<Stopwatch, string>>();

        public static void Start(string str)
        {
            var watch = new Stopwatch();
            watch.Start();
            Active.Push(new Tuple<Stopwatch, string>(watch, str));
        }

        public static void Stop()
        {
            // Calling Stop without a matching Start throws, since the stack is empty.
            var tuple = Active.Pop();
            tuple.Item1.Stop();
            Console.WriteLine(string.Format("{0}: {1}", tuple.Item2, tuple.Item1.ElapsedMilliseconds));
        }
    }
}
