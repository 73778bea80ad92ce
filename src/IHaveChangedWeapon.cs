using UnityEngine.EventSystems;

// Sent up the hierarchy from the anvil slot when the item on it changes (UIForge answers).
public interface IHaveChangedWeapon : IEventSystemHandler
{
    void HasWeaponChanged();
}
