/*
 * Buff replacement priority as a uint: Normal is 0 and the default, Gender is 1.
 */
namespace StandardContent.Traits.Enums
{
    public enum BuffReplacementPriority : uint
    {
        Normal = 0,
        Gender = 1,
    }
}
