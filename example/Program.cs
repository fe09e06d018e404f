/*
 * Seeds Random, registers Build as scene 0 and builds it once directly. It then steps through the
 * opening dialogue, the walk right into the card enemy and one card round. Each stage waits for a
 * state through Host.RunUntil with a time limit. Build reassigns opening, duel and missions, so
 * later checks read the current scene's objects.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;

// Plays the host's part: builds the opening level as scene 0, runs frames and gives the keys a player
// would press, printing what the player would see.
S1M1 opening = null;
DuelManager duel = null;
MissionManager missions = null;
string shownMissions = "";
// A fixed seed makes the dice rolls repeat on every run.
UnityEngine.Random.InitState(7);
Host.RegisterScene(0, Build);
Build();
Host.Frame();

void Build()
{
    var camera = Level.Camera();
    Level.Ground(new Vector2(4, -5), 30);
    var player = Level.Player(new Vector2(0, 0));
    // Clearing finish right after building lets the opening dialogue begin.
    Level.DialogueUI().finish = false;
    missions = Level.Missions();
    opening = Level.Opening(player);
    var tapHit = Level.Card<TapHit>("敲击", CardType.勇气);
    Level.Enemy(new Vector2(6, -3.5f), "DialogueB1", 12, tapHit, Level.Card<Poison>("毒药", CardType.冷静));
    duel = Level.Duel(camera, tapHit, Level.Card<PlayGuitar>("弹吉他", CardType.祝福), Level.Card<SteriousPotion>("神秘药水", CardType.冷静));
}

void Say(string line) => Console.WriteLine("  " + line);

void ShowMissions()
{
    var list = string.Join(" | ", Enumerable.Range(0, missions.transform.childCount)
        .Select(i => missions.transform.GetChild(i).GetComponentInChildren<TextMeshProUGUI>().text));
    // The list prints only when it differs from the last one printed.
    if (list != shownMissions) Console.WriteLine("[任务] " + (shownMissions = list));
}

void Talk()
{
    // Waits until a dialogue has started, that is, until finish turns false, before reading it.
    Host.RunUntil(() => !Dialogue.Instance.finish, 20);
    Level.Talk(Say);
    ShowMissions();
}

Console.WriteLine("== 开场 ==");
Talk();
Host.RunUntil(() => !Dialogue.Instance.finish, 20);
Talk();
Host.RunUntil(() => opening.text.text != "", 20);
Console.WriteLine("[字幕] " + opening.text.text);
Host.RunUntil(() => missions.transform.childCount > 0, 20);
ShowMissions();
Talk();
Host.RunUntil(() => opening.over, 20);
Console.WriteLine("开场结束，玩家可以行动了。");

Console.WriteLine("== 向右走，遇到敌人 ==");
// Holds right until a dialogue starts, meaning the player reached the enemy, then releases.
Host.SetAxis("Horizontal", 1);
Host.RunUntil(() => !Dialogue.Instance.finish, 20);
Host.SetAxis("Horizontal", 0);
Talk();
Host.RunUntil(() => duel.canPlay, 20);
var enemy = duel.enemy;
var me = duel.playerDuelController;
Console.WriteLine($"对决开始：{enemy.nameTMP.text} HP {enemy.hpBar.nowHpTMP.text}/{enemy.hpBar.maxHpTMP.text}，玩家 HP {me.hpBar.nowHpTMP.text}/{me.hpBar.maxHpTMP.text}");

var slot = duel.duelUI.GetComponentInChildren<SlotController>();
Console.WriteLine($"打出 {slot.cardSob.cardName}");
Level.PlayCard(slot);
// The round is over when play is allowed again or the duel has ended.
Host.RunUntil(() => duel.canPlay || !duel.isDuel, 30);
Console.WriteLine($"敌人出 {enemy.enemyCardUi.cardNameTMP.text}；骰子：玩家 {duel.playerCard.rollPoint}");
Console.WriteLine($"回合后：敌人 HP {enemy.nowHp}/{enemy.maxHp}，玩家 HP {me.nowHp}/{me.maxHp}");
return 0;
