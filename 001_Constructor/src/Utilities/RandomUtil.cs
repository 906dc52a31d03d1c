/*
 * A shared System.Random used for random integers.
 */
namespace Constructor.Utilities
{
    public static class RandomUtil
    {
        public static System.Random Random { get; } = new System.Random();

        public static int RandomInt32(int min = int.MinValue, int max = int.MaxValue)
        {
            // The upper bound is exclusive, so the default range never yields int.MaxValue.
            return Random.Next(min, max);
        }
    }
}
