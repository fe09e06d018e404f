/*
 * Grappling point. Pressing Space while the player is inside a registered HookBox connects the
 * player's Rigidbody2D to this object's SpringJoint2D, and pressing it again releases the player.
 * A LineRenderer draws the rope from here to the player while hooked. HookBox triggers keep
 * inHookeZoom up to date.
 */
using System.Collections.Generic;
using UnityEngine;

public class HookTileController : MonoBehaviour
{
    //脚本中的component参数
    private SpringJoint2D springJoint;
    private LineRenderer line;

    //钩锁数值调整相关
    [Header("弹力频率")]
    public float frequency;

    //钩锁布尔值
    private bool isHooked;
    /// <summary>
    /// Written by the HookBox triggers and read in CheckLink.
    /// </summary>
    public bool inHookeZoom;

    [Header("可触发钩锁的检测区域")]
    public List<HookBox> hookBoxes= new List<HookBox>();

    
    private void Awake()
    {
        //获取Component
        springJoint = GetComponent<SpringJoint2D>();
        line = GetComponent<LineRenderer>();
        
      
        //初始化钩锁线的位置
        line.SetPosition(0, transform.position);
        springJoint.frequency = frequency;

        // Each box gets a reference back to this controller and is moved under this object's
        // parent.
        for (int i = 0; i < hookBoxes.Count; i++)
        {
            hookBoxes[i].hook = this;
            hookBoxes[i].transform.SetParent(transform.parent);
        }
        
    }

    //每帧检查
    private void Update()
    {
        Drawline();
        // The line is drawn before input is checked, so a link made this frame appears on the next
        // frame.
        CheckLink();
    }

    /// <summary>
    /// 检查钩锁的状态
    /// </summary>
    void CheckLink()
    {
        //按下空格以触发钩锁
        if (Input.GetKeyDown(KeyCode.Space))
        {
            //如果已钩在Player上,松开钩锁
            if (isHooked)
            {
                // Returning here means one press never both cuts and re-links.
                CutLink();
                return;
            }

            //如果还没钩上,就钩上Player
            if (inHookeZoom)
            {
                // Player reads the same Space press for its jump.
                Link();
            }
        }
    }

    /// <summary>
    /// 绘制钩锁的线
    /// </summary>
    void Drawline()
    {
        //如果连上Player
        if (isHooked)
        {
            // While hooked, the rope ends at the player. Otherwise both ends sit on this object
            // and the line has zero length.
            line.SetPosition(1,Player.Instance.transform.position);
            return;
        }   
        else            
        line.SetPosition(1, transform.position);
    }
    /// <summary>
    /// 关闭Player关节链接
    /// </summary>
    void CutLink()
    {
        springJoint.connectedBody = null;
        isHooked = false;
    }

    /// <summary>
    /// 开启Player关节链接
    /// </summary>
    void Link()
    {
        springJoint.connectedBody = Player.Instance.GetComponent<Rigidbody2D>();
        isHooked = true;
    }

    /// <summary>
    /// Drops destroyed boxes, since Unity's null check is true for destroyed objects. The i--
    /// rechecks the index the next box slid into: for [A, null, B], B moves to index 1 and is
    /// checked there.
    /// </summary>
    public void HookBoxesCheck()
    {
        for (int i = 0; i < hookBoxes.Count; i++)
        {
          if (hookBoxes[i]==null)
          {
            hookBoxes.RemoveAt(i);
            i--;
          }
        }

    }
}
