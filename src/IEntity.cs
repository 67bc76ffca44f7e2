using UnityEngine;

/// <summary>
/// Anything that can be hit: natives and the player.
/// </summary>
public interface IEntity
{
    void takeDamage(int damage, GameObject attacker);
}
