/*
 * Enemy definition asset: name, portrait, HP, three attribute points defaulting to 2 each, the
 * cards it plays and its reward cards.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "新敌人", menuName = "敌人")]
public class EnemySob : ScriptableObject
{
    [Header("敌人的名字")]
    public string enemyName;
    [Header("敌人的立绘")]
    public Sprite sprite;
    [Header("最大血量")]
    public int maxHP;
    /// <summary>
    /// Copied into the enemy by Init, so a fight can start below full HP.
    /// </summary>
    [Header("当前血量")]
    public int nowHP;
    [Header("敌人拥有的卡牌")]
    public List<CardSob> cardSobs = new List<CardSob>();
    [Header("敌人的勇气")]
    public int bravePoint = 2;
    [Header("敌人的祝福")]
    public int blessPoint = 2;
    [Header("敌人的冷静")]
    public int soberPoint = 2;

    [Header("奖励")]
    public List<CardSob> rewardCard = new List<CardSob>();
}
