/*
 * Four voice effect priorities as uint, from Default at 0 to GrimReaper at 3.
 */
namespace StandardContent.Traits.Enums
{
    public enum VoiceEffectPriority : uint
    {
        Default = 0,
        Occult = 1,
        Ghost = 2,
        GrimReaper = 3,
    }
}
