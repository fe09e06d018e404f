/*
 * Drives the player controller and the level's movement props through Host frames and timed runs.
 * It covers walking and double jumps, footsteps, the camera and background following the player,
 * the hook, portals, moving and physics tiles, damage, and the grid path finder. Each test builds
 * only the objects it needs with Level and the Area helper, then asserts on positions, velocities
 * and flags after simulated time. The path-finding tests share one Grid builder, which lays a 20
 * by 20 grid of cells over a Map-tagged collider and sets a Rigidbody2D source going toward a
 * target.
 */
using UnityEngine;
using Xunit;

public class MovementTests : GameTest
{
    [Fact]
    public void WalkAndJump_TwoJumpsThenNoThird()
    {
        var player = Stage();
        var rb = player.GetComponent<Rigidbody2D>();
        // Holding the axis at 1 gives a ground speed of 3 after 0.1 s.
        Host.SetAxis("Horizontal", 1);
        Host.Run(0.1f);
        Assert.Equal(3f, rb.velocity.x, 3);
        Assert.True(player.GetComponent<PhysicsCheck>().isGround);

        // Each jump is checked 0.04 s after its press, while the upward speed is still above 7;
        // the third press in the air gives no such boost, so only two jumps are allowed.
        Host.Press(KeyCode.Space);
        Host.Run(0.04f);
        Assert.True(rb.velocity.y > 7);
        Host.Run(0.2f);
        Host.Press(KeyCode.Space);
        Host.Run(0.04f);
        Assert.True(rb.velocity.y > 7);
        Host.Run(0.2f);
        Host.Press(KeyCode.Space);
        Host.Run(0.04f);
        Assert.True(rb.velocity.y < 7);

        // Turning left flips localScale.x to -1.
        Host.SetAxis("Horizontal", -1);
        Host.Run(0.04f);
        Assert.Equal(-1f, player.transform.localScale.x);

        // A scene with no dialogue takes the jump too.
        Fresh();
        Level.Ground(new Vector2(0, -1.5f), 60);
        rb = Level.Player(Vector2.zero).GetComponent<Rigidbody2D>();
        Host.Run(0.1f);
        Host.Press(KeyCode.Space);
        Host.Run(0.04f);
        Assert.True(rb.velocity.y > 7);
    }

    [Fact]
    public void Footsteps_AtMostEveryTimeTarget_NoneWhileLocked()
    {
        var player = Stage();
        var feet = player.gameObject.AddComponent<FootSound>();
        var source = player.gameObject.AddComponent<AudioSource>();
        // With a 0.1-second clip and timeTarget 0.5, 100 walking frames start exactly three steps.
        feet.footSound.Add(new AudioClip("step", 0.1f));
        feet.timeTarget = 0.5f;
        Host.SetAxis("Horizontal", 1);
        int steps = 0;
        bool was = false;
        // steps counts only the frames in which the source starts playing, so one clip spanning
        // several frames counts once.
        for (int i = 0; i < 100; i++)
        {
            Host.Frame();
            if (source.isPlaying && !was) steps++;
            was = source.isPlaying;
        }
        Assert.Equal(3, steps);

        // Locking movement stops new steps even though the axis is still held.
        player.canMove = false;
        Host.Run(1);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void CameraAndBackgroundFollowThePlayer()
    {
        var player = Stage();
        // After 0.1 s the camera sits 5.863562 to the right of the player at y -1.07759, and the
        // background sits at the player's position raised by its height of 2.
        var camera = Level.Camera().gameObject.AddComponent<CameraWithWater>();
        camera.player = player.gameObject;
        var back = Level.Add<BackGroundPos>("BackGround");
        back.height = 2;
        player.transform.position = new Vector3(4, 3);
        Host.Run(0.1f);
        var p = player.transform.position;
        Assert.Equal(new Vector3(p.x + 5.863562f, -1.07759f, p.z), camera.transform.position);
        Assert.Equal(new Vector3(p.x, p.y + 2), back.transform.position);
    }

    [Fact]
    public void Hook_SpaceLinksInsideBoxAndCutsAgain()
    {
        var player = Stage();
        var hook = Level.Add<SpringJoint2D>("Hook");
        hook.transform.position = new Vector3(0, 5);
        var line = hook.gameObject.AddComponent<LineRenderer>();
        var tile = hook.gameObject.AddComponent<HookTileController>();
        // The size-3 hook box around the origin contains the player, which sets inHookeZoom.
        tile.frequency = 2;
        var box = Area<HookBox>(Vector2.zero, 3);
        tile.hookBoxes.Add(box);
        Host.Run(0.1f);
        Assert.True(tile.inHookeZoom);

        // Space inside the zone joins the player's body to the spring and puts the line's end at
        // the player; a second Space cuts the joint.
        Host.Press(KeyCode.Space);
        Host.Run(0.1f);
        Assert.Same(player.GetComponent<Rigidbody2D>(), hook.connectedBody);
        Assert.Equal(player.transform.position, line.GetPosition(1));

        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Null(hook.connectedBody);

        // HookBoxesCheck then drops the destroyed box, which leaves hookBoxes empty.
        Object.Destroy(box.gameObject);
        tile.HookBoxesCheck();
        Assert.Empty(tile.hookBoxes);
    }

    [Fact]
    public void Portal_MovesAfterStayTime_PartnerDoesNotSendBack()
    {
        var player = Stage();
        var a = Area<PortalGateController>(new Vector2(0, 0), 2);
        var b = Area<PortalGateController>(new Vector2(10, 0), 2);
        // Only a links to b. b's canteleport is false after the arrival, so the player is not sent
        // back.
        a.linkTo = b;
        a.stayTime = b.stayTime = 0.5f;
        // 0.4 s is under the 0.5 s stay time, so the player is still at 0; by 0.6 s the player is
        // at 10.
        Host.Run(0.4f);
        Assert.Equal(0f, player.transform.position.x, 2);
        Host.Run(0.2f);
        Assert.Equal(10f, player.transform.position.x, 2);
        Host.Run(1);
        Assert.Equal(10f, player.transform.position.x, 2);
        Assert.False(b.canteleport);
    }

    [Fact]
    public void MovingPlatform_GoesWaitsAndComesBack()
    {
        // At speed 2 the tile reaches x 1 after 0.5 s and x 2 after 1 s. It waits 0.5 s, then is
        // back at 0 by 2.6 s.
        var tile = Level.Add<MoveTileController>("Platform");
        tile.toPOS = new GameObject("To").transform;
        tile.toPOS.SetParent(tile.transform);
        tile.toPOS.position = new Vector3(2, 0);
        tile.speed = 2;
        tile.stayTime = 0.5f;
        Host.Run(0.5f);
        Assert.Equal(1f, tile.transform.position.x, 1);
        Host.Run(0.8f);
        Assert.Equal(new Vector3(2, 0), tile.transform.position);
        // toPOS is a child of the tile yet stays at x 2 while the tile moves, so it is not carried
        // along as a target.
        Assert.Equal(new Vector3(2, 0), tile.toPOS.position);
        Host.Run(1.3f);
        Assert.Equal(new Vector3(0, 0), tile.transform.position);
    }

    [Fact]
    public void PhysicsTile_GetsItsOwnMaterial()
    {
        // The shared material keeps its friction of 0.4; the tile puts in a new material that
        // holds its own friction and bounciness.
        var shared = new PhysicsMaterial2D("Tile");
        var rb = Level.Add<Rigidbody2D>("Tile");
        rb.sharedMaterial = shared;
        var tile = rb.gameObject.AddComponent<PhysicsTileController>();
        tile.friction = 0;
        tile.bounciness = 0.9f;
        Host.Frame();
        Assert.NotSame(shared, rb.sharedMaterial);
        Assert.Equal((0f, 0.9f), (rb.sharedMaterial.friction, rb.sharedMaterial.bounciness));
        Assert.Equal((0.4f, 0f), (shared.friction, shared.bounciness));
    }

    [Fact]
    public void Damage_KnocksBackAwayFromAttackerThenDies()
    {
        var player = Stage();
        var character = player.gameObject.AddComponent<Character>();
        character.maxHealth = 10;
        // The size-8 attack area at x 1 covers the player from the right, so the knockback pushes
        // left.
        var attack = Area<Attack>(new Vector2(1, 0), 8);
        attack.damage = 3;
        Host.Frame();
        Host.Frame();
        // Two frames in, one hit of 3 has landed, taking 10 down to 7.
        Assert.Equal(7, character.currentHealth);
        Assert.True(player.isHurt);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.x < 0);
        // 7 cannot reach exactly 0 in steps of 3, so the asserted 0 shows that health stops at 0.
        Host.Run(0.1f);
        Assert.Equal(0, character.currentHealth);
        Assert.True(player.isDead);

        player.isAttack = true;
        // Leaving the animator state through AttackFinish clears isAttack.
        ScriptableObject.CreateInstance<AttackFinish>().OnStateExit(player.gameObject.AddComponent<Animator>(), default, 0);
        Assert.False(player.isAttack);
    }

    static (GridCreate grid, Astar astar, Rigidbody2D source) Grid(Vector2 source, Vector2 target)
    {
        // Each cell prefab has a SpriteRenderer for its colour and a GridSet that holds its cost
        // and flag.
        var cell = new GameObject("Cell");
        cell.AddComponent<SpriteRenderer>();
        cell.AddComponent<GridSet>();
        Host.Prefab(cell);
        var grid = Level.Add<GridCreate>("Grid");
        grid.gridPrefab = cell;
        grid.gridObject = grid.gameObject;
        grid.widght = grid.height = 20;
        var map = Level.Add<BoxCollider2D>("Map");
        // The Map-tagged collider at (1, -1) is the obstacle the grid reads.
        map.tag = "Map";
        map.transform.position = new Vector3(1, -1);
        var astar = grid.gameObject.AddComponent<Astar>();
        astar.sourceObject = Level.Add<Rigidbody2D>("Source").gameObject;
        astar.sourceObject.AddComponent<SpriteRenderer>();
        astar.sourceObject.transform.position = source;
        // Without gravity, only the path finder moves the source.
        astar.sourceObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        astar.Target = new GameObject("Target");
        astar.Target.transform.position = target;
        astar.textMeshProUGUI = Level.Text("Debug", null);
        return (grid, astar, astar.sourceObject.GetComponent<Rigidbody2D>());
    }

    [Fact]
    public void PathFinding_CostsColoursAndWalkTowardTarget()
    {
        // A player is placed far off the grid; the jump test compares against its jumpForce.
        Level.Player(new Vector2(100, 100));
        var (grid, astar, source) = Grid(new Vector2(-5, 1), new Vector2(7, 1));
        Host.Run(0.3f);
        GridSet At(int x, int y) => grid.gridArray[x, y].GetComponent<GridSet>();
        // After 0.3 s, cell (5, 4) costs 10000 and is red, (5, 5) costs 1 and is green, (5, 3) to
        // (5, 1) cost 18, and (5, 0) costs 10.
        Assert.Equal((10000, Color.red), (At(5, 4).cost, At(5, 4).GetComponent<SpriteRenderer>().color));
        Assert.Equal((1, Color.green), (At(5, 5).cost, At(5, 5).GetComponent<SpriteRenderer>().color));
        Assert.All(new[] { At(5, 3), At(5, 2), At(5, 1) }, g => Assert.Equal(18, g.cost));
        Assert.Equal(10, At(5, 0).cost);

        // The source moves right at 3 toward the target at x 7, and the debug text prints cell
        // coordinates to two decimals.
        Assert.Equal(3f, source.velocity.x, 3);
        Assert.True(source.transform.position.x > -5);
        Assert.Contains("(8.00, 5.00)", astar.textMeshProUGUI.text);
        Assert.Contains("(2.00, 5.00)", astar.textMeshProUGUI.text);

        // A source that enters the next cell on its first step leaves no cell flagged behind.
        Fresh();
        Level.Player(new Vector2(100, 100));
        (grid, _, _) = Grid(new Vector2(-3.52f, 1), new Vector2(7, 1));
        Host.Run(0.3f);
        Assert.Equal((false, Color.white), (At(1, 5).flag, At(1, 5).GetComponent<SpriteRenderer>().color));
    }

    [Fact]
    public void PathFinding_BlockedStepsWidenTheSearchNoFurtherThanTheGridEdge()
    {
        Level.Player(new Vector2(100, 100));
        var wall = Level.Add<BoxCollider2D>("Map");
        wall.tag = "Map";
        // A wall 10.5 tall at x -5 stands between the source and the low target at (7, -7); the
        // search ends at direction 8 with the source standing still.
        wall.transform.position = new Vector3(-5, 2);
        wall.size = new Vector2(1, 10.5f);
        var (_, astar, source) = Grid(new Vector2(-7, 1), new Vector2(7, -7));
        Host.Run(0.3f);
        Assert.Contains("当前选择方向: 8", astar.textMeshProUGUI.text);
        Assert.Equal(Vector2.zero, source.velocity);
    }

    [Fact]
    public void PathFinding_JumpsWhenTheBestStepIsUp()
    {
        var player = Level.Player(new Vector2(100, 100));
        // A target straight above at (-5, 9) makes up the best step, so the source jumps at the
        // player's jumpForce with no sideways speed.
        var (_, _, source) = Grid(new Vector2(-5, 1), new Vector2(-5, 9));
        Host.Run(0.1f);
        Assert.Equal(player.jumpForce, source.velocity.y, 3);
        Assert.Equal(0f, source.velocity.x);
    }
}
