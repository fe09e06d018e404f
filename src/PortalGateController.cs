/*
 * Paired teleport gate. Staying in one gate for stayTime seconds moves the player to the linked
 * gate, which cannot send them back until they leave it. Linking one gate in the inspector links
 * both.
 */
using UnityEngine;

public class PortalGateController : MonoBehaviour
{   
    [HideInInspector]
    public bool canteleport = true;//传送状态检查器
    public PortalGateController linkTo;

    [Header("传送的时间")]
    public float stayTime;//停留时间
    private float stayTimer;//停留计时器

    private void Awake()
    {
        // Also moves the partner gate under this gate's parent.
        if (linkTo != null)
        {
            linkTo.transform.parent = transform.parent;
            linkTo.linkTo = this;

        }
    }

    /// <summary>
    /// 传送触发器判定(完成碰撞则处理)
    /// </summary>
    /// <param name="collision"></param>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player"))
            return;

        //启用传送，计时
        if (canteleport ==true )
        {
            // With a stayTime of 1, this takes about one second of contact. The timer is not
            // cleared when the player leaves, so partial stays add up.
            stayTimer += Time.deltaTime;
            Debug.Log("传送中");
        }
        //停留时间足够则传送，停留计时重置
        if (stayTimer >= stayTime)
                    {
                    // Blocking the partner stops the player, now standing in it, from being sent
                    // straight back. The partner's exit handler clears the block.
                    linkTo.canteleport = false;   
                        collision.transform.position = linkTo.transform.position;
                        stayTimer = 0;
                    }
    }
    
    //退出Trigger再开启
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.CompareTag("Player"))
            return;
        // The player leaving re-enables teleporting.
        canteleport = true;
            
    }
}
