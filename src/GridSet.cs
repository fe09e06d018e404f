/*
 * Holds one grid cell's path cost and colour. Every cell starts at the difficult cost. At Start, a
 * zero-length raycast at the cell's own position looks for a Map collider, which makes the cell
 * blocked and rewrites the cells around it. While flag is false, Update resets any cost strictly
 * between ground and down to difficult and restores the cell's own colour; Astar sets flag to keep
 * its rewrites in place.
 */
using UnityEngine;

public class GridSet : MonoBehaviour
{
    public Vector2 gridPos;
    //是否设定了对应的代价
    [HideInInspector]
    public bool flag;
    //网格代价
    public int cost;
    SpriteRenderer sr;
    Color startColor;
    // Start is called before the first frame update
    void Awake()
    {
        // Set in Awake, which runs on instantiation, so every cell has a cost before any cell's
        // Start rewrites its neighbours.
        cost = Astar.cost_Difficult;
        sr = GetComponent<SpriteRenderer>();
        startColor = sr.color;
    }

    private void Start()
    {
        //collisionCheck
        CollisionCheck();
    }
    // Update is called once per frame
    void Update()
    {
        //被指定则保持
        if(flag == false)
        {
            // Leaves the costs 1, 18 and 10000 untouched; for example, a 14 written by Astar turns
            // back into 10.
            if (cost < Astar.cost_Down && cost > Astar.cost_Ground)
            {
                cost = Astar.cost_Difficult;
            }
            sr.color = startColor;
        }
    }

    void CollisionCheck()
    {
        //获取自己坐标
        float temX = transform.position.x;
        float temY = transform.position.y;
        //检测自身碰撞体是否与地形碰撞
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(temX, temY), Vector2.zero);
        //碰撞地形则修改成高代价，否则保持原样
        if (hit.collider != null && hit.collider.gameObject.tag == "Map")
        {
            // The cell above the terrain becomes ground without any check of its current cost,
            // while each of the three cells below becomes the down cost unless it is already
            // blocked. Indexing from y + 1 down to y - 3 needs the cell to have one row above it
            // and three below it in gridArray.
            cost = Astar.cost_High;
            sr.color = Color.red;
            startColor = Color.red;
            //获取当前方块的索引位置
            int x = (int)gridPos.x;
            int y = (int)gridPos.y;
            //获取上方的方块
            GameObject gridUp = transform.parent.GetComponent<GridCreate>().gridArray[x, y+1];
            gridUp.GetComponent<GridSet>().cost = Astar.cost_Ground;
            gridUp.GetComponent<SpriteRenderer>().color = Color.green;
            gridUp.GetComponent<GridSet>().startColor = Color.green;
            //获取下方方块
            GameObject gridDown = transform.parent.GetComponent<GridCreate>().gridArray[x, y - 1];
            if (gridDown.GetComponent<GridSet>().cost != Astar.cost_High)
            {
                gridDown.GetComponent<GridSet>().cost = Astar.cost_Down;
                gridDown.GetComponent<SpriteRenderer>().color = Color.yellow;
                gridDown.GetComponent<GridSet>().startColor = Color.yellow;
            }
            //获取下下方
            GameObject gridDown1 = transform.parent.GetComponent<GridCreate>().gridArray[x, y - 2];
            if (gridDown1.GetComponent<GridSet>().cost != Astar.cost_High)
            {
                gridDown1.GetComponent<GridSet>().cost = Astar.cost_Down;
                gridDown1.GetComponent<SpriteRenderer>().color = Color.yellow;
                gridDown1.GetComponent<GridSet>().startColor = Color.yellow;
            }
            //获取下下下方
            GameObject gridDown2 = transform.parent.GetComponent<GridCreate>().gridArray[x, y - 3];
            if (gridDown2.GetComponent<GridSet>().cost != Astar.cost_High)
            {
                gridDown2.GetComponent<GridSet>().cost = Astar.cost_Down;
                gridDown2.GetComponent<SpriteRenderer>().color = Color.yellow;
                gridDown2.GetComponent<GridSet>().startColor = Color.yellow;
            }
        }
    }
}
