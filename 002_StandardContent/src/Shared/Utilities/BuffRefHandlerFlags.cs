/*
 * Bit flags for buff reference handler options; four members take one bit each, while IncludeInfo
 * equals zero and sets none.
 */
using System;

namespace StandardContent.Shared.Utilities
{
    [Flags]
    public enum BuffRefHandlerFlags
    {
        IncludeInfo = 0 << 0,
        IncludeReason = 1 << 0,
        IncludeEmotion = 1 << 1,
        IncludeDuration = 1 << 2,
        IncludeEmotionCategory = 1 << 3,
    }
}
