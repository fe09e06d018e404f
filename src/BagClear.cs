/*
 * On scene start, empties the shared backpack inventory and refills each device slot with the item
 * at the same index, so item needs at least as many entries as switchSOB.
 */
using System.Collections.Generic;
using UnityEngine;

public class BagClear : MonoBehaviour
{
    public List<SwitchSOB> switchSOB = new List<SwitchSOB>();   //装置背包
    public List<BackpackSOB_Item> item = new List<BackpackSOB_Item>();
    public BackpackSOB_Inventory inventory;

    //场景加载时清空背包并重置装置背包物品
    private void Start()
    {
        inventory.itemList.Clear();
        for (int i = 0; i < switchSOB.Count; i++)
        {
            switchSOB[i].item = item[i];
        }
    }
}
