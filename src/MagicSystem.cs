using UnityEngine;

/// <summary>
/// 魔法系统，S1Player 在开场结束时允许攻击。
/// </summary>
public class MagicSystem : MonoBehaviour
{
    public static bool canAttack;
}
