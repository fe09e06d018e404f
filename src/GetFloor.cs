/*
 * Each frame, writes the elevator's displayed floor, floorFast, into a text mesh.
 */
using UnityEngine;

/// <summary>
/// 应当挂载在楼层显示板上
/// </summary>
public class GetFloor : MonoBehaviour
{
    public TextMesh text;
    public ElevatorSystem eS;

    void Start()
    {
    }

    void Update()
    {
        text.text = eS.floorFast.ToString();
    }
}
