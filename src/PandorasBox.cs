/*
 * Card whose activation shakes it, spawns an effect under the duel manager, and after about 6
 * seconds damages both sides, whoever owns it.
 */
using UnityEngine;
using DG.Tweening;

public class PandorasBox : CardControllerBase
{
    public GameObject pandorasBoxEffect;

    public override DG.Tweening.Tween ActiveCard()
    {
        var sequence = DOTween.Sequence();
        sequence.Append(transform.DOShakeRotation(1f, 30f, 3, 30f));
        sequence.AppendInterval(5f);
        sequence.onComplete = () =>
        {
            // Integer Range excludes the upper bound, so each side takes 1 to 9, rolled
            // separately.
            DuelManager.instance.enemy.TakeDamage(Random.Range(1, 10));
            DuelManager.instance.playerDuelController.TakeDamage(Random.Range(1, 10));
        };
        Instantiate(pandorasBoxEffect, DuelManager.instance.transform);
        Debug.Log(isBelongPlayer.ToString() + "无激活效果");
        return sequence;
    }
}
