/*
 * Element i-1 is the door of floor i. When the elevator stops at floor 2, door 1 is hidden, and
 * while the floor is below 4 every other door is shown.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 应挂载在所有楼层门的父对象上
/// </summary>
public class SafeDoor : MonoBehaviour
{
    public ElevatorSystem elevatorSystem;

    //装载所有托盘
    public List<GameObject> safeGroup = new List<GameObject>();

    // Update is called once per frame
    void Update()
    {
        for (int i = 1; i <= safeGroup.Count; i++)
        {
            if (elevatorSystem.floor == i && elevatorSystem.stop)
            {
                safeGroup[i - 1].SetActive(false);
            }
            else if (elevatorSystem.floor < 4)
            {
                safeGroup[i - 1].SetActive(true);
            }
        }
    }
}
