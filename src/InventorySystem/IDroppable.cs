/*
 * Contract for objects that can be dropped through a single Drop call.
 */
namespace GARSALIX.TerrifyingTrip2.InventorySystem
{
    public interface IDroppable
    {
        void Drop();
    }
}
