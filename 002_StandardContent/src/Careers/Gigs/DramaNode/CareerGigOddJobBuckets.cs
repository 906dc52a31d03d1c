/*
 * Three odd job bucket levels for gigs, stored as uint values 0 to 2.
 */
namespace StandardContent.Careers.Gigs.DramaNode
{
    public enum CareerGigOddJobBuckets : uint
    {
        Low = 0,
        High = 1,
        VeryHigh = 2,
    }
}
