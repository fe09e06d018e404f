/*
 * Tests the card duel. The player walks into a CardEnemy, talks through its dialogue and enters a
 * DuelManager round in which each side plays one card and rolls a dice. Open builds that scene and
 * waits until a card can be played. Dice reseeds UnityEngine.Random until the next draws give the
 * wanted player and enemy rolls. Play plays the slot's card and waits for the round to end. Round
 * repeats all of this in a fresh scene and returns the HP each side lost. The expected losses
 * depend on card types and on the PlayerProperty points, which Fresh sets to 2.
 */
using System;
using UnityEngine;
using Xunit;

public class DuelTests : GameTest
{
    /// <summary>
    /// In these tests the base controller makes its side deal no damage, so it stands in wherever
    /// one side should do nothing.
    /// </summary>
    static CardSob None() => Level.Card<CardControllerBase>("无", CardType.勇气);

    /// <summary>A player who walks into a CardEnemy holding one card, talks, and waits for the duel to open.</summary>
    static (DuelManager duel, CardEnemy enemy) Open(CardSob mine, CardSob theirs, int enemyHp = 20, int playerHp = 20)
    {
        // The first frame starts the scene with the player away from the enemy. Moving onto the
        // enemy at x = 3 and waiting a frame starts its dialogue, and Talk opens the duel, whose
        // intro may take up to 10 seconds before canPlay.
        var camera = Level.Camera();
        var player = Stage();
        player.nowHp = playerHp;
        var duel = Level.Duel(camera, mine);
        var enemy = Level.Enemy(new Vector2(3, 0), "DialogueB2", enemyHp, theirs);
        Host.Frame();
        player.transform.position = new Vector3(3, 0);
        Host.Frame();
        Level.Talk();
        Assert.True(Host.RunUntil(() => duel.canPlay, 10));
        return (duel, enemy);
    }

    /// <summary>Seeds Random so that the duel's next dice (player, enemy) are what the test wants.</summary>
    static void Dice(Func<int, int, bool> want)
    {
        // Seeds are tried from 0 upward until one fits; the loop has no bound, so a want that no
        // pair from 1..6 can meet never returns.
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            // One Range(0, 1) draw is skipped before the two Range(1, 7) dice, each of which gives
            // 1 to 6, so the draws line up with the player's and the enemy's roll; the asserts on
            // rollPoint depend on that order.
            UnityEngine.Random.Range(0, 1);
            if (!want(UnityEngine.Random.Range(1, 7), UnityEngine.Random.Range(1, 7))) continue;
            // Reseeding with the found seed rewinds Random, so the round's own draws repeat the
            // ones just checked.
            UnityEngine.Random.InitState(seed);
            return;
        }
    }

    /// <summary>
    /// Finds the player's card slot as the first SlotController under the duel UI.
    /// </summary>
    static SlotController Slot(DuelManager duel) => duel.duelUI.GetComponentInChildren<SlotController>();

    static void Play(DuelManager duel, Func<int, int, bool> dice)
    {
        Dice(dice);
        // Playing locks canPlay at once. The wait ends when the next round can start or the duel
        // is over, for example when a side reaches 0 HP.
        Level.PlayCard(Slot(duel));
        Assert.False(duel.canPlay);
        Assert.True(Host.RunUntil(() => duel.canPlay || !duel.isDuel, 30));
    }

    /// <summary>One round in a new scene; the HP each side lost.</summary>
    static (int player, int enemy) Round(CardSob mine, CardSob theirs, Func<int, int, bool> dice, int enemyHp = 20, int bless = 2)
    {
        Fresh();
        PlayerProperty.blessPoint = bless;
        var (duel, _) = Open(mine, theirs, enemyHp);
        Play(duel, dice);
        // The losses assume the player starts at 20, Open's default, since Round passes no
        // playerHp.
        return (20 - duel.playerDuelController.nowHp, enemyHp - duel.enemy.nowHp);
    }

    /// <summary>Once the last card is back, the player steps up to the enemy at x and talks; the duel opens.</summary>
    static void Challenge(DuelManager duel, float x)
    {
        // After the wait the player moves onto the enemy and talks; isDuel is set a frame later,
        // although canPlay comes only after the intro.
        Host.Run(1.5f);
        Player.Instance.transform.position = new Vector3(x, 0);
        Host.Run(0.5f);
        Level.Talk();
        Host.Frame();
        Assert.True(duel.isDuel);
    }

    /// <summary>
    /// Predicates for Dice, given as (player roll, enemy roll).
    /// </summary>
    static readonly Func<int, int, bool> Higher = (p, e) => p > e, Lower = (p, e) => p < e, Tie = (p, e) => p == e;

    [Fact]
    public void DuelStart_AfterTheEnemysTalk()
    {
        var camera = Level.Camera();
        var player = Stage();
        var duel = Level.Duel(camera, None());
        var enemy = Level.Enemy(new Vector2(3, 0), "DialogueB2", 15, None());
        Host.Frame();
        player.transform.position = new Vector3(3, 0);
        Host.Run(0.5f);
        Assert.Equal(Line("DialogueB2", 0), Shown);
        // During the dialogue the player cannot move and no duel has started.
        Assert.False(duel.isDuel || player.canMove);
        Level.Talk();
        Host.Run(0.1f);
        Assert.True(duel.isDuel && duel.duelUI.activeSelf);
        // Play stays locked during the intro, and the music switches to AttackSet's attack clip.
        Assert.False(duel.canPlay || player.canMove);
        var music = duel.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip == duel.GetComponent<AttackSet>().attack);

        Assert.True(Host.RunUntil(() => duel.canPlay, 10));
        var e = duel.enemy;
        // The enemy panel takes its sprite from the EnemySob at full opacity; the HP text and a
        // full bar follow enemyHp 15.
        Assert.Equal(("守门人", 1f, enemy.enemySob.sprite), (e.nameTMP.text, e.nameCanvase.alpha, e.enemyImage.sprite));
        Assert.Equal(("15", "15", 1f), (e.hpBar.nowHpTMP.text, e.hpBar.maxHpTMP.text, e.hpBar.hpBar.fillAmount));
        var me = duel.playerDuelController;
        // The player's HP is 20 and each point is 2, as Fresh sets them.
        Assert.Equal(("20", "2", "2", "2"), (me.hpBar.nowHpTMP.text, me.bravePointTMP.text, me.blessPointTMP.text, me.soberPointTMP.text));
        Assert.Null(me.playerSprite.material);
        Assert.Equal(Vector2.zero, player.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void Npc1_DuelOpensAfterTheFirstTalkOnly()
    {
        var camera = Level.Camera();
        var player = Stage();
        var duel = Level.Duel(camera, None());
        // The NPC1 carries its own EnemySob with 10 HP and one card.
        var npc = Area<NPC1>(new Vector2(3, 0));
        npc.enemySob = ScriptableObject.CreateInstance<EnemySob>();
        npc.enemySob.maxHP = npc.enemySob.nowHP = 10;
        npc.enemySob.cardSobs.Add(None());
        Host.Frame();
        player.transform.position = new Vector3(3, 0);
        Host.Run(0.5f);
        Assert.Equal(Line("DialogueB1", 0), Shown);
        Assert.False(duel.isDuel);
        Level.Talk();
        Host.Frame();
        Assert.True(duel.isDuel);
        Assert.True(Host.RunUntil(() => duel.canPlay, 10));
        Assert.Equal("10", duel.enemy.hpBar.nowHpTMP.text);

        // Coming back after the duel has opened shows DialogueB2 instead of DialogueB1.
        player.transform.position = Vector3.zero;
        Host.Frame();
        player.transform.position = new Vector3(3, 0);
        Host.Run(0.5f);
        Assert.Equal(Line("DialogueB2", 0), Shown);
    }

    [Fact]
    public void DuelRound_HigherRollTakesTheAdvantage()
    {
        var tapHit = Level.Card<TapHit>("敲击", CardType.勇气);
        var (duel, enemy) = Open(tapHit, tapHit);
        duel.duelUI.transform.position = new Vector3(0, 3);
        var slot = Slot(duel);
        var rest = slot.transform.position;
        // A short drag is no play: the card goes back to its place under the moved UI.
        Host.SetMouse(slot.duelCamera.WorldToScreenPoint(rest + new Vector3(0.5f, 0)));
        slot.OnDrag(new UnityEngine.EventSystems.PointerEventData());
        slot.OnEndDrag(new UnityEngine.EventSystems.PointerEventData());
        Assert.False(slot.onUse);
        Assert.Equal(rest, slot.transform.position);
        // With the higher roll the player loses 2 and the enemy 4; the next test shows a lower
        // roll swapping these to 4 and 2, and a tie costing neither side.
        Play(duel, Higher);
        var mine = duel.playerCard;
        var theirs = enemy.enemySob.cardSobs[0].cardController;
        Assert.True(mine.rollPoint > theirs.rollPoint);
        // Sprites are indexed by rollPoint - 1, so a roll of 6 shows diceSprite[5].
        Assert.Same(duel.playerDice.diceSprite[mine.rollPoint - 1], duel.playerDice.image.sprite);
        Assert.Same(duel.enemy.enemyCardUi.diceSprite[theirs.rollPoint - 1], duel.enemy.enemyCardUi.dice.sprite);
        Assert.Equal("敲击", duel.enemy.enemyCardUi.cardNameTMP.text);
        Assert.Equal((18, 16), (duel.playerDuelController.nowHp, duel.enemy.nowHp));
        Assert.Equal(("18", "16"), (duel.playerDuelController.hpBar.nowHpTMP.text, duel.enemy.hpBar.nowHpTMP.text));
        Assert.Equal(rest, slot.transform.position);
        Assert.False(slot.onUse);
    }

    [Fact]
    public void DuelRound_LowerRollGivesTheEnemyTheAdvantage_TieStalematesBoth()
    {
        var tapHit = Level.Card<TapHit>("敲击", CardType.勇气);
        Assert.Equal((4, 2), Round(tapHit, tapHit, Lower));
        Assert.Equal((0, 0), Round(tapHit, tapHit, Tie));
    }

    [Fact]
    public void Cards_TapHitAndTripleSpeed_UseTheSlotTypesPoint()
    {
        // With blessPoint 4, a winning TapHit of type 祝福 takes 6, two more than the 4 it takes at
        // the default point of 2.
        Assert.Equal((0, 6), Round(Level.Card<TapHit>("敲击", CardType.祝福), None(), Higher, bless: 4));
        Assert.Equal((0, 4), Round(Level.Card<TripleSpeed>("三倍速", CardType.祝福), None(), Higher, bless: 4));
        Assert.Equal((3, 0), Round(Level.Card<TripleSpeed>("三倍速", CardType.祝福), None(), Lower));
        Assert.Equal((4, 0), Round(None(), Level.Card<TripleSpeed>("三倍速", CardType.勇气), Lower));
    }

    [Fact]
    public void Cards_PoisonTakesAFifthOfMaxHp()
    {
        // A fifth of max HP: enemyHp 25 gives 5, and the enemy's poison against the player's 20
        // gives 4.
        Assert.Equal((0, 5), Round(Level.Card<Poison>("毒药", CardType.冷静), None(), Higher, enemyHp: 25));
        Assert.Equal((4, 0), Round(None(), Level.Card<Poison>("毒药", CardType.冷静), Lower));
    }

    [Fact]
    public void Cards_LightningAndGuitarCharge_TieSpendsThePool()
    {
        Fresh();
        // On a tie the player loses 3 and the enemy loses (roll + 3) / 2 with integer division, so
        // a roll of 4 gives 3; the charge pool reads 0 afterwards.
        var (duel, _) = Open(Level.Card<LightningStrike>("闪电", CardType.冷静), Level.Card<PlayGuitar>("弹吉他", CardType.祝福));
        Play(duel, Tie);
        int roll = duel.playerCard.rollPoint;
        Assert.Equal((3, (roll + 3) / 2), (20 - duel.playerDuelController.nowHp, 20 - duel.enemy.nowHp));
        Assert.Equal("0", duel.chargePool.text.text);

        // Guitar still takes 3 from the enemy when the player loses the roll.
        Assert.Equal((0, 3), Round(Level.Card<PlayGuitar>("弹吉他", CardType.祝福), None(), Lower));
    }

    [Fact]
    public void Cards_PotionHealsThreeFiveOrFiveLessThePool()
    {
        var (duel, _) = Open(Level.Card<SteriousPotion>("神秘药水", CardType.冷静), None());
        var me = duel.playerDuelController;
        // From 20, 15 damage leaves 5. The potion then heals 3 on a higher roll (8) and 5 on a
        // lower one (13). On a tie it heals 5 less the pool's 8, which is -3 and gives 10.
        me.TakeDamage(15);
        Play(duel, Higher);
        Assert.Equal(8, me.nowHp);
        Play(duel, Lower);
        Assert.Equal(13, me.nowHp);
        duel.chargePool.Charge(8);
        Play(duel, Tie);
        Assert.Equal(10, me.nowHp);
    }

    [Fact]
    public void Cards_PandorasBoxHitsBothSidesBeforeTheRoundEnds()
    {
        // On a tie with the enemy at 1 HP, the box costs the player 1 to 9 and takes the enemy's
        // last point, which ends the duel.
        var (player, enemy) = Round(Level.Card<PandorasBox>("潘多拉魔盒", CardType.勇气), None(), Tie, enemyHp: 1);
        Assert.InRange(player, 1, 9);
        Assert.Equal(1, enemy);
        Assert.False(DuelManager.instance.isDuel);
    }

    [Fact]
    public void DuelEnd_WinHidesTheEnemy_LossEmptiesThePlayersHp()
    {
        var guitar = Level.Card<PlayGuitar>("弹吉他", CardType.祝福);
        // Guitar on a win takes the enemy's 3 HP and ends the duel. The enemy is hidden, flagged
        // kill and faded to alpha 0; a frame later the player can move and the music is back on
        // the loop clip.
        var (duel, enemy) = Open(guitar, None(), enemyHp: 3);
        Play(duel, Higher);
        Assert.False(duel.isDuel || duel.duelUI.activeSelf || enemy.gameObject.activeSelf);
        Assert.True(enemy.kill);
        Assert.Equal(0f, enemy.GetComponent<SpriteRenderer>().color.a);
        Host.Frame();
        Assert.True(Player.Instance.canMove);
        Assert.Same(duel.GetComponent<AttackSet>().loop, duel.GetComponent<AudioSource>().clip);

        // A second duel in the same scene is locked until its own intro ends.
        Level.Enemy(new Vector2(6, 0), "DialogueB2", 20, None());
        Challenge(duel, 6);
        Assert.False(duel.canPlay);
        // A card played during the second duel's intro is refused, so the slot does not take it.
        Level.PlayCard(Slot(duel));
        Assert.False(Slot(duel).onUse);
        Assert.True(Host.RunUntil(() => duel.canPlay, 10));

        // Get copies the enemies' kill flags into killList, and Set writes them back, index for
        // index.
        var list = Level.Add<EnemyList>("EnemyList");
        list.cardEnemy.Add(enemy.gameObject);
        list.killList.Add(false);
        list.Get();
        Assert.True(list.killList[0]);
        list.killList[0] = false;
        list.Set();
        Assert.False(enemy.kill);

        Fresh();
        (duel, enemy) = Open(None(), Level.Card<PlayGuitar>("弹吉他", CardType.祝福), playerHp: 3);
        Play(duel, Higher);
        Assert.False(duel.isDuel);
        Assert.Equal(0, Player.Instance.nowHp);
        Assert.True(enemy.gameObject.activeSelf && !enemy.kill);

        // The enemy that won can be challenged again.
        Player.Instance.transform.position = Vector3.zero;
        Challenge(duel, 3);
    }
}
