/*
 * Attack card: on advantage it deals 2 plus one of the attacker's attribute points, and on
 * inferiority a flat 2, each with a hit particle on the opponent.
 */
using UnityEngine;

public class TapHit : CardControllerBase
{
    public GameObject hitParticle;
    public override DG.Tweening.Tween AdvantageUse()
    {
        if (isBelongPlayer)
        {
            // For the player, the slot-assigned card type picks the attribute: a 祝福 card with
            // bless 3 deals 5.
            switch (cardType)
            {
                case CardType.勇气:
                    DuelManager.instance.enemy.TakeDamage(2 + DuelManager.instance.playerDuelController.bravePoint, hitParticle);
                    break;
                case CardType.祝福:
                    DuelManager.instance.enemy.TakeDamage(2 + DuelManager.instance.playerDuelController.blessPoint, hitParticle);
                    break;
                case CardType.冷静:
                    DuelManager.instance.enemy.TakeDamage(2 + DuelManager.instance.playerDuelController.soberPoint, hitParticle);
                    break;
            }
        }
        else
        {
            // Enemy copies always add bravePoint, whatever their type.
            DuelManager.instance.playerDuelController.TakeDamage(2 + DuelManager.instance.enemy.bravePoint, hitParticle);
        }

        return base.AdvantageUse();
    }

    public override DG.Tweening.Tween InferiorityUse()
    {
        if (isBelongPlayer)
        {
            // No attribute bonus applies here, so the opponent takes exactly 2.
            DuelManager.instance.enemy.TakeDamage(2, hitParticle);
        }
        else
        {
            DuelManager.instance.playerDuelController.TakeDamage(2, hitParticle);
        }

        return base.InferiorityUse();
    }

}
