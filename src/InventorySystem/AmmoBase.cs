/*
 * Ammo lying on the ground: touching it hands it to the collector, which offers its round count to
 * held weapons whose ammo prefab has the same concrete type. Weapons also take the projectile to
 * spawn from their own ammo prefab.
 */
using GARSALIX.TerrifyingTrip2.WeaponSystem;
using UnityEngine;

namespace GARSALIX.TerrifyingTrip2.InventorySystem
{
    [DisallowMultipleComponent]
    public abstract class AmmoBase : MonoBehaviour, IPickupable
    {
        [SerializeField] private int _ammo = default;
        [field: SerializeField] public Projectile ProjectilePrefab { get; private set; } = null;

        public bool IsHanded { get; set; } = false;

        public int Ammo => _ammo;

        public void PickUp(CollectorController collectorController)
        {
            collectorController.CollectAmmo(this);
        }
    }
}
