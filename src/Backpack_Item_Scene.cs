using UnityEngine;

//场景物品控制脚本
public class Backpack_Item_Scene : MonoBehaviour
{
    public BackpackSOB_Item thisItem;
    public BackpackSOB_Inventory backpackInventory;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the player picks items up; the scene object is then destroyed.
        if (collision.gameObject.CompareTag("Player"))
        {
            // A cell is made only for an item the list does not hold yet.
            bool isNew = !backpackInventory.itemList.Contains(thisItem);
            AddNewItem();

            //生成背包物品脚本
            if (isNew)
                BackpackManager.CreateItem(thisItem);

            //删除自身
            Destroy(gameObject);
        }
    }

    //把物品放入背包
    public void AddNewItem()
    {
        // Contains keeps each item at most once in the list.
        if (!backpackInventory.itemList.Contains(thisItem))
        {
            backpackInventory.itemList.Add(thisItem);
        }
    }
}
