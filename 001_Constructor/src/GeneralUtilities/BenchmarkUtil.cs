/*
 * Times nested sections of code: Start pushes a labeled stopwatch, and Stop pops the latest one
 * and prints "label: milliseconds" to the console.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Constructor.GeneralUtilities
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
            // Each Stop must pair with a Start, since popping an empty stack throws.
            var data = Active.Pop();
            data.Item1.Stop();
            System.Console.WriteLine($"{data.Item2}: {data.Item1.ElapsedMilliseconds}");
        }
    }
}
