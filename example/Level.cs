/*
 * Each builder creates GameObjects, adds components and fills the public fields their scripts
 * read. Program's Build calls these builders in order to lay out the opening level. Later builders
 * take objects made earlier: Opening adds S1Player to the Player's object, Enemy and Duel receive
 * the CardSob assets that Card returns, and Duel's slots keep the camera for screen mapping. Card,
 * Particle, Missions and Duel register objects with Host.Prefab. Talk and PlayCard then drive the
 * built objects through Host the way a player's keys and mouse would.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's objects in code, as the scene and prefab files would: the real components of
/// src/ with the fields the Inspector sets, and blank placeholder sprites, clips and materials.
/// </summary>
public static class Level
{
    /// <summary>
    /// This value is used both as a layer index, for Ground's layer 3, and as a mask bit for
    /// PhysicsCheck, 1 &lt;&lt; 3 = 8. Changing it here moves both together.
    /// </summary>
    public const int GroundLayer = 3;

    /// <summary>
    /// Names a new GameObject, parents it under parent when one is given, and returns the component
    /// it adds, so callers reach the object through that component.
    /// </summary>
    public static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    public static TextMeshProUGUI Text(string name, GameObject parent) => Add<TextMeshProUGUI>(name, parent);

    /// <summary>
    /// Appends each sprite's index to its name, so Sprites("dice", 6) gives dice0 to dice5 in that
    /// order.
    /// </summary>
    static System.Collections.Generic.List<Sprite> Sprites(string name, int count)
    {
        var list = new System.Collections.Generic.List<Sprite>();
        for (int i = 0; i < count; i++) list.Add(new Sprite(name + i));
        return list;
    }

    public static Camera Camera()
    {
        var camera = Add<Camera>("Main Camera");
        // The MainCamera tag lets a lookup by tag find this camera, and z = -10 puts it in front
        // of objects at z = 0.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    public static Player Player(Vector2 at)
    {
        var go = new GameObject("Player") { tag = "Player" };
        go.transform.position = at;
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        var check = go.AddComponent<PhysicsCheck>();
        check.checkRaduis = 0.1f;
        // The 1×2 collider is centred on the player, so its bottom edge is 1 below the centre,
        // which is where this offset puts the ground check.
        check.bottomOffset = new Vector2(0, -1);
        check.groundLayer = 1 << GroundLayer;
        var player = go.AddComponent<Player>();
        player.hurtForce = 5;
        return player;
    }

    public static GameObject Ground(Vector2 at, float width)
    {
        var ground = Add<BoxCollider2D>("Ground");
        // Builds a box width wide and 1 high, centred at at. Program's (4, -5) with width 30 spans
        // x from -11 to 19, with its top at y = -4.5.
        ground.size = new Vector2(width, 1);
        ground.transform.position = at;
        ground.gameObject.layer = GroundLayer;
        return ground.gameObject;
    }

    public static Dialogue DialogueUI()
    {
        var root = new GameObject("DialogueCanvas");
        root.AddComponent<CanvasGroup>();
        root.AddComponent<AudioSource>();
        Text("DialogueBox", root);
        var dialogue = root.AddComponent<Dialogue>();
        dialogue.image = Add<Image>("Portrait");
        dialogue.imageList.AddRange(Sprites("portrait", 2));
        dialogue.clipList.Add(new AudioClip("type", 0.05f));
        dialogue.duration = 0.2f;
        dialogue.logInSpeed = 0.2f;
        // finish starts true here, and Program sets it to false straight after building.
        dialogue.finish = true;
        return dialogue;
    }

    /// <summary>Presses Space as a player reads, until the dialogue has finished; each line is shown once typed.</summary>
    public static void Talk(Action<string> show = null)
    {
        string last = null;
        var box = Dialogue.Instance.dialogueBox.GetComponent<TextMeshProUGUI>();
        // Each pass first lets Host run until the dialogue reports finish or 0.5 passes. The loop
        // goes on only while RunUntil returns false, and it stops after at most 40 presses.
        for (int i = 0; i < 40 && !Host.RunUntil(() => Dialogue.Instance.finish, 0.5f); i++)
        {
            // last is updated only inside the call, so an unchanged line is not shown twice. With
            // no show given, nothing is printed but the presses go on.
            if (box.text != last) show?.Invoke(last = box.text);
            Host.Press(KeyCode.Space);
            Host.Frame();
        }
    }

    public static MissionManager Missions()
    {
        var mission = new GameObject("Mission");
        Text("Text", mission);
        // The mission object with its Text child is registered as a prefab and then handed to
        // MissionManager.
        Host.Prefab(mission);
        var missions = Add<MissionManager>("Missions");
        missions.mission = mission;
        return missions;
    }

    /// <summary>The opening room: S1M1 with its fades and caption, the player floating above the StartArea.</summary>
    public static S1M1 Opening(Player player)
    {
        var s1m1 = Add<S1M1>("S1M1");
        s1m1.hp = new GameObject("HP");
        s1m1.graphic1 = Add<Image>("Black");
        s1m1.text = Text("Caption", s1m1.graphic1.gameObject);
        // Caption is a child of the Black image, and graphic2 and text point to the same
        // component.
        s1m1.graphic2 = s1m1.text;
        s1m1.backGround = new GameObject("BackGround");
        var s1 = player.gameObject.AddComponent<S1Player>();
        s1.s1m1 = s1m1;
        s1.audio = player.gameObject.AddComponent<AudioSource>();
        s1.audio.clip = new AudioClip("wake", 2f);
        var area = Add<BoxCollider2D>("StartArea");
        area.tag = "StartArea";
        area.isTrigger = true;
        area.size = new Vector2(4, 1);
        // With the player at (0, 0), the 4×1 area spans y -2.1 to -1.1. That is just below the
        // player's collider bottom at -1 and far above the ground top at -4.5, so the player
        // starts floating over it.
        area.transform.position = player.transform.position + new Vector3(0, -1.6f);
        return s1m1;
    }

    public static GameObject Particle(string name)
    {
        var effect = new GameObject(name);
        effect.AddComponent<ParticleSystem>();
        return Host.Prefab(effect);
    }

    /// <summary>A card asset and its prefab, with T's effect fields pointing at a particle prefab.</summary>
    public static CardSob Card<T>(string name, CardType type) where T : CardControllerBase
    {
        var prefab = new GameObject(name);
        var show = prefab.AddComponent<ShowCardUi>();
        show.image = prefab.AddComponent<Image>();
        show.cardNameTMP = Text("Name", prefab);
        var card = prefab.AddComponent<T>();
        card.cardType = type;
        // Every public field of T typed GameObject gets its own new particle prefab named name +
        // "Effect". Fields of any other type are left untouched.
        foreach (var field in typeof(T).GetFields())
            if (field.FieldType == typeof(GameObject)) field.SetValue(card, Particle(name + "Effect"));
        Host.Prefab(prefab);
        var sob = ScriptableObject.CreateInstance<CardSob>();
        sob.cardType = type;
        sob.cardName = name;
        sob.cardDescribe = name;
        sob.icon = new Sprite(name);
        // The asset holds both the prefab and the T component on that prefab.
        sob.cardControllerPrefeb = prefab;
        sob.cardController = card;
        return sob;
    }

    public static CardEnemy Enemy(Vector2 at, string dialogue, int hp, params CardSob[] cards)
    {
        var enemy = Add<CardEnemy>("CardEnemy");
        enemy.transform.position = at;
        enemy.gameObject.AddComponent<SpriteRenderer>();
        var trigger = enemy.gameObject.AddComponent<BoxCollider2D>();
        trigger.isTrigger = true;
        // The trigger matches the player's 1×2 collider and reports overlaps without blocking
        // movement.
        trigger.size = new Vector2(1, 2);
        enemy.dialogue = dialogue;
        enemy.enemySob = ScriptableObject.CreateInstance<EnemySob>();
        enemy.enemySob.enemyName = "守门人";
        enemy.enemySob.sprite = new Sprite("keeper");
        enemy.enemySob.maxHP = hp;
        enemy.enemySob.nowHP = hp;
        enemy.enemySob.cardSobs.AddRange(cards);
        return enemy;
    }

    /// <summary>
    /// Both duelists share the one HpTip prefab, and each gets its own HpBar child with a fill
    /// image and texts for max and current HP.
    /// </summary>
    static void Duelist(DuelistBase duelist, GameObject tip)
    {
        duelist.hpTip = tip;
        duelist.hpBar = Add<HpBar>(duelist.name + "HpBar", duelist.gameObject);
        duelist.hpBar.hpBar = duelist.hpBar.gameObject.AddComponent<Image>();
        duelist.hpBar.maxHpTMP = Text("MaxHp", duelist.hpBar.gameObject);
        duelist.hpBar.nowHpTMP = Text("NowHp", duelist.hpBar.gameObject);
    }

    /// <summary>The duel: its manager and music, and its UI (hidden) with one slot per card.</summary>
    public static DuelManager Duel(Camera camera, params CardSob[] slotCards)
    {
        var manager = Add<AudioSource>("DuelManager").gameObject;
        var music = manager.AddComponent<AttackSet>();
        music.loop = new AudioClip("loop", 60);
        music.attack = new AudioClip("attack", 60);
        Add<ShaderPlayer>("ShaderPlayer").dissolveMaterial = new Material("Dissolve");
        var ui = new GameObject("DuelUI");
        var tip = new GameObject("HpTip");
        var hpTip = tip.AddComponent<HpTip>();
        hpTip.text = tip.AddComponent<TextMeshProUGUI>();
        hpTip.canvasGroup = tip.AddComponent<CanvasGroup>();
        Host.Prefab(tip);

        var duel = manager.AddComponent<DuelManager>();
        duel.duelUI = ui;
        duel.chargePool = Add<ChargePool>("ChargePool", ui);
        duel.chargePool.text = Text("Charge", ui);

        var player = duel.playerDuelController = Add<PlayerDuelController>("PlayerDuel", ui);
        Duelist(player, tip);
        player.bravePointTMP = Text("Brave", ui);
        player.blessPointTMP = Text("Bless", ui);
        player.soberPointTMP = Text("Sober", ui);
        player.playerSprite = Add<Image>("PlayerSprite", ui);
        player.dissolveM = new Material("Dissolve");

        var enemy = duel.enemy = Add<EnemyControllerBase>("EnemyDuel", ui);
        Duelist(enemy, tip);
        enemy.enemyImage = Add<Image>("EnemyImage", ui);
        enemy.nameCanvase = Add<CanvasGroup>("EnemyName", ui);
        enemy.nameTMP = Text("Name", enemy.nameCanvase.gameObject);
        var card = enemy.enemyCardUi = Add<EnemyCardUi>("EnemyCard", ui);
        card.cardNameTMP = Text("CardName", card.gameObject);
        card.cardDescribeTMP = Text("CardDescribe", card.gameObject);
        card.CanvasDescribe = card.gameObject.AddComponent<CanvasGroup>();
        card.frame = Add<Image>("Frame", card.gameObject);
        card.backFrame = Sprites("frame", 3);
        card.image = Add<Image>("Icon", card.gameObject);
        card.dice = Add<Image>("Dice", card.gameObject);
        card.diceAnime = Sprites("roll", 3);
        card.diceSprite = Sprites("dice", 6);

        var dice = duel.playerDice = Add<DiceController>("PlayerDice", ui);
        dice.image = dice.gameObject.AddComponent<Image>();
        dice.diceSprite = Sprites("dice", 6);
        dice.moveAnime = Sprites("roll", 3);

        var usePos = new GameObject("UsePos");
        usePos.transform.SetParent(ui.transform);
        usePos.transform.position = new Vector3(0, 1);
        // Each card gets a slot whose type follows the card's. Slots are 2 apart starting at x =
        // -2, y = -3, so three cards sit at -2, 0 and 2. All slots share one UsePos at (0, 1) and
        // the same camera.
        for (int i = 0; i < slotCards.Length; i++)
        {
            var slot = Add<SlotController>("Slot" + i, ui);
            slot.transform.position = new Vector3(i * 2 - 2, -3);
            slot.cardSob = slotCards[i];
            slot.slotType = slotCards[i].cardType;
            slot.useDistance = 2;
            slot.usePos = usePos.transform;
            slot.cardSlot = slot.transform;
            slot.duelCamera = camera;
        }
        // The UI stays hidden until DuelManager.InitDuel activates it.
        ui.SetActive(false);
        return duel;
    }

    /// <summary>Drags a slot's card to the play position and drops it, as a player's mouse would.</summary>
    public static void PlayCard(SlotController slot)
    {
        // With the camera at (0, 0, -10) and orthographic size 5, one unit is 108 pixels on the
        // 1080-high screen. UsePos (0, 1) therefore maps to screen point (960, 648).
        Host.SetMouse(slot.duelCamera.WorldToScreenPoint(slot.usePos.position));
        // OnDrag comes before OnEndDrag, as a real drag delivers them, each with a blank event.
        slot.OnDrag(new UnityEngine.EventSystems.PointerEventData());
        slot.OnEndDrag(new UnityEngine.EventSystems.PointerEventData());
    }
}
