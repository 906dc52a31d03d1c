/*
 * Checks FNVHasher against known resource type hashes. FNV32 and FNV64 lower-case their text and
 * set the top bit unless told not to, and FNV24 folds a 32-bit hash down to 24 bits.
 */
using Constructor.Utilities;
using Xunit;

namespace Constructor.Tests.Utilities
{
    public class FNVHasherTests
    {
        [Fact]
        public void TypeHashesMatchTheGameResourceTypes()
        {
            Assert.Equal(0xCB5FDDC7u, FNVHasher.FNV32("trait", false));
            Assert.Equal(0x6017E896u, FNVHasher.FNV32("buff", false));
            // The text is hashed lower-cased.
            Assert.Equal(FNVHasher.FNV32("trait", false), FNVHasher.FNV32("Trait", false));
        }

        [Fact]
        public void InstanceIdsCarryTheHighBitByDefault()
        {
            // The hash of "trait" already has its top bit set, so the default leaves it unchanged.
            Assert.Equal(0xCB5FDDC7u, FNVHasher.FNV32("trait"));
            Assert.Equal(0x6017E896u | 0x80000000u, FNVHasher.FNV32("buff"));
            Assert.Equal(0x8000000000000000ul, FNVHasher.FNV64("user_project:trait") & 0x8000000000000000ul);
            Assert.Equal(FNVHasher.FNV64("user_project:trait", false) | 0x8000000000000000ul, FNVHasher.FNV64("user_project:trait"));
        }

        [Fact]
        public void FNV64FollowsTheFnv1Rule()
        {
            // FNV-1 of "a": (offset * prime) ^ 'a'.
            Assert.Equal(0xAF63BD4C8601B7BEul, FNVHasher.FNV64("a", false));
        }

        [Fact]
        public void FNV24FoldsTheTopByteIntoTheTypeHash()
        {
            // The top byte of FNV32(text, false) is XORed into the low byte of its other three
            // bytes: 0xCB ^ 0xC7 = 0x0C gives 0x5FDD0C, and for "buff" 0x60 ^ 0x96 = 0xF6.
            Assert.Equal(0x5FDD0Cu, FNVHasher.FNV24("trait"));
            Assert.Equal(0x17E8F6u, FNVHasher.FNV24("buff"));
        }
    }
}
