/*
 * Contract for objects a CollectorController can pick up, with an IsHanded flag.
 */
namespace GARSALIX.TerrifyingTrip2.InventorySystem
{
    public interface IPickupable
    {
        bool IsHanded { get; set; }
        void PickUp(CollectorController collectorController);
    }
}
