/*
 * Builds the device slot grid. At start it makes a cell for every filled SwitchSOB slot, and its
 * static CreateItem adds a cell to the grid position given by switchID.
 */
using System.Collections.Generic;
using UnityEngine;
//装置管理器脚本
public class SwitchManager : MonoBehaviour
{

    [Header("背包SOB")]
    public List<SwitchSOB> switchSOB = new List<SwitchSOB>();   //背包列表

    [Header("道具表格")]
    public List<GameObject> grid = new List<GameObject>();      //道具栏表格

    [Header("背包单位格")]
    public Backpack_Cell cellData; //道具物品单元格


    [Header("玩家背包")]
    public GameObject switchBag;

    //单例
    public static SwitchManager instance;

    public static int switchID;

    private void Awake()
    {
        if(instance != null)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }

    //显示装置项目
    private void Start()
    {
        for (int i = 0; i < switchSOB.Count; i++)
        {
            if (switchSOB[i].item != null)
            {
                // CreateItem picks its grid cell from switchID, so the id is set to the 1-based
                // slot before each call and reset to 0 afterwards, which leaves no device
                // selected.
                switchID = i + 1;
                CreateItem(switchSOB[i].item);

            }
                
        }
        switchID = 0;
    }

    //创建装置物品
    public static void CreateItem(BackpackSOB_Item sobItem)
    {

        // switchID must be 1 or more here; grid[0] belongs to id 1.
        Backpack_Cell cell = Instantiate(instance.cellData, instance.grid[switchID - 1].transform.position, Quaternion.identity);
        cell.gameObject.transform.SetParent(instance.grid[switchID - 1].transform);


        cell.sobCell = sobItem;
        cell.image.sprite = sobItem.itemImage;
        cell.info = sobItem.itemInfo;

    }

}
