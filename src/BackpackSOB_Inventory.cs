/*
 * Asset listing the items of a scene backpack, created from the asset menu.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New BackpackInventory", menuName = "场景背包")]
public class BackpackSOB_Inventory : ScriptableObject
{
    public List<BackpackSOB_Item> itemList = new List<BackpackSOB_Item>();
}
