/*
 * InitDuel opens a duel and sets canPlay once the enemy's and then the player's intro tweens end.
 * StartDuelCard rolls both cards' dice and queues tween-returning steps, which PlaySteps runs one
 * after another before calling EndRound. EndRound sends the slot's card back and ends the duel
 * when either side is at zero HP. EndDuel then reports the result to the CardEnemy given to
 * InitDuel, if there is one. playerCard and slotController are never assigned in this class, so
 * they must be set before StartDuelCard runs.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 卡牌对决流程。场景中只有一个，挂在始终激活的物体上。
/// </summary>
public class DuelManager : MonoBehaviour
{
    public static DuelManager instance;

    public bool isDuel;
    public bool canPlay;

    [Header("对决UI")]
    public GameObject duelUI;
    public ChargePool chargePool;
    public PlayerDuelController playerDuelController;
    public EnemyControllerBase enemy;
    [Header("玩家的骰子")]
    public DiceController playerDice;

    [HideInInspector]
    public CardControllerBase playerCard;
    [HideInInspector]
    public SlotController slotController;

    private CardEnemy cardEnemy;

    private void Awake()
    {
        // Each DuelManager overwrites instance in Awake, so the last one awakened is the one
        // others reach.
        instance = this;
    }

    /// <summary>
    /// 打开对决：敌人溶解出现、名字和血条，玩家数值；开场结束后才能出牌。
    /// </summary>
    public void InitDuel(EnemySob enemySob, CardEnemy cardEnemy = null)
    {
        this.cardEnemy = cardEnemy;
        isDuel = true;
        canPlay = false;
        duelUI.SetActive(true);
        var sequence = DOTween.Sequence();
        sequence.Append(enemy.Init(enemySob));
        sequence.Append(playerDuelController.StartDuel());
        // This runs beside the sequence rather than inside it, so it starts at once.
        playerDuelController.PlayerInAnime();
        sequence.OnComplete(() => canPlay = true);
    }

    /// <summary>
    /// 玩家的卡到达出牌位置后：双方掷骰，卡牌激活，点数高的一方优势效果，另一方劣势效果，平局双方僵持。
    /// </summary>
    public void StartDuelCard()
    {
        CardControllerBase enemyCard = enemy.GetCard();
        // The upper bound 7 is excluded, so each die gives 1 to 6.
        playerCard.rollPoint = UnityEngine.Random.Range(1, 7);
        enemyCard.rollPoint = UnityEngine.Random.Range(1, 7);
        playerDice.dicePoint = playerCard.rollPoint;
        enemy.enemyCardUi.SetDice(enemyCard.rollPoint);

        // Queuing delegates means each tween is created only when its step starts. For example,
        // player 5 against enemy 3 queues the roll, both activations, then the player's advantage
        // and the enemy's inferiority.
        var steps = new Queue<Func<Tween>>();
        steps.Enqueue(playerDice.RollDice);
        steps.Enqueue(playerCard.ActiveCard);
        steps.Enqueue(enemyCard.ActiveCard);
        if (playerCard.rollPoint > enemyCard.rollPoint)
        {
            steps.Enqueue(playerCard.AdvantageUse);
            steps.Enqueue(enemyCard.InferiorityUse);
        }
        else if (playerCard.rollPoint < enemyCard.rollPoint)
        {
            steps.Enqueue(enemyCard.AdvantageUse);
            steps.Enqueue(playerCard.InferiorityUse);
        }
        else
        {
            steps.Enqueue(playerCard.StalematedUse);
            steps.Enqueue(enemyCard.StalematedUse);
        }
        PlaySteps(steps);
    }

    /// <summary>
    /// 依次执行每一步，上一步的动画结束后再执行下一步；没有动画的一步直接跳过。
    /// </summary>
    void PlaySteps(Queue<Func<Tween>> steps)
    {
        if (steps.Count == 0)
        {
            EndRound();
            return;
        }
        Tween tween = steps.Dequeue()();
        if (tween == null)
        {
            PlaySteps(steps);
            return;
        }
        // Using += keeps any completion callback the tween already had.
        tween.onComplete += () => PlaySteps(steps);
    }

    void EndRound()
    {
        slotController.Back();
        // The enemy is checked first, so if both sides reach zero in the same round, the player
        // wins.
        if (enemy.nowHp == 0)
        {
            EndDuel(true);
        }
        else if (playerDuelController.nowHp == 0)
        {
            EndDuel(false);
        }
    }

    void EndDuel(bool win)
    {
        isDuel = false;
        duelUI.SetActive(false);
        if (cardEnemy != null)
        {
            if (win)
                cardEnemy.Win();
            else
                cardEnemy.Lose();
        }
    }
}
