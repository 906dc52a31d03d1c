/*
 * Writes the range bounds into a tuple, leaving out any bound that is zero, so for (0, 5) only
 * upper_bound "5" is set.
 */
using Constructor.Tuning;

namespace StandardContent.Shared
{
    public static class RangeUtil
    {
        public static void OnExport(TunableTuple tupleTunable, int lowerBound, int upperBound)
        {
            if (lowerBound != 0)
                tupleTunable.Set("lower_bound", lowerBound.ToString());
            if (upperBound != 0)
                tupleTunable.Set("upper_bound", upperBound.ToString());
        }
    }
}
