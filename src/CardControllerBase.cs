/*
 * Each effect returns the Tween that DuelManager waits on before running its next step. By default
 * that is a one-second z shake of strength 30 with 3 swings.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 卡牌效果的基类。各卡牌重写需要的效果；基类没有效果，只让卡牌抖动一下。
/// </summary>
public class CardControllerBase : MonoBehaviour
{
    public CardType cardType;
    public bool isBelongPlayer;
    /// <summary>
    /// 本回合这张卡的骰子点数
    /// </summary>
    public int rollPoint;

    public virtual Tween ActiveCard()
    {
        return Shake();
    }

    public virtual Tween AdvantageUse()
    {
        return Shake();
    }

    public virtual Tween InferiorityUse()
    {
        return Shake();
    }

    public virtual Tween StalematedUse()
    {
        return Shake();
    }

    Tween Shake()
    {
        return transform.DOShakeRotation(1f, 30f, 3, 30f);
    }
}
