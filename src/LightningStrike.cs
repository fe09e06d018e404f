/*
 * Card that adds its roll to the shared charge pool when activated and, on a stalemate, spends the
 * whole pool to hit the owner's opponent for half of it.
 */
using UnityEngine;

public class LightningStrike : CardControllerBase
{
    public GameObject lightningEffect;

    public override DG.Tweening.Tween ActiveCard()
    {
        DuelManager.instance.chargePool.Charge(rollPoint);
        return base.ActiveCard();
    }

    public override DG.Tweening.Tween StalematedUse()
    {
        base.StalematedUse();
        if (isBelongPlayer)
        {
            // The cast truncates, so a pool of 7 deals 3, and the pool empties either way.
            DuelManager.instance.enemy.TakeDamage((int)(DuelManager.instance.chargePool.UesCharge() * 0.5f), lightningEffect);
        }
        else
        {
            DuelManager.instance.playerDuelController.TakeDamage((int)(DuelManager.instance.chargePool.UesCharge() * 0.5f), lightningEffect);
        }
        return null;
    }
}
