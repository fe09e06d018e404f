/*
 * Card whose activation deals 3 at once to its owner's opponent, adds 3 to the shared charge pool,
 * and returns a one-second shake tween.
 */
using DG.Tweening;
using UnityEngine;

public class PlayGuitar : CardControllerBase
{
    public override DG.Tweening.Tween ActiveCard()
    {
        if (isBelongPlayer)
        {
            DuelManager.instance.enemy.TakeDamage(3);
        }
        else
        {
            DuelManager.instance.playerDuelController.TakeDamage(3);
        }

        DuelManager.instance.chargePool.Charge(3);
        Debug.Log(isBelongPlayer.ToString() + "无激活效果");
        return transform.DOShakeRotation(1f, 30f, 3, 30f);
    }
}
