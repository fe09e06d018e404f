/*
 * Steers sourceObject toward Target across GridCreate's cell grid. Each Update maps both positions
 * to cell indices, fetches the source cell and its eight neighbours r cells away, rewrites their
 * costs and colours, and flags them so GridSet.Update leaves them alone. It also grows a penalty
 * when the chosen direction is blocked. FixedUpdate then picks the neighbour with the lowest
 * penalty plus distance estimate, drives the rigidbody sideways and jumps on upward steps.
 * Directions use a keypad layout: 5 is the source, 2 up, 8 down, 4 left, 6 right, 1 and 3 the
 * upper diagonals, 7 and 9 the lower ones.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Astar : MonoBehaviour
{
    //引路初始化
    bool init;
    //最低代价数值
    public static int cost_Ground = 1;
    //困难路面数值
    public static int cost_Difficult = 10;
    //向下数值
    public static int cost_Down = 18;
    //斜向数值
    public static int cost_Angle = 14;
    //无穷大数值
    public static int cost_High = 10000;
    //临时记录当前地点
    int passX;
    int passY;
    //目标对象
    [Header("目标对象")]
    public GameObject Target;
    //目标对象位置
    private float targetX;
    private float targetY;
    //目标网格对应坐标
    int targetGridX;
    int targetGridY;

    //源对象
    [Header("源物体")]
    public GameObject sourceObject;
    //刚体组件
    Rigidbody2D rb;
    //网格个数缩放比
    [Header("探索半径")]
    public int r = 1;
    /// <summary>
    /// Penalty per direction number. GCostPro only changes the entry of the current selectGrid,
    /// either adding the blocked cost or resetting it to 0. Other entries keep their last value,
    /// and entry 5 stays 0 because selectGrid is never 5.
    /// </summary>
    private int[] gCostPro = new int[10];
    //源对象所在的网格
    SpriteRenderer sourceSR;
    //源对象位置
    private float sourceX;
    private float sourceY;
    //源对象网格的对应坐标
    private int sourceGridX;
    private int sourceGridY;
    //计数
    bool countFlag = true;
    //源位置以及最小代价方向
    private int selectGrid = 6;
    //周围八个方向对应网格
    private GridSet[] gridSet = new GridSet[10];
    /// <summary>
    /// The eight directions in the order MoveCount scans them; on equal F the earlier entry wins,
    /// so 1 beats 2.
    /// </summary>
    private int[] sroundNum = { 1, 2, 3, 4, 6, 7, 8, 9 };

    //八个方向的网格
    GameObject grid1;
    GameObject grid2;
    GameObject grid3;
    GameObject grid4;
    GameObject grid5;
    GameObject grid6;
    GameObject grid7;
    GameObject grid8;
    GameObject grid9;
    GameObject grid0;
    //记录原网格颜色
    Color gridColor1;
    Color gridColor2;
    Color gridColor3;
    Color gridColor4;
    Color gridColor5;
    Color gridColor6;
    Color gridColor7;
    Color gridColor8;
    Color gridColor9;

    //每个格子的大小
    float cellSizeX;
    float cellSizeY;
    //整个格子的原点位置
    float transformX;
    float transformY;
    //计时器
    float timeStart;

    //Debug文字
    [Header("Debug文字")]
    public TextMeshProUGUI textMeshProUGUI;
    //H代价
    private int hX;
    private int hY;
    //临时选择方向
    private int dir;
    void Awake()
    {
    }

    //获取组件
    private void Start()
    {
        // Cell size and origin are copied once. GridCreate sets them in its Awake, so they are
        // ready here, but later edits on GridCreate are not picked up.
        rb = sourceObject.GetComponent<Rigidbody2D>();
        sourceSR = sourceObject.GetComponent<SpriteRenderer>();
        cellSizeX = GetComponent<GridCreate>().cellSizeX;
        cellSizeY = GetComponent<GridCreate>().cellSizeY;
        transformX = GetComponent<GridCreate>().transformX;
        transformY = GetComponent<GridCreate>().transformY;
        timeStart = Time.time;
    }
    // Update is called once per frame
    void Update()
    {
        //获取目标位置
        GetTargetPosition();
        //获取源位置
        GetSourcePosition();
        //初始化网格
        SourceCostSet();
        //源颜色和指定颜色格子
        SourceColor();
        //定时刷新Debug文字
        Timer(0.1f);
        //代价叠加增强(防止卡死)
        GCostPro();
        //正式运行
        init = true;
    }
    private void FixedUpdate()
    {
        // init is set only at the end of Update, so no movement is applied before gridSet and the
        // neighbour fields have been filled.
        if (init)
        {
            FixMove();
        }
    }
    //获取源位置
    void GetSourcePosition()
    {
        sourceX = sourceObject.transform.position.x;
        sourceY = sourceObject.transform.position.y;
        // Round applies to the offset before dividing. With transformX at -29 and cells 2 wide, x
        // = 3.4 gives Round(32.4) = 32, then 32 / 2 = 16.
        sourceGridX = (int)(Mathf.Round(sourceX - transformX) / cellSizeX);
        sourceGridY = (int)(Mathf.Round(sourceY - transformY) / cellSizeY);
        grid5 = GetComponent<GridCreate>().gridArray[sourceGridX, sourceGridY];
        // Neighbours lie r cells away. A widened r stops at the grid edge; the source itself must
        // stay at least one cell inside it, or these lookups throw.
        GameObject[,] cells = GetComponent<GridCreate>().gridArray;
        // Example: with 30 columns, source column 28 and r at 5, the right-edge term is 30 - 1 -
        // 28 = 1, so r becomes 1. This also caps the r that GCostPro grew in the previous frame.
        r = Mathf.Max(1, Mathf.Min(r, sourceGridX, sourceGridY, cells.GetLength(0) - 1 - sourceGridX, cells.GetLength(1) - 1 - sourceGridY));
        grid4 = GetComponent<GridCreate>().gridArray[sourceGridX - r, sourceGridY];
        grid6 = GetComponent<GridCreate>().gridArray[sourceGridX + r, sourceGridY];
        grid2 = GetComponent<GridCreate>().gridArray[sourceGridX, sourceGridY + r];
        grid8 = GetComponent<GridCreate>().gridArray[sourceGridX, sourceGridY - r];
        grid1 = GetComponent<GridCreate>().gridArray[sourceGridX - r, sourceGridY + r];
        grid3 = GetComponent<GridCreate>().gridArray[sourceGridX + r, sourceGridY + r];
        grid7 = GetComponent<GridCreate>().gridArray[sourceGridX - r, sourceGridY - r];
        grid9 = GetComponent<GridCreate>().gridArray[sourceGridX + r, sourceGridY - r];
    }
    //获取目标位置
    void GetTargetPosition()
    {
        targetX = Target.transform.position.x;
        targetY = Target.transform.position.y;
        targetGridX = (int)(Mathf.Round(targetX - transformX) / cellSizeX);
        targetGridY = (int)(Mathf.Round(targetY - transformY) / cellSizeY);
    }
    //代价调整
    void SourceCostSet()
    {
        gridSet[4] = grid4.GetComponent<GridSet>();
        gridSet[6] = grid6.GetComponent<GridSet>();
        gridSet[2] = grid2.GetComponent<GridSet>();
        gridSet[8] = grid8.GetComponent<GridSet>();
        gridSet[1] = grid1.GetComponent<GridSet>();
        gridSet[3] = grid3.GetComponent<GridSet>();
        gridSet[7] = grid7.GetComponent<GridSet>();
        gridSet[9] = grid9.GetComponent<GridSet>();
        gridSet[5] = grid5.GetComponent<GridSet>();


        //设定对应网格的代价
        //上下左右的修改代价
        //左
        if (gridSet[4].cost < cost_Down && gridSet[4].cost > cost_Ground)
        {
            // Only costs strictly between 1 and 18 are rewritten, so ground cells (1), the 18
            // cells under terrain and blocked cells (10000) keep their costs; straight neighbours
            // get 10.
            gridSet[4].cost = cost_Difficult;
        }
        //右
        if (gridSet[6].cost < cost_Down && gridSet[6].cost > cost_Ground)
        {
            gridSet[6].cost = cost_Difficult;
        }
        //上
        if (gridSet[2].cost < cost_Down && gridSet[2].cost > cost_Ground)
        {
            gridSet[2].cost = cost_Difficult;
        }
        //下
        if (gridSet[8].cost < cost_Down && gridSet[8].cost > cost_Ground)
        {
            gridSet[8].cost = cost_Difficult;
        }
        //斜向代价调整
        //左上
        if (gridSet[1].cost < cost_Down && gridSet[1].cost > cost_Ground)
        {
            // Diagonals get 14. Once a cell's flag is false again, GridSet.Update turns that 14
            // back into 10.
            gridSet[1].cost = cost_Angle;
        }
        //右上
        if (gridSet[3].cost < cost_Down && gridSet[3].cost > cost_Ground)
        {
            gridSet[3].cost = cost_Angle;
        }
        //左下
        if (gridSet[7].cost < cost_Down && gridSet[7].cost > cost_Ground)
        {
            gridSet[7].cost = cost_Angle;
        }
        //右下
        if (gridSet[9].cost < cost_Down && gridSet[9].cost > cost_Ground)
        {
            gridSet[9].cost = cost_Angle;
        }
    }
    //计时器
    void Timer(float time)
    {
        // Fires at most once per interval. DebugUI waits for init, which Update sets only after
        // calling Timer.
        if (Time.time - timeStart > time)
        {
            timeStart = Time.time;
            if (init)
            {
                DebugUI();
            }
        }
    }
    //设置状态
    void SourceColor()
    {
        //记录原网格颜色
        gridColor1 = grid1.GetComponent<SpriteRenderer>().color;
        gridColor2 = grid2.GetComponent<SpriteRenderer>().color;
        gridColor3 = grid3.GetComponent<SpriteRenderer>().color;
        gridColor4 = grid4.GetComponent<SpriteRenderer>().color;
        gridColor5 = grid5.GetComponent<SpriteRenderer>().color;
        gridColor6 = grid6.GetComponent<SpriteRenderer>().color;
        gridColor7 = grid7.GetComponent<SpriteRenderer>().color;
        gridColor8 = grid8.GetComponent<SpriteRenderer>().color;
        gridColor9 = grid9.GetComponent<SpriteRenderer>().color;
        //设置周围八个方向颜色
        grid5.GetComponent<SpriteRenderer>().color = Color.white;
        grid4.GetComponent<SpriteRenderer>().color = Color.blue;
        grid6.GetComponent<SpriteRenderer>().color = Color.blue;
        grid2.GetComponent<SpriteRenderer>().color = Color.blue;
        grid8.GetComponent<SpriteRenderer>().color = Color.blue;
        grid1.GetComponent<SpriteRenderer>().color = Color.yellow;
        grid3.GetComponent<SpriteRenderer>().color = Color.yellow;
        grid7.GetComponent<SpriteRenderer>().color = Color.yellow;
        grid9.GetComponent<SpriteRenderer>().color = Color.yellow;
        //设定对应网格的标志
        grid1.GetComponent<GridSet>().flag = true;
        grid2.GetComponent<GridSet>().flag = true;
        grid3.GetComponent<GridSet>().flag = true;
        grid4.GetComponent<GridSet>().flag = true;
        grid5.GetComponent<GridSet>().flag = true;
        grid6.GetComponent<GridSet>().flag = true;
        grid7.GetComponent<GridSet>().flag = true;
        grid8.GetComponent<GridSet>().flag = true;
        grid9.GetComponent<GridSet>().flag = true;

        // Starts one coroutine per frame, which clears the flags of exactly these nine cells after
        // a one-frame wait.
        StartCoroutine(flagDown());
    }
    //获取对应方向的代价
    int GCost(int direction)
    {
        return gridSet[direction].cost;
    }
    //代价叠加
    int GCostPro()
    {
        // selectGrid here is the direction chosen by the previous FixedUpdate. A blocked choice
        // (10000 or more) adds that cost each frame and widens r, so two blocked frames give 20000
        // and r = 3 before clamping. Any cheaper cell resets the penalty to 0 and r to 1.
        if (GCost(selectGrid) >= cost_High)
        {
            gCostPro[selectGrid] += GCost(selectGrid);
            r += 1;
        }
        else
        {
            gCostPro[selectGrid] = 0;
           r = 1;
        }
        return gCostPro[selectGrid];
    }
    //计算预估值H
    int HCost(int direction)
    {
        // Measured from the cell one step away in that direction, not r steps, times 10. For
        // example, source (7,5), target (10,5) and direction 6 give |10 - 8| + 0 = 2, so 20.
        // Direction 5 maps to (0,0) and so measures from the source itself.
        hX = targetGridX - (sourceGridX + (int)DirGridCount(direction).x);
        hY = targetGridY - (sourceGridY + (int)DirGridCount(direction).y);
        return (Mathf.Abs(hX) + Mathf.Abs(hY)) * cost_Difficult;
    }
    //计算总代价
    int FCost(int direction)
    {
        // A cell's own cost only enters through the penalty, so costs below 10000, such as 1, 14
        // or 18, do not change which direction is chosen.
        return gCostPro[direction]+ HCost(direction);
    }
    //判定方向
    Vector2 MoveCount()
    {
        // Linear scan for the lowest F, where strict less-than keeps the first of equal values.
        // The winner is stored in selectGrid for GCostPro and DebugUI.
        int bestIndex = 0;
        for (int i = 0; i < sroundNum.Length-1; i++)
        {
            if (FCost(sroundNum[i+1]) < FCost(sroundNum[bestIndex]))
            {
                bestIndex = i+1;
            }
        }
        selectGrid = sroundNum[bestIndex];
        return DirGridCount(selectGrid);
    }

    void FixMove()
    {
        // FCost(5) is 10 times the Manhattan distance from the source cell to the target cell,
        // since penalty entry 5 stays 0. Below 30 means a distance of 2 or less, for example
        // offset (1,1) gives 20, and the current velocity is then kept unchanged.
        if (FCost(5) < 30)
        {
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y);
        }
        else
        {
            // Horizontal speed is the step's x (-1, 0 or 1) times speed times fixedDeltaTime.
            // Vertical velocity is kept, so gravity and jumps still act.
            rb.velocity = new Vector2(MoveCount().x * Player.Instance.speed * Time.fixedDeltaTime, rb.velocity.y);
        }
        // Each MoveCount call rescans and rewrites selectGrid, giving the same result while
        // nothing changes in between. A step up, up-left or up-right sets isJump and a jumpForce
        // upward velocity when the target is 3 or more cells away.
        if (MoveCount() == new Vector2(0, 1) || MoveCount() == new Vector2(-1, 1) || MoveCount() == new Vector2(1, 1))
        {
            if (FCost(5) >= 30)
            {
                Player.Instance.isJump = true;
                rb.velocity = new Vector2(rb.velocity.x, Player.Instance.jumpForce);
            }
        }
    }
    //重参量化
    Vector2 DirGridCount(int direction)
    {
        // Direction 5, and any number without a case, falls through to (0,0).
        if (direction == 4)
        {
            return new Vector2(-1, 0);
        }
        else if (direction == 6)
        {
            return new Vector2(1, 0);
        }
        else if (direction == 2)
        {
            return new Vector2(0, 1);
        }
        else if (direction == 8)
        {
            return new Vector2(0, -1);  
        }
        else if(direction == 1)//判定为斜角方向时左上
        {
            return new Vector2(-1, 1); 
        }
        else if (direction == 3)
        {
            return new Vector2(1, 1);
        }
        else if(direction == 7)
        {
            return new Vector2(-1, -1);
        }
        else if (direction == 9)
        {
            return new Vector2(1, -1);
        }
        return new Vector2(0, 0); 
    }
    IEnumerator flagDown()
    {
        // The cells flagged this frame: by the next frame the fields may hold the source's new
        // neighbours.
        GameObject grid1 = this.grid1, grid2 = this.grid2, grid3 = this.grid3, grid4 = this.grid4, grid5 = this.grid5,
            grid6 = this.grid6, grid7 = this.grid7, grid8 = this.grid8, grid9 = this.grid9;
        yield return null;
        grid1.GetComponent<GridSet>().flag = false;
        grid2.GetComponent<GridSet>().flag = false;
        grid3.GetComponent<GridSet>().flag = false;
        grid4.GetComponent<GridSet>().flag = false;
        grid5.GetComponent<GridSet>().flag = false;
        grid6.GetComponent<GridSet>().flag = false;
        grid7.GetComponent<GridSet>().flag = false;
        grid8.GetComponent<GridSet>().flag = false;
        grid9.GetComponent<GridSet>().flag = false;
    }
    //Debug
    void DebugUI()
    {
        textMeshProUGUI.text =

            "源物体对应的网格坐标: " + new Vector2(sourceGridX, sourceGridY).ToString() + "\n" +

            "目标物体对应的网格坐标: " + new Vector2(targetGridX, targetGridY).ToString() + "\n" +

            "单个网格大小: " + new Vector2(cellSizeX, cellSizeY).ToString() + "\n" +

            "当前代价: " + GCost(selectGrid).ToString() + "\n" +

            "预估代价: " + HCost(selectGrid).ToString() + "\n" +

            "总代价: " + FCost(selectGrid).ToString() + "\n" +

            "当前选择方向: " + selectGrid.ToString();

    }
    IEnumerator rChange()
    {
        // Unlike flagDown, this reads the nine fields after the wait, so it clears whatever cells
        // they hold by then.
        yield return null;
        grid1.GetComponent<GridSet>().flag = false;
        grid2.GetComponent<GridSet>().flag = false;
        grid3.GetComponent<GridSet>().flag = false;
        grid4.GetComponent<GridSet>().flag = false;
        grid5.GetComponent<GridSet>().flag = false;
        grid6.GetComponent<GridSet>().flag = false;
        grid7.GetComponent<GridSet>().flag = false;
        grid8.GetComponent<GridSet>().flag = false;
        grid9.GetComponent<GridSet>().flag = false;
    }
}
