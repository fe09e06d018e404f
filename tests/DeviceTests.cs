/*
 * Tests the backpack, the device slots, the elevator and the bridge on scenes built in code.
 * Static helpers create dice items, slot assets, the backpack and slot UIs, and devices, and each
 * test drives them with Host frames, key presses and timed runs before asserting on the scene. A
 * dice's faces are the ints passed to Item: the roll tests show a normal dice giving floors it
 * does not list and an angle dice giving the span between its two numbers. Some tests set the
 * static SwitchManager.switchID by hand, and GameTest resets it between tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DeviceTests : GameTest
{
    /// <summary>
    /// Name, image and info are fixed, so the hover test can compare the shown text against the
    /// info string; the faces go into diceNum in the order given.
    /// </summary>
    static BackpackSOB_Item Item(itemType type, params int[] faces)
    {
        var item = ScriptableObject.CreateInstance<BackpackSOB_Item>();
        item.itemName = "骰子";
        item.itemImage = new Sprite("dice");
        item.itemInfo = "一颗骰子";
        item.type = type;
        item.diceNum = faces;
        return item;
    }

    /// <summary>
    /// item defaults to null, an empty slot; tests that need a preloaded dice pass it here.
    /// </summary>
    static SwitchSOB Slot(int id, BackpackSOB_Item item = null)
    {
        var slot = ScriptableObject.CreateInstance<SwitchSOB>();
        slot.id = id;
        slot.item = item;
        return slot;
    }

    /// <summary>The backpack UI, the device slot UI and their cell prefab.</summary>
    static (BackpackManager bag, SwitchManager devices) Bag(BackpackSOB_Inventory inventory, SwitchSOB slot)
    {
        // One Backpack_Cell, registered with Host.Prefab, serves as the cell for both UIs; it
        // holds the inventory and the slot, so a clicked cell can move its item between them.
        var cell = new GameObject("Cell").AddComponent<Backpack_Cell>();
        cell.image = cell.gameObject.AddComponent<Image>();
        cell.inventory = inventory;
        cell.switchSOB.Add(slot);
        Host.Prefab(cell.gameObject);
        var bag = Level.Add<BackpackManager>("BackpackManager");
        bag.sobInventory = inventory;
        bag.cellData = cell;
        bag.playerBag = new GameObject("PlayerBag");
        bag.grid = new GameObject("Grid");
        // The grid sits under playerBag, so its cells are hidden along with the bag.
        bag.grid.transform.SetParent(bag.playerBag.transform);
        bag.text = Level.Text("Info", bag.playerBag);
        var devices = Level.Add<SwitchManager>("SwitchManager");
        devices.switchSOB.Add(slot);
        // The slot's cells go under this grid, which the slot test reads back as devices.grid[0].
        devices.grid.Add(new GameObject("SlotGrid"));
        devices.cellData = cell;
        return (bag, devices);
    }

    /// <summary>A device: SwitchLink on the parent, its area (T) as a child.</summary>
    static T Device<T>(SwitchSOB slot, SwitchType type, Vector2 at, ElevatorSystem elevator = null, GameObject bag = null) where T : Component
    {
        // The SwitchLink holds the slot, the device type, the optional elevator and the slot UI
        // node; the trigger area T is its child, which is why the slot test reaches the link
        // through transform.parent.
        var link = Level.Add<SwitchLink>("Device");
        link.switchBag = slot;
        link.switchType = type;
        link.eS = elevator;
        link.switchNode = new GameObject("SlotUI");
        // bagNode stays null unless a bag is passed; the slot test passes playerBag so that
        // opening the bag also shows the slot UI.
        link.bagNode = bag;
        var area = Area<T>(at, 2, link.gameObject);
        // The elevator test checks that this sound plays after R is pressed.
        area.gameObject.AddComponent<AudioSource>().clip = new AudioClip("button", 0.5f);
        return area;
    }

    /// <summary>
    /// Only valid once a grid shows at least one cell, because GetChild(0) needs a child.
    /// </summary>
    static Backpack_Cell CellIn(GameObject grid) => grid.transform.GetChild(0).GetComponent<Backpack_Cell>();

    [Fact]
    public void Backpack_PickUpOpenHoverAndClearAtStart()
    {
        var player = Stage();
        var inventory = ScriptableObject.CreateInstance<BackpackSOB_Inventory>();
        var dice = Item(itemType.NormalDice, 2, 3);
        var slot = Slot(1);
        // This item is in the list before the first frame, and BagClear empties the list at start
        // while also putting the listed dice into the slot.
        inventory.itemList.Add(Item(itemType.AngleDice));
        var (bag, _) = Bag(inventory, slot);
        var clear = Level.Add<BagClear>("BagClear");
        clear.inventory = inventory;
        clear.switchSOB.Add(slot);
        clear.item.Add(dice);
        // The pick-up sits 5 units away, out of the player's reach until the player is moved onto
        // it.
        var pickUp = Area<Backpack_Item_Scene>(new Vector2(5, 0));
        pickUp.thisItem = dice;
        pickUp.backpackInventory = inventory;
        Host.Frame();
        Assert.Empty(inventory.itemList);
        Assert.Same(dice, slot.item);
        Assert.False(bag.playerBag.activeSelf);

        player.transform.position = new Vector3(5, 0);
        Host.Frame();
        Assert.Equal(new[] { dice }, inventory.itemList);
        // Unity's == reports a destroyed object as null, so this passes once the pick-up has been
        // destroyed.
        Assert.True(pickUp == null);
        var cell = CellIn(bag.grid);
        Assert.Equal((dice, dice.itemImage, dice.itemInfo), (cell.sobCell, cell.image.sprite, cell.info));
        // A second AddNewItem with the same dice still leaves a single entry.
        pickUp.AddNewItem();
        Assert.Single(inventory.itemList);

        // B toggles the bag: the first press opens it and the second closes it.
        Host.Press(KeyCode.B);
        Host.Frame();
        Assert.True(bag.playerBag.activeSelf);
        // Hovering a cell writes its info into the bag's text.
        cell.OnMouseEnter();
        Assert.Equal("一颗骰子", bag.text.text);
        Host.Press(KeyCode.B);
        Host.Frame();
        Assert.False(bag.playerBag.activeSelf);
    }

    [Fact]
    public void DeviceSlots_ClickMovesTheItemInAndBack()
    {
        var player = Stage();
        var inventory = ScriptableObject.CreateInstance<BackpackSOB_Inventory>();
        var dice = Item(itemType.NormalDice, 2, 3);
        var slot = Slot(1);
        var (bag, devices) = Bag(inventory, slot);
        var area = Device<SwitchTrigger>(slot, SwitchType.ElevatorController, Vector2.zero, bag: bag.playerBag);
        var slotUi = area.transform.parent.GetComponent<SwitchLink>().switchNode;
        Host.Frame();
        // The dice is added after the first frame and then given a cell through the static
        // CreateItem.
        inventory.itemList.Add(dice);
        BackpackManager.CreateItem(dice);
        Host.Run(0.1f);
        // Standing on the device's area at the origin sets the static switchID to the slot's id,
        // 1; the slot UI stays hidden until the bag opens.
        Assert.Equal(1, SwitchManager.switchID);
        Assert.False(slotUi.activeSelf);
        Host.Press(KeyCode.B);
        Host.Run(0.1f);
        Assert.True(slotUi.activeSelf);

        // Each move holds Mouse0 while ItemTransform runs on a cell, then lets a frame pass.
        // Clicking the backpack cell puts the dice into the empty slot and removes the cell.
        Host.Press(KeyCode.Mouse0);
        CellIn(bag.grid).ItemTransform();
        Host.Frame();
        Assert.Same(dice, slot.item);
        Assert.Empty(inventory.itemList);
        Assert.Equal(0, bag.grid.transform.childCount);

        // Clicking the slot's cell sends the dice back: the slot is empty, the inventory holds the
        // dice again and a new backpack cell shows it.
        Host.Press(KeyCode.Mouse0);
        CellIn(devices.grid[0]).ItemTransform();
        Host.Frame();
        Assert.Null(slot.item);
        Assert.Equal(new[] { dice }, inventory.itemList);
        Assert.Equal(0, devices.grid[0].transform.childCount);
        Assert.Same(dice, CellIn(bag.grid).sobCell);

        // Walking 10 units away resets switchID to 0 and hides the slot UI.
        player.transform.position = new Vector3(10, 0);
        Host.Run(0.1f);
        Assert.Equal(0, SwitchManager.switchID);
        Assert.False(slotUi.activeSelf);
    }

    static (ElevatorSystem elevator, ElevatorManager manager) Elevator(SwitchSOB slot)
    {
        // The elevator is a kinematic trigger body at x = 100, away from the device at the origin,
        // so the player only rides it when moved there.
        var elevator = Level.Add<ElevatorSystem>("Elevator");
        elevator.transform.position = new Vector3(100, 0);
        elevator.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        var box = elevator.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(2, 2);
        elevator.textMesh = Level.Add<TextMesh>("Display");
        // There are six stops 3 units apart, so floor n sits at y = 3 * (n - 1); floor 3, for
        // example, is at y = 6.
        for (int i = 0; i < 6; i++) elevator.elevatorPos.Add(new Vector2(100, 3 * i));
        var manager = Level.Add<ElevatorManager>("ElevatorManager");
        // The manager reads the same slot, so the dice placed in it decides the roll.
        manager.switchSOB.Add(slot);
        manager.elevator = elevator.gameObject;
        return (elevator, manager);
    }

    [Fact]
    public void Elevator_RollsAFloorAndCarriesThePlayerThere()
    {
        var player = Stage();
        // An angle dice listing 2 and 3 keeps the roll within 2..3.
        var slot = Slot(1, Item(itemType.AngleDice, 2, 3));
        var (elevator, _) = Elevator(slot);
        var control = Device<SwitchControl>(slot, SwitchType.ElevatorController, Vector2.zero, elevator);
        var board = Level.Add<GetFloor>("Board");
        board.text = Level.Add<TextMesh>("BoardText");
        board.eS = elevator;
        var doors = Level.Add<SafeDoor>("Doors");
        doors.elevatorSystem = elevator;
        for (int i = 0; i < 3; i++) doors.safeGroup.Add(new GameObject("Door" + (i + 1)));
        Host.Run(0.1f);

        // E on the SwitchControl area rolls. floorFast takes the roll at once and the board shows
        // it, but floor stays 0 until the player boards.
        Host.Press(KeyCode.E);
        Host.Run(0.5f);
        int floor = elevator.floorFast;
        Assert.InRange(floor, 2, 3);
        Assert.Equal(floor.ToString(), board.text.text);
        Assert.Equal(Line("Ele" + floor, 0), Shown);
        Level.Talk();
        Host.Run(1);
        Assert.Equal(0, elevator.floor);

        var rb = player.GetComponent<Rigidbody2D>();
        // With gravity off, the player stays inside the trigger box while the elevator moves.
        rb.gravityScale = 0;
        player.transform.position = elevator.transform.position;
        Host.Run(0.6f);
        Assert.Equal(floor, elevator.floor);
        // Once the player is inside, floor takes the rolled value and the body rises at 2.4 units
        // per second until stop is set.
        Assert.Equal(2.4f, elevator.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.True(Host.RunUntil(() => elevator.stop, 5));
        Assert.Equal(3 * (floor - 1), elevator.transform.position.y, 1);
        // Door n is hidden only on floor n, so a roll of 2 leaves the doors active, hidden,
        // active.
        Assert.Equal(new[] { floor != 1, floor != 2, floor != 3 }, doors.safeGroup.Select(d => d.activeSelf));

        player.transform.position = Vector3.zero;
        Host.Run(0.1f);
        Host.Press(KeyCode.R);
        Host.Run(0.5f);
        Assert.Equal((1, 1), (elevator.floor, elevator.floorFast));
        Assert.Equal(Line("Ele5", 0), Shown);
        Assert.True(control.GetComponent<AudioSource>().isPlaying);
        Assert.True(Host.RunUntil(() => elevator.stop && elevator.transform.position.y < 0.1f, 5));
    }

    [Fact]
    public void ElevatorRolls_NormalDrawsTheMissingFaces_AngleTheListedSpan()
    {
        Stage();
        // Rolls builds a new elevator around the item and records floorFast over 200 RunElevator
        // calls.
        HashSet<int> Rolls(BackpackSOB_Item item)
        {
            var slot = Slot(1, item);
            var (elevator, manager) = Elevator(slot);
            Host.Frame();
            // RunElevator only rolls while switchID is set, so it is set by hand here instead of
            // by standing on a device.
            SwitchManager.switchID = 1;
            var seen = new HashSet<int>();
            for (int i = 0; i < 200; i++)
            {
                manager.RunElevator(0.5f);
                seen.Add(elevator.floorFast);
            }
            return seen;
        }
        // A normal dice draws among the faces it does not list: faces 1 and 2 leave 3 to 6, and
        // faces 2 and 3 leave 1, 4, 5 and 6.
        Assert.Equal(new HashSet<int> { 3, 4, 5, 6 }, Rolls(Item(itemType.NormalDice, 1, 2)));
        Assert.Equal(new HashSet<int> { 1, 4, 5, 6 }, Rolls(Item(itemType.NormalDice, 2, 3)));
        // An angle dice draws from its first to its second number inclusive, so 3 and 5 give 3, 4
        // or 5.
        Assert.Equal(new HashSet<int> { 3, 4, 5 }, Rolls(Item(itemType.AngleDice, 3, 5)));

        // With switchID at 0 the call does nothing, and floorFast keeps its start value of 0.
        SwitchManager.switchID = 0;
        var none = Elevator(Slot(1, Item(itemType.AngleDice, 4, 4)));
        none.manager.RunElevator(0.5f);
        Assert.Equal(0, none.elevator.floorFast);
    }

    [Fact]
    public void Bridge_ShowsAsManyBlocksAsTheRoll()
    {
        Stage();
        var slot = Slot(1, Item(itemType.AngleDice, 3, 5));
        var (_, manager) = Elevator(slot);
        // brige holds six blocks, and the roll decides how many of the leading ones are shown.
        for (int i = 0; i < 6; i++) manager.brige.Add(new GameObject("Block" + i));
        Device<SwitchControl>(slot, SwitchType.BridgeController, Vector2.zero);
        Host.Run(0.1f);
        Assert.All(manager.brige, b => Assert.False(b.activeSelf));
        Host.Press(KeyCode.E);
        Host.Run(0.5f);
        int shown = manager.brige.Count(b => b.activeSelf);
        Assert.InRange(shown, 3, 5);
        Assert.All(manager.brige.Take(shown), b => Assert.True(b.activeSelf));
        Assert.Equal(Line("Ele6", 0), Shown);

        // A normal dice lays only as many blocks as a face it does not list.
        slot.item = Item(itemType.NormalDice, 2, 3);
        var lengths = new HashSet<int>();
        for (int i = 0; i < 100; i++)
        {
            // All blocks are hidden before each RunBridge, so each count reflects one roll alone.
            manager.brige.ForEach(b => b.SetActive(false));
            manager.RunBridge();
            lengths.Add(manager.brige.Count(b => b.activeSelf));
        }
        Assert.Equal(new HashSet<int> { 1, 4, 5, 6 }, lengths);
    }
}
