/*
 * Draws random nonzero 32-bit keys that are not in UsedKeys.
 */
using System.Collections.Generic;

namespace Constructor.Utilities
{
    public static class NodeKeyManager
    {
        public static HashSet<uint> UsedKeys { get; } = new HashSet<uint>();

        public static uint GenerateUniqueKey()
        {
            var key = (uint)0;

            // Zero is rejected, and negative ints wrap to values above int.MaxValue when cast.
            while (key == 0 || UsedKeys.Contains(key))
                key = (uint)RandomUtil.RandomInt32();

            return key;
        }
    }
}
