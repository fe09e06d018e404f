/*
 * Card whose advantage hits the opponent using an attribute point and whose inferiority costs its
 * own owner 3 HP, each with a hit particle.
 */
using UnityEngine;

public class TripleSpeed : CardControllerBase
{
    public GameObject hitParticle;
    public override DG.Tweening.Tween AdvantageUse()
    {
        if (isBelongPlayer)
        {
            // Player damage is only the attribute picked by card type, with no base: bravery 4
            // deals 4.
            switch (cardType)
            {
                case CardType.勇气:
                    DuelManager.instance.enemy.TakeDamage(DuelManager.instance.playerDuelController.bravePoint, hitParticle);
                    break;
                case CardType.祝福:
                    DuelManager.instance.enemy.TakeDamage(DuelManager.instance.playerDuelController.blessPoint, hitParticle);
                    break;
                case CardType.冷静:
                    DuelManager.instance.enemy.TakeDamage(DuelManager.instance.playerDuelController.soberPoint, hitParticle);
                    break;
            }
        }
        else
        {
            // The enemy branch adds 2 to bravePoint regardless of type, so enemy bravery 4 deals
            // 6.
            DuelManager.instance.playerDuelController.TakeDamage(2 + DuelManager.instance.enemy.bravePoint, hitParticle);
        }

        return base.AdvantageUse();
    }

    public override DG.Tweening.Tween InferiorityUse()
    {
        if (isBelongPlayer)
        {
            // Here the owner, not the opponent, takes the 3 damage.
            DuelManager.instance.playerDuelController.TakeDamage(3, hitParticle);
        }
        else
        {
            DuelManager.instance.enemy.TakeDamage(3, hitParticle);
        }

        return base.InferiorityUse();
    }
}
