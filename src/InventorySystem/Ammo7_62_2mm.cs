/*
 * A distinct ammo kind that weapons match by its exact type.
 */
namespace GARSALIX.TerrifyingTrip2.InventorySystem
{
    public class Ammo7_62_2mm : AmmoBase
    {
    }
}
