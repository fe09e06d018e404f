/*
 * Builds the cell grid that Astar and GridSet use. Awake computes the cell counts and the centre
 * of cell (0,0) from gridObject's position, the total size and the cell size. Start then allocates
 * gridArray and instantiates one tagged, named prefab per cell as a child, storing the cell's
 * index in GridSet.gridPos.
 */
using UnityEngine;

public class GridCreate : MonoBehaviour
{
    //单位网格预制体
    [Header("单位网格预制体")]
    public GameObject gridPrefab;

    //存放Grid的物体
    [Header("存放Grid的物体")]
    public GameObject gridObject;
    //单位网格的形参
    public float cellSizeX = 2f;
    public float cellSizeY = 2f;

    //整个网格的形参
    [Header("网格总宽度")]
    public float widght = 60f;

    [Header("网格总高度")]
    public float height = 60f;

    //网格实际起始点位置
    [HideInInspector]
    public float transformX;
    [HideInInspector]
    public float transformY;

    //网格原点位置
    float gridX;
    float gridY;
    //网格数量
    int cellNumX;
    int cellNumY;
    public GameObject[,] gridArray;
    private void Awake()
    {
        GetGridInf();

        // Example: gridObject at x = 0, width 60 and cells 2 wide give 30 columns and transformX =
        // 0 - 30 + 1 = -29, so cell centres run -29, -27, up to 29.
        transformX = gridX - widght/2 + cellSizeX/2;
        transformY = gridY - height/2 + cellSizeY/2;
    }
    void Start()
    {
        gridArray = new GameObject[cellNumX, cellNumY];
        CreateGrid();
    }

    void CreateGrid()
    {
        for (int i = 0; i < cellNumX; i++)
        {
            for (int j = 0; j < cellNumY; j++)
            {
                Vector2 pos = new Vector2(transformX + cellSizeX*i, transformY + cellSizeY*j);
                // Parented to this object, because GridSet reaches gridArray through its parent.
                GameObject grid = Instantiate(gridPrefab, this.transform);
                grid.transform.position = pos;
                //添加标签
                grid.tag = "AstarGrid";
                //给预制体添加坐标
                grid.GetComponent<GridSet>().gridPos = new Vector2(i, j);
                //重命名
                grid.name = "Grid" + i.ToString() + "/" + j.ToString();
                gridArray[i, j] = grid;
            }
        }
    }


    //获取网格预制体坐标和网格数量
    void GetGridInf()
    {
        //获取原点坐标
        gridX = gridObject.transform.position.x;
        gridY = gridObject.transform.position.y;
        Debug.Log("网格原点坐标(" + gridX.ToString() + ", " + gridY.ToString() + ")");
        //计算网格个数
        cellNumX = (int)(widght / cellSizeX);
        cellNumY = (int)(height / cellSizeY);
        Debug.Log("网格数量(" + cellNumX.ToString() + ", " + cellNumY.ToString() + ")");
    }
}
