/*
 * Drives the story scripts end to end through the GameTest harness: each test builds a level with
 * Level and Stage, advances simulated time with Host.Run or Host.Frame, gives input with
 * Host.Press, Host.SetAxis or Host.SetMouse, and then asserts on dialogue state, visible text, the
 * mission list and player stats. Dialogue text is checked by comparing Shown with Line(file,
 * index), so the expectations follow the dialogue files rather than copied strings. Most tests
 * wait half a second after a dialogue starts, which the first test shows is long enough for a
 * whole line to appear, and they close each dialogue with Level.Talk before going on.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryTests : GameTest
{
    /// <summary>
    /// Steps a three-line dialogue: each Space moves one line on, the portrait follows imageList by
    /// line index, and after the last Space the box closes and movement returns at once, while
    /// finishPro only turns true about a second later, so code waiting on finishPro sees a delay
    /// that code waiting on finish does not.
    /// </summary>
    [Fact]
    public void Dialogue_WalksLinesWithPortraitsAndFinishes()
    {
        var player = Stage();
        var dialogue = Dialogue.Instance;
        dialogue.SetDialogue("Dialogue1");
        Assert.True(dialogue.dialogueBox.activeSelf && dialogue.image.gameObject.activeSelf);
        // Starting a dialogue is expected to lock the player's movement until it finishes.
        Assert.False(player.canMove);
        Host.Run(0.5f);
        Assert.Equal(Line("Dialogue1", 0), Shown);
        Assert.Same(dialogue.imageList[0], dialogue.image.sprite);

        Host.Press(KeyCode.Space);
        Host.Run(0.1f);
        Assert.NotEqual(Line("Dialogue1", 1), Shown);
        Host.Run(0.4f);
        Assert.Equal(Line("Dialogue1", 1), Shown);
        Assert.Same(dialogue.imageList[1], dialogue.image.sprite);

        Host.Press(KeyCode.Space);
        Host.Run(0.5f);
        Assert.Equal(Line("Dialogue1", 2), Shown);
        Host.Press(KeyCode.Space);
        Host.Run(0.4f);
        Assert.True(dialogue.finish && player.canMove);
        Assert.False(dialogue.dialogueBox.activeSelf || dialogue.finishPro);
        Host.Run(1);
        Assert.True(dialogue.finishPro);
    }

    /// <summary>
    /// A one-line dialogue file must end on the first Space, with no extra press needed for the
    /// last line.
    /// </summary>
    [Fact]
    public void Dialogue_OneLineFileFinishesOnFirstSpace()
    {
        Stage();
        Dialogue.Instance.SetDialogue("Ele1");
        Host.Run(0.5f);
        Assert.Equal(Line("Ele1", 0), Shown);
        Host.Press(KeyCode.Space);
        Host.Run(0.4f);
        Assert.True(Dialogue.Instance.finish);
    }

    /// <summary>
    /// DialogueTrigger shows its E prompt only while the player is inside and starts its dialogue
    /// on E, T1 and TD start their dialogue only on the first entry, and T2 starts it on every
    /// entry.
    /// </summary>
    [Fact]
    public void TalkTriggers_PromptAndOnceOrEveryEntry()
    {
        var player = Stage();
        var talk = Area<DialogueTrigger>(new Vector2(10, 0));
        talk.eButton = new GameObject("E");
        talk.eButton.SetActive(false);
        talk.dialogue = "DialogueB2";
        var t1 = Area<T1>(new Vector2(20, 0));
        var t2 = Area<T2>(new Vector2(30, 0));
        var td = Area<TD>(new Vector2(40, 0));
        td.dialogue = "Ele2";
        Host.Frame();

        void Visit(float x)
        {
            player.transform.position = new Vector3(x, 0);
            Host.Frame();
        }
        // Returns whether entering at x started the named dialogue; visiting 0 first makes each
        // call a fresh entry, the result is taken before Level.Talk closes the dialogue, and
        // closing it leaves the next call starting from a finished state.
        bool Starts(float x, string name)
        {
            Visit(0);
            Visit(x);
            Host.Run(0.5f);
            bool started = !Dialogue.Instance.finish && Shown == Line(name, 0);
            Level.Talk();
            return started;
        }

        Assert.False(talk.eButton.activeSelf);
        Visit(10);
        Assert.True(talk.eButton.activeSelf);
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.False(Dialogue.Instance.finish);
        Level.Talk();
        Visit(0);
        Assert.False(talk.eButton.activeSelf);

        Assert.True(Starts(20, "1T1"));
        // A second entry into T1 must not restart 1T1, while T2 starts 1T2 again on each entry.
        Assert.False(Starts(20, "1T1"));
        Assert.True(Starts(30, "1T2"));
        Assert.True(Starts(30, "1T2"));
        Assert.True(Starts(40, "Ele2"));
        Assert.False(Starts(40, "Ele2"));
    }

    /// <summary>
    /// Joins the text of each mission row, in child order, with "|", so a whole list compares as
    /// one string; each row needs a TextMeshProUGUI somewhere below it.
    /// </summary>
    static string Missions(MissionManager missions) => string.Join("|",
        Enumerable.Range(0, missions.transform.childCount).Select(i => missions.transform.GetChild(i).GetComponentInChildren<TextMeshProUGUI>().text));

    [Fact]
    public void Opening_DialoguesCaptionMissionThenControlBack()
    {
        Level.Ground(new Vector2(0, -5), 20);
        var player = Level.Player(Vector2.zero);
        Level.DialogueUI().finish = false;
        var missions = Level.Missions();
        var opening = Level.Opening(player);
        var rb = player.GetComponent<Rigidbody2D>();
        Host.Frame();
        // While the opening runs, the HP object is hidden and the player cannot move.
        Assert.False(opening.hp.activeSelf || player.canMove);
        Host.Run(0.5f);
        Assert.Equal(Line("Dialogue1", 0), Shown);
        Level.Talk();
        // Closing the first dialogue should lead on its own to dialogue2, with gravity held at
        // zero in between.
        Assert.True(Host.RunUntil(() => !Dialogue.Instance.finish, 10));
        Assert.Equal(0f, rb.gravityScale);
        Host.Run(0.5f);
        Assert.Equal(Line("dialogue2", 0), Shown);
        Level.Talk();
        // After dialogue2 the opening shows its caption, adds the first mission and reveals the HP
        // object.
        Assert.True(Host.RunUntil(() => missions.transform.childCount == 1, 15));
        Assert.Equal("又过了十多分钟...", opening.text.text);
        Assert.Equal("寻找离开这里的方法...", Missions(missions));
        Assert.True(opening.hp.activeSelf);

        // Next come gravity 0.05, attacks enabled and player audio, then dialogue3; closing it
        // ends the opening, restores gravity 1 and control, and hides the background.
        Assert.True(Host.RunUntil(() => !Dialogue.Instance.finish, 5));
        Assert.Equal(0.05f, rb.gravityScale);
        Assert.True(MagicSystem.canAttack && player.GetComponent<AudioSource>().isPlaying);
        Host.Run(0.5f);
        Assert.Equal(Line("dialogue3", 0), Shown);
        Level.Talk();
        Host.Frame();
        Assert.True(opening.over && player.canMove);
        Assert.Equal(1f, rb.gravityScale);
        Assert.False(opening.backGround.activeSelf);
    }

    [Fact]
    public void Missions_DoorAndClimbLeadToTheLastMission()
    {
        var player = Stage();
        var missions = Level.Missions();
        Host.Frame();
        missions.MissionAdd(1, "寻找离开这里的方法...");
        var block = Level.Add<BoxCollider2D>("Block");
        block.tag = "mission001";
        // The block sits 1.2 units to the right, so a 0.2 s push on Horizontal reaches it;
        // touching the mission001 tag should start Dialogue2 and replace mission 1 with two new
        // missions.
        block.transform.position = new Vector3(1.2f, 0);
        Host.SetAxis("Horizontal", 1);
        Host.Run(0.2f);
        Host.SetAxis("Horizontal", 0);
        Host.Run(0.5f);
        Assert.Equal(Line("Dialogue2", 0), Shown);
        Level.Talk();
        Assert.Equal("任务：与门交谈|任务：往上走", Missions(missions));

        var door = Area<ButtonTest>(new Vector2(-10, 0), 2);
        door.message = new GameObject("Message");
        door.textMeshPro = Level.Add<TextMeshPro>("DoorText");
        var climb = Area<Trigger1>(new Vector2(-20, 0), 2);
        Host.Frame();
        player.transform.position = new Vector3(-10, 0);
        Host.Run(0.04f);
        Assert.True(door.message.activeSelf);
        // E at the door sets the door text and removes the door mission, leaving only the climbing
        // mission.
        Host.Press(KeyCode.E);
        Host.Frame();
        Assert.Equal("Make Unity Great Again", door.textMeshPro.text);
        Assert.Equal("任务：往上走", Missions(missions));
        // One more frame is needed before the remaining row has moved up to the manager's own
        // position.
        Host.Frame();
        Assert.Equal(missions.transform.position, missions.transform.GetChild(0).position);

        player.transform.position = new Vector3(-20, 0);
        // Reaching the climbing trigger should start Dialogue3 and leave only the no-missions
        // entry.
        Host.Run(0.1f);
        Host.Run(0.5f);
        Assert.Equal(Line("Dialogue3", 0), Shown);
        Assert.Equal("貌似没有任务了捏", Missions(missions));
    }

    /// <summary>
    /// Adding mission 2 twice keeps the first text, so b is dropped and the list reads a|c;
    /// deleting 2 clears its missionGet flag, and after a frame c sits in the first slot.
    /// </summary>
    [Fact]
    public void Missions_AddTwiceKeepsOneDeleteClearsFlag()
    {
        Stage();
        var missions = Level.Missions();
        Host.Frame();
        missions.MissionAdd(2, "a");
        missions.MissionAdd(2, "b");
        missions.MissionAdd(3, "c");
        Host.Frame();
        Assert.Equal("a|c", Missions(missions));
        missions.MissionDelete(2);
        Host.Frame();
        Assert.False(missions.missionGet[2]);
        Assert.Equal(missions.transform.position, missions.transform.GetChild(0).position);
    }

    [Fact]
    public void Ending_FadesSwitchesMusicAndLoadsSceneZero()
    {
        var player = Stage();
        bool loaded = false;
        Host.RegisterScene(0, () => loaded = true);
        var last = Area<LastTrigger>(new Vector2(10, 0), 2);
        last.pannel = Level.Add<UnityEngine.UI.Image>("Panel");
        last.stop = Level.Add<AudioSource>("Stop");
        last.last = Level.Add<AudioSource>("Last");
        // Both sources get a clip so that Play and isPlaying have something to act on; stop is
        // playing before the trigger so the test can see it being stopped.
        last.stop.clip = last.last.clip = new AudioClip("music", 60);
        last.hp = new GameObject("HP");
        Host.Frame();
        last.stop.Play();
        player.transform.position = new Vector3(10, 0);
        Host.Frame();
        Host.Run(0.5f);
        Assert.Equal(Line("DialogueLast", 0), Shown);
        Level.Talk();
        Host.Run(0.5f);
        // After DialogueLast closes, HP and the stop track are switched off, the panel fades in
        // with the last track, and DialogueLast2 starts; scene 0 loads only once that second
        // dialogue is closed.
        Assert.False(last.hp.activeSelf || last.stop.isPlaying || last.stop.gameObject.activeSelf);
        Assert.True(last.pannel.gameObject.activeSelf && last.last.isPlaying);
        Assert.Equal(Line("DialogueLast2", 0), Shown);
        Assert.True(last.pannel.canvasRenderer.GetAlpha() > 0);
        Assert.False(loaded);
        Level.Talk();
        Host.Frame();
        Assert.True(loaded);
    }

    [Fact]
    public void QuestionBox_ClickAddsThePointOnce()
    {
        var camera = Level.Camera();
        var player = Stage();
        var bottom = Area<AskBottom>(new Vector2(0, 0), 2);
        var ask = Level.Add<AskBox>("AskBox");
        ask.bottom = bottom.gameObject;
        ask.box = new GameObject("Box");
        ask.question = Level.Add<TextMesh>("Q", ask.box);
        ask.a1 = Level.Add<TextMesh>("A1", ask.box);
        ask.a2 = Level.Add<TextMesh>("A2", ask.box);
        ask.a3 = Level.Add<TextMesh>("A3", ask.box);
        ask.getText = Level.Add<TextMesh>("Get");
        for (int i = 0; i < 3; i++)
        {
            var answer = Level.Add<AskAnswer>("Answer" + i, ask.box);
            // Answers sit at x -3, 0 and 3 with y 3, each with a collider so the mouse can hit it;
            // answer i pays pointType[i].
            answer.transform.position = new Vector3(i * 3 - 3, 3);
            answer.gameObject.AddComponent<BoxCollider2D>();
            ask.selectList.Add(answer);
        }
        ask.pointType.AddRange(new[] { Point.bravePoint, Point.blessPoint, Point.soberPoint });
        ask.strQuestion = "你相信什么？";
        // The player stands away from AskBottom first, so the box stays hidden until the player
        // moves onto it.
        player.transform.position = new Vector3(20, 0);
        Host.Run(0.1f);
        Assert.False(ask.box.activeSelf);
        player.transform.position = Vector3.zero;
        Host.Run(0.1f);
        Assert.True(ask.box.activeSelf);
        Assert.Equal("你相信什么？", ask.question.text);

        // Hovering answer 1 at (0, 3) scales it to 1.2 in y; clicking it adds one blessPoint, so
        // stats of 2, 2, 2 become 2, 3, 2.
        Host.SetMouse(camera.WorldToScreenPoint(new Vector3(0, 3)));
        Host.Frame();
        Assert.Equal(1.2f, ask.selectList[1].transform.localScale.y);
        Host.Press(KeyCode.Mouse0);
        Host.Run(0.1f);
        Assert.Equal((2, 3, 2), (player.bravePoint, player.blessPoint, player.soberPoint));
        Assert.Equal("祝福值  + 1", ask.getText.text);
        Assert.True(ask.getText.gameObject.activeSelf);
        Assert.False(ask.box.activeSelf);
        // A second click after the box has closed must not pay again, so blessPoint stays 3.
        Host.Press(KeyCode.Mouse0);
        Host.Run(0.1f);
        Assert.Equal(3, player.blessPoint);
    }

    /// <summary>
    /// bravePoint set to 5 here must appear on the player built in scene 1; two frames are run
    /// because the load is asynchronous, and Keep must survive it while DialogueCanvas does not.
    /// </summary>
    [Fact]
    public void Stats_CarryToTheNextSceneAndDontkillSurvives()
    {
        var player = Stage();
        Level.Add<Dontkill>("Keep");
        Player next = null;
        Host.RegisterScene(1, () => next = Level.Player(Vector2.zero));
        Host.Frame();
        player.bravePoint = 5;
        SceneManager.LoadSceneAsync(1);
        Host.Frame();
        Host.Frame();
        Assert.Equal(5, next.bravePoint);
        Assert.NotNull(GameObject.Find("Keep"));
        Assert.Null(GameObject.Find("DialogueCanvas"));
    }
}
