using System.Text;

namespace Constructor.Utilities
{
    /// <summary>
    /// FNV-1 hashes (multiply, then xor) over the lower-cased text, as the game names its
    /// instances and resource types.
    /// </summary>
    public static class FNVHasher
    {
        private const uint Offset32 = 0x811C9DC5;
        private const uint Prime32 = 0x01000193;
        private const ulong Offset64 = 0xCBF29CE484222325;
        private const ulong Prime64 = 0x100000001B3;

        /// <summary>
        /// The 32-bit hash. highBit sets the top bit, as instance ids have it; type hashes pass false.
        /// </summary>
        public static uint FNV32(string text, bool highBit = true)
        {
            var hash = Offset32;
            foreach (var b in Encoding.UTF8.GetBytes(text.ToLowerInvariant()))
                hash = (hash * Prime32) ^ b;
            return highBit ? hash | 0x80000000 : hash;
        }

        /// <summary>
        /// The 64-bit hash. highBit sets the top bit, as instance ids have it.
        /// </summary>
        public static ulong FNV64(string text, bool highBit = true)
        {
            var hash = Offset64;
            foreach (var b in Encoding.UTF8.GetBytes(text.ToLowerInvariant()))
                hash = (hash * Prime64) ^ b;
            return highBit ? hash | 0x8000000000000000 : hash;
        }

        /// <summary>
        /// The 32-bit type hash folded into 24 bits: the top byte xor-ed into the lower three.
        /// </summary>
        public static uint FNV24(string text)
        {
            var hash = FNV32(text, false);
            return (hash >> 24) ^ (hash & 0xFFFFFF);
        }
    }
}
