/*
 * An item cell that sits either in the backpack grid or in a device slot grid, and moves its item
 * to the other side when clicked. The 1-based SwitchManager.switchID chooses the SwitchSOB slot. A
 * successful move destroys this cell after BackpackManager or SwitchManager builds a new one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//物品单位格
public class Backpack_Cell : MonoBehaviour
{
    public BackpackSOB_Item sobCell;    //物品数据
    public BackpackSOB_Inventory inventory; //背包数据
    public Image image; //物品图片
    public List<SwitchSOB> switchSOB = new List<SwitchSOB>();   //装置背包
    public string info = "";    //文本


    public void OnMouseEnter()
    {
        //文本
        BackpackManager.instance.text.text = info;
    }

    /// <summary>
    /// 检测鼠标右键
    /// </summary>
    public void DestroyItem()
    {
        Input.GetKeyDown(KeyCode.Mouse1);
    }

    //背包或道具栏切换自身
    public void ItemTransform()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            AddNewItem();//把道具放入装置背包
        }
    }

    //同步背包与道具栏
    public void AddNewItem()
    {
        //当前所用装置背包序号
        if(SwitchManager.switchID != 0)
        {
            // If the item is not in the inventory, this cell sits in a device slot, so the item
            // goes back to the backpack. If the item is in the inventory and the slot already
            // holds something, nothing happens.
            if (!inventory.itemList.Contains(sobCell))
            {
                // 背包中没有就放进去
                inventory.itemList.Add(sobCell);

                //生成背包物品
                BackpackManager.CreateItem(sobCell);

                //装置背包物品数据重置
                this.switchSOB[SwitchManager.switchID - 1].item = null;

                //销毁当前道具UI
                Destroy(gameObject);
            }
            else if (this.switchSOB[SwitchManager.switchID - 1].item == null)
            {
                this.switchSOB[SwitchManager.switchID - 1].item = sobCell;//道具拷贝

                inventory.itemList.Remove(sobCell);

                //生成道具
                SwitchManager.CreateItem(sobCell);
                //销毁物品UI
                Destroy(gameObject);
            }
        }
    }
}
