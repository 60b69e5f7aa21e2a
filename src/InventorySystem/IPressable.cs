/*
 * Contract for objects that respond to a single Press action.
 */
namespace GARSALIX.TerrifyingTrip2.InventorySystem
{
    public interface IPressable
    {
        void Press();
    }
}
