using UnityEngine;

/// <summary>
/// 玩家动画组件，Player 在 Awake 中获取它。
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
}
