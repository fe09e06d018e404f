using UnityEngine;

/// <summary>
/// 玩家数据资源，S1M1 持有它。
/// </summary>
public class PlayerData : ScriptableObject
{
}
