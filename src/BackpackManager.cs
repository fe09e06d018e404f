/*
 * Keeps one static instance, toggles the bag panel with the B key, and adds item cells to the item
 * grid. A second copy destroys only its own component. CreateItem goes through instance, so an
 * Awake must have run first. It instantiates cellData at the grid, parents it there, and copies
 * the item's sprite and text into the new cell.
 */
using UnityEngine;

public class BackpackManager : MonoBehaviour
{
    public static BackpackManager instance;
    [Header("背包SOB")]
    public BackpackSOB_Inventory sobInventory;
    [Header("背包单位格")]
    public Backpack_Cell cellData;
    [Header("道具表格")]
    public GameObject grid;
    [Header("玩家背包")]
    public GameObject playerBag;
    [Header("道具简介")]
    public TMPro.TextMeshProUGUI text;
    private void Awake()
    {
        if(instance != null)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }
    private void Start()
    {
        playerBag.SetActive(false);
    }
    private void Update()
    {
        OpenBag();
    }
    void OpenBag()
    {
        if(Input.GetKeyDown(KeyCode.B))
        {
            if (playerBag.activeSelf == false)
            {
                playerBag.SetActive(true);
                return;
            }
            playerBag.SetActive(false);
        }
    }
    public static void CreateItem(BackpackSOB_Item sobItem)
    {
        Backpack_Cell cell = Instantiate(instance.cellData, instance.grid.transform.position, Quaternion.identity);
        cell.gameObject.transform.SetParent(instance.grid.transform);
        cell.sobCell = sobItem;
        cell.image.sprite = sobItem.itemImage;
        cell.info = sobItem.itemInfo;
    }
}
