/*
 * Card whose advantage effect hits the opponent for 20% of that opponent's max HP, truncated: 24
 * max HP gives 4, and anything under 5 gives 0.
 */
using UnityEngine;

public class Poison : CardControllerBase
{
    public GameObject poisonParticle;

    public override DG.Tweening.Tween AdvantageUse()
    {
        if (isBelongPlayer)
        {
            DuelManager.instance.enemy.TakeDamage((int)(DuelManager.instance.enemy.maxHp * 0.2f), poisonParticle);
        }
        else
        {
            DuelManager.instance.playerDuelController.TakeDamage((int)(DuelManager.instance.playerDuelController.maxHp * 0.2f), poisonParticle);
        }

        return base.AdvantageUse();
    }
}
