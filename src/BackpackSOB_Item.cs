/*
 * Asset describing one backpack item: its name, icon, type (normal or angle dice), an int array
 * shown under the faces header, and a multi-line description.
 */
using UnityEngine;

public enum itemType
{
    NormalDice,
    AngleDice
}

[CreateAssetMenu(fileName = "New BackpackItem", menuName = "场景道具")]
public class BackpackSOB_Item : ScriptableObject
{
    //道具名
    [Header("名字")]
    public string itemName;
    //道具图片
    [Header("图标")]
    public Sprite itemImage;
    //道具类型
    [Header("类型")]
    public itemType type;
    //属性列表
    [Header("面数")]
    public int[] diceNum;
    //道具简述
    [Header("简介")]
    [TextArea]
    public string itemInfo;
}
