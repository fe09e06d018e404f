/*
 * Makes one hoverable, clickable answer tile. Each frame a zero-length raycast at the mouse's
 * world position tests whether this object's collider is under the cursor, and enlarges the tile
 * to 5.4 by 1.2 while it is (5 by 1 otherwise). A left click there sets flag, which nothing here
 * clears.
 */
using UnityEngine;
public class AskAnswer : MonoBehaviour
{
    //是否被选中
    public bool flag;
    //被选中的话就可以输出信号了
    void Update()
    {
        MouseSelect();
    }

    void MouseSelect()
    {
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        //鼠标进入选项位置方块会变大
        if (hit.collider != null && hit.collider.gameObject == this.gameObject)
        {
            this.transform.localScale = new Vector3(5.4f, 1.2f, 1);
        }
        else
        {
            this.transform.localScale = new Vector3(5f, 1f, 1);
        }
        //左点击被选中
        if (Input.GetMouseButtonDown(0) && hit.collider != null && hit.collider.gameObject == this.gameObject)
        {
            flag = true;
        }
    }
}
