/*
 * Bit flags for collection access; UpdatedContent is 6 (2 | 4), so it also sets the
 * ModifyExistingContent bit.
 */
using System;

namespace Constructor.Properties
{
    [Flags]
    public enum CollectionAccessType
    {
        None = 0,
        Read = 1,
        ModifyExistingContent = 2,
        UpdatedContent = ModifyExistingContent | 4
    }
}
