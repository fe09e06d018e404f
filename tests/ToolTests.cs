/*
 * Checks small tool scripts directly: the pool's spawn area and counts, a help toggle, and a
 * dropdown readout; where there is no input path, the tests call handler methods such as
 * OnMouseDown and OnButtonClick themselves.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class ToolTests : GameTest
{
    [Fact]
    public void Pool_SpawnsInsideTheRectangleKeepsAboutSixAndHoverGrows()
    {
        var camera = Level.Camera();
        var square = new GameObject("Square");
        square.AddComponent<SquareTest>();
        square.AddComponent<BoxCollider2D>();
        // Registering the square as a prefab gives the pool something to instantiate.
        Host.Prefab(square);
        var pool = Level.Add<Pool>("Pool");
        pool.objectA = square;
        pool.creatR = new GameObject("R").transform;
        pool.creatR.position = new Vector3(4, 3);
        pool.creatL = new GameObject("L").transform;
        pool.creatL.position = new Vector3(-4, -3);
        Host.Run(5);
        Assert.InRange(pool.countActive, 5, 6);
        Assert.Equal(pool.countAll, pool.countActive + pool.countInactive);
        var active = Enumerable.Range(0, pool.transform.childCount).Select(pool.transform.GetChild).Where(t => t.gameObject.activeSelf).ToList();
        // The spawn corners are L (-4, -3) and R (4, 3), so every active child must satisfy |x| <=
        // 4 and |y| <= 3; after 5 s the pool keeps 5 or 6 active, and countAll must equal active
        // plus inactive.
        Assert.All(active, t => Assert.True(Mathf.Abs(t.position.x) <= 4 && Mathf.Abs(t.position.y) <= 3));

        var hovered = active.First();
        Host.SetMouse(camera.WorldToScreenPoint(hovered.position));
        Host.Frame();
        Assert.Equal(1.2f, hovered.localScale.x);
    }

    [Fact]
    public void HelpButton_StartsHiddenAndEachClickToggles()
    {
        var help = Level.Add<HelpButton>("Help");
        help.helpText = new GameObject("HelpText");
        Host.Frame();
        Assert.False(help.helpText.activeSelf);
        help.OnMouseDown();
        Assert.True(help.helpText.activeSelf);
        help.OnMouseDown();
        Assert.False(help.helpText.activeSelf);
    }

    [Fact]
    public void Dropdown_ShowsBothValuesOrAsksForASelection()
    {
        var sample = Level.Add<DropdownSample>("Sample");
        var text = Level.Text("Text", null);
        var plain = Level.Add<TMP_Dropdown>("Plain");
        var withPlaceholder = Level.Add<TMP_Dropdown>("WithPlaceholder");
        // Set assigns the sample's fields by name before the click handler reads them.
        Set(sample, "text", text);
        Set(sample, "dropdownWithoutPlaceholder", plain);
        Set(sample, "dropdownWithPlaceholder", withPlaceholder);
        plain.value = 1;
        withPlaceholder.value = 2;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n1 - 2", text.text);
        // A value of -1 on the placeholder dropdown means nothing is selected, so the error text
        // replaces the values.
        withPlaceholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }
}
