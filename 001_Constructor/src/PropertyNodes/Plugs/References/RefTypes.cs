/*
 * Kinds of reference, stored as uint; the values run 0 to 3 and are not separate bits.
 */
namespace Constructor.PropertyNodes.Plugs.References {

    public enum RefTypes : uint {

        None = 0x0,
        New = 0x1,
        Existing = 0x2,
        Input = 0x3
    }
}
