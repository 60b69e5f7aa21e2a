/*
 * Properties for something that deals damage: the amount and whether it explodes or slices.
 */
namespace GARSALIX.TerrifyingTrip2.BattleSystem
{
    public interface IDamaging
    {
        float Damage { get; set; }
        bool IsExploding { get; set; }
        bool IsSlicing { get; set; }
    }
}
