/*
 * Asset for one device slot: the item it holds and its 1-based id.
 */
using UnityEngine;

//装置背包
[CreateAssetMenu(fileName = "New SwitchSOB", menuName = "装置背包")]
public class SwitchSOB : ScriptableObject
{
    public BackpackSOB_Item item;
    public int id;
}
