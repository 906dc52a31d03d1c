/*
 * Four voice effect types as uint, with Ghost at 0 as the default.
 */
namespace StandardContent.Traits.Enums
{
    public enum VoiceEffectType : uint
    {
        Ghost = 0,
        Alien = 1,
        GrimReaper = 2,
        FlowerBunny = 3,
    }
}
