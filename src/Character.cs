/*
 * Awake sets currentHealth to maxHealth, and each hit subtracts the attacker's damage. Above zero
 * the Player on this object is hurt; otherwise health is clamped to 0 and that Player dies.
 */
using UnityEngine;

/// <summary>
/// 角色血量。Attack 每个物理帧调用 TakeDamage；同一物体上的 Player 受击或死亡。
/// </summary>
public class Character : MonoBehaviour
{
    public int maxHealth;
    public int currentHealth;

    private void Awake()
    {
        currentHealth = maxHealth;
    }

    public void TakeDamage(Attack attacker)
    {
        currentHealth -= attacker.damage;
        if (currentHealth > 0)
        {
            GetComponent<Player>()?.GetHurt(attacker.transform);
        }
        else
        {
            currentHealth = 0;
            GetComponent<Player>()?.PlayerDead();
        }
    }
}
