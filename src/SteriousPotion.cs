/*
 * Healing card that uses negative damage on its owner: 3 on advantage and 5 on inferiority. On a
 * stalemate it heals 5 minus the whole charge pool, so a large pool turns the heal into damage.
 */
using UnityEngine;

public class SteriousPotion : CardControllerBase
{
    public GameObject healParticle;
    public override DG.Tweening.Tween AdvantageUse()
    {
        if (isBelongPlayer)
        {
            DuelManager.instance.playerDuelController.TakeDamage(-3, healParticle);
        }
        else
        {
            DuelManager.instance.enemy.TakeDamage(-3, healParticle);
        }
        return base.AdvantageUse();
    }

    public override DG.Tweening.Tween InferiorityUse()
    {
        if (isBelongPlayer)
        {
            DuelManager.instance.playerDuelController.TakeDamage(-5, healParticle);
        }
        else
        {
            DuelManager.instance.enemy.TakeDamage(-5, healParticle);
        }
        return base.InferiorityUse();
    }

    public override DG.Tweening.Tween StalematedUse()
    {
        // Runs the inferiority base behavior, not the stalemate one, and ignores its tween.
        base.InferiorityUse();
        if (isBelongPlayer)
        {
            // A pool of 2 heals 3, and a pool of 8 deals 3 to the owner; the pool empties either
            // way.
            DuelManager.instance.playerDuelController.TakeDamage(-5 + DuelManager.instance.chargePool.UesCharge(), healParticle);
        }
        else
        {
            DuelManager.instance.enemy.TakeDamage(-5 + DuelManager.instance.chargePool.UesCharge(), healParticle);
        }
        return null;
    }

}
