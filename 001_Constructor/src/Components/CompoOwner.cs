/*
 * Pairs an ObjectProp with a slot number so one property can own several components, one per slot;
 * the single-argument constructor uses slot 0.
 */
using Constructor.PropertyNodes;

namespace Constructor.Components
{
    public struct CompoOwner
    {
        public CompoOwner(ObjectProp owner, int ownerSlotNumber)
        {
            Property = owner;
            SlotNumber = ownerSlotNumber;
        }

        public CompoOwner(ObjectProp owner)
        {
            Property = owner;
            SlotNumber = 0;
        }

        public ObjectProp Property { get; }

        public int SlotNumber { get; }
    }
}
