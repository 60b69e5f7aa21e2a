/*
 * Contract for objects that can be fired with Shoot and refilled with Reload.
 */
namespace GARSALIX.TerrifyingTrip2.InventorySystem
{
    public interface IShootobale
    {
        void Shoot();
        void Reload();
    }
}
