using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, a fixed seed and the game's statics at their start values;
/// scenes are built with the example's Level, as the game's scene files would be.
/// </summary>
public abstract class GameTest
{
    protected GameTest() => Fresh();

    protected static void Fresh()
    {
        Host.Reset();
        UnityEngine.Random.InitState(1);
        SwitchManager.switchID = 0;
        ElevatorSystem.playerStay = false;
        MagicSystem.canAttack = false;
        PlayerProperty.bravePoint = PlayerProperty.blessPoint = PlayerProperty.soberPoint = 2;
    }

    /// <summary>A player standing on the ground at the origin and the dialogue UI, after their first frame.</summary>
    protected static Player Stage()
    {
        Level.Ground(new Vector2(0, -1.5f), 60);
        var player = Level.Player(Vector2.zero);
        Level.DialogueUI();
        Host.Frame();
        return player;
    }

    /// <summary>A trigger area carrying T.</summary>
    protected static T Area<T>(Vector2 at, float size = 1, GameObject parent = null) where T : Component
    {
        var area = Level.Add<T>(typeof(T).Name, parent);
        area.transform.position = at;
        var box = area.gameObject.GetComponent<BoxCollider2D>() ?? area.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(size, size);
        return area;
    }

    /// <summary>Sets a field as the Inspector does, private [SerializeField] ones too.</summary>
    protected static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    protected static string Line(string dialogue, int index) =>
        System.IO.File.ReadAllLines(System.IO.Path.Combine(Application.streamingAssetsPath, dialogue + ".md"))[index][..^3];

    protected static string Shown => Dialogue.Instance.dialogueBox.GetComponent<TMPro.TextMeshProUGUI>().text;
}
