/*
 * Each frame, drives a Rigidbody2D elevator vertically toward the stored y of the selected floor,
 * halts inside a buffer band, and shows floorFast on a TextMesh. floor is one-based into
 * elevatorPos, and out-of-range values stop the body. Trigger callbacks set a static flag, shared
 * by every instance, for a Player-tagged collider.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElevatorSystem : MonoBehaviour
{

    [Header("目标楼层")]
    [SerializeField]
    public byte floor;
    [Header("每层楼坐标")]
    public List<Vector2> elevatorPos = new();
    [Header("楼层显示")]
    public TextMesh textMesh;
    [Header("电梯速度")]
    float speed = 120;
    [Header("电梯缓冲距离")]
    float bufferDistance = 0.05f;
    private Rigidbody2D rb;
    public bool stop = true;
    [HideInInspector]
    public byte floorFast;

    // 玩家是否在范围内
    public static bool playerStay = false;

    private void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {

        // Floor 0, or a floor above the list count, zeroes velocity instead.
        if (floor >= 1 && floor <= elevatorPos.Count)
        {
            Move(floor - 1);
        }
        else
        {
            rb.velocity = Vector2.zero;
        }

        // floorFast is shown, and this class never writes it.
        textMesh.text = floorFast.ToString();
    }


    //移动到目标楼层坐标处
    private void Move(int floor)
    {
        //一旦到达目标 停止移动

        //缓冲范围
        if (transform.position.y < elevatorPos[floor].y + bufferDistance && transform.position.y > elevatorPos[floor].y - bufferDistance)
        {
            // With target y 3 and buffer 0.05, stopping happens for y strictly between 2.95 and
            // 3.05.
            rb.velocity = Vector2.zero;
            stop = true;
            return;
        }

        //未抵达者向上移动
        if (transform.position.y < elevatorPos[floor].y)
        {
            stop = false;
            // At a 0.02 fixed step this is 120 × 0.02 = 2.4 units per second.
            rb.velocity = new Vector2(0, speed * Time.fixedDeltaTime);
        }
        //未抵达者向下移动
        else if (transform.position.y > elevatorPos[floor].y)
        {
            stop = false;
            rb.velocity = new Vector2(0, -speed * Time.fixedDeltaTime);
        }
    }

    //玩家是否在范围内
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision != null && collision.gameObject.CompareTag("Player"))
        {
            playerStay = true;
            return;
        }

        // Any non-Player entering clears the flag, even with the player still inside.
        playerStay = false;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision != null && collision.gameObject.CompareTag("Player"))
            playerStay = false;
    }

}
