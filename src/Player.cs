/*
 * Player controller and singleton. Update reads input each frame, and FixedUpdate applies movement
 * and jumps through the Rigidbody2D when dialogue and state allow. Other scripts change canMove,
 * isHurt and hit points from outside. The three point values are loaded from the static
 * PlayerProperty when the object is enabled and saved back when it is disabled.
 */
using UnityEngine;


public class Player : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. If there is more than one Player, the last one to wake is kept.
    /// </summary>
    public static Player Instance;

    // 基本参数
    [Header("基本参数")]
    [SerializeField]
    public float speed = 150; //移动速度
    [SerializeField]
    public float jumpForce = 8; //跳跃力度
    [SerializeField]
    private float jumpCount = 2; //最大跳跃数量
    /// <summary>
    /// Holds the configured jump force so it can be restored after talkTrigger zeroes it.
    /// </summary>
    private float jumpForceTemp;
    public float hurtForce;
    public bool talkTrigger;
    public bool isDead;
    public bool isHurt;
    public bool isAttack;
    public int nowExp;
    [Header("状态检测")]
    public bool canMove = true;
    private float h; // 用于获取水平输入值。

    [Header("角色的属性")]
    public int level=1;
    public int maxHp=20;
    public int nowHp=20;
    private int maxExp=10;
    public int bravePoint=2;
    public int blessPoint=2;
    public int soberPoint=2;

    // 组件引用
    private Rigidbody2D rb; // 刚体组件，用于物理模拟。
    private PhysicsCheck physicsCheck; // 物理检测组件，用于检测碰撞和地面。

    // 状态变量
    private bool isFacingR = true; // 角色是否面向右边。
    private bool isJumpPressed; // 是否按下跳跃按钮。
    public bool isJump; // 是否正在跳跃。
    
    Vector2 dir;
    private PlayerAnimation playerAnimation;

    private void Awake()
    {
        Instance = this;
        physicsCheck = GetComponent<PhysicsCheck>(); // 获取 PhysicsCheck 组件。
        rb = GetComponent<Rigidbody2D>(); // 获取 Rigidbody2D 组件。
        playerAnimation = GetComponent<PlayerAnimation>();
        jumpForceTemp= jumpForce;
        
    }

    void Update()
    { transform.Rotate(0, 0, 0);
        PlayerMoveDir(); // 处理输入的水平移动
        // 当对话不触发，角色活着的时候 才能攻击
        if (!talkTrigger&&!isDead)
        {
            PlayAttack();
        }

        // While talkTrigger is set, jumps still use up a count but set vertical speed to zero.
        if (talkTrigger)
        {  jumpForce = 0f;
        }
        else
        {
            jumpForce = jumpForceTemp;
        }
    }

    private void FixedUpdate()
    {

        // With a Dialogue present, moving needs canMove, no hurt, no death and finishPro, while
        // jumping needs only the first three. Without a Dialogue, the else branch moves and jumps
        // regardless of those flags.
        if (canMove && !isHurt&&!isDead&& Dialogue.Instance!=null)
        {
            
            if (Dialogue.Instance.finishPro)
            {
                PlayerMove(); // 处理角色的移动

            }

            Jump(); // 处理角色的跳跃
        }else  if (Dialogue.Instance==null)
        {
            PlayerMove(); // 处理角色的移动
            Jump();
        }
    }


    private void PlayerMoveDir()
    {
        h = Input.GetAxis("Horizontal"); // 获取水平输入值

        // Horizontal speed is speed times the fixed step: 150 × 0.02 with full input gives 3 units
        // per second. Vertical speed is kept.
        dir = new Vector3(h * speed * Time.fixedDeltaTime, rb.velocity.y);
        // A jump press is recorded when there is no Dialogue, or once finishPro is set. It stays
        // pending until Jump consumes it.
        if (Dialogue.Instance == null || Dialogue.Instance.finishPro)
        {
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (jumpCount > 0)
                {
                    isJumpPressed = true;
                }
            }
        }
    }
    private void PlayerMove()
    {
        // Velocity is written only on Dynamic bodies. The facing still flips for other body types.
        if (rb.bodyType == RigidbodyType2D.Dynamic)
        {
            rb.velocity = dir;
        }

            // 如果角色面向右边且输入为左方向或者面向左边且输入为右方向
            if ((isFacingR && h < 0) || (!isFacingR && h > 0))
            {
                // Facing flips by negating the x scale, which mirrors the sprite and every child.
                isFacingR = !isFacingR; // 改变角色的朝向
                Vector3 scale = transform.localScale; // 获取角色的缩放比例
                scale.x *= -1; // 反转角色的缩放比例
                transform.localScale = scale; // 应用新的缩放比例
            }
    }

    public void PlayAttack()
    {
        {  
            
            if (Input.GetMouseButtonDown(0))
            {

            }

        }
    }

    public void Jump()
    {
        // 如果角色在地面上
        if (physicsCheck.isGround)
        {
            // Touching ground restores both jumps on every physics step.
            jumpCount = 2; // 重置跳跃次数
            isJump = false; // 重置跳跃状态
        }

        // 如果按下跳跃按钮并且角色在地面上
        if (isJumpPressed && physicsCheck.isGround)
        {
            // Trace: on the ground with a count of 2, a press sets vertical speed to jumpForce,
            // the count to 1 and isJump to true. A second press in the air takes the branch below
            // and brings the count to 0. After that, PlayerMoveDir records no press until landing.
            isJump = true; // 设置跳跃状态为真
            // 对角色施加垂直方向的力以实现跳跃
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);
            jumpCount--; // 减少跳跃次数

            isJumpPressed = false; // 设置跳跃按钮为未按下状态
        }
        // 如果按下跳跃按钮并且还有剩余的跳跃次数
        else if (isJumpPressed && jumpCount > 0 && isJump)
        {
            // 对角色施加垂直方向的力以实现跳跃
            rb.velocity = new Vector2(rb.velocity.x, jumpForce);


            // This branch needs isJump. After walking off a ledge without jumping, a press stays
            // pending and fires on the next grounded step.
            jumpCount--; // 减少跳跃次数


            isJumpPressed = false; // 设置跳跃按钮为未按下状态
        }
    }

    /// <summary>
    /// 角色碰撞检测
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
    }

    /// <summary>
    /// 角色碰撞检测
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
    }
    /// <summary>
    /// Touching an object tagged mission001 while mission 1 is held swaps mission 1 for missions 2
    /// and 3 and plays Dialogue2.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {if (collision.gameObject.tag == "mission001")
        {
            if (MissionManager.Instance.missionGet[1])
            {
                MissionManager.Instance.MissionDelete(1);
                Dialogue.Instance.SetDialogue("Dialogue2");
                MissionManager.Instance.MissionAdd(2, "任务：与门交谈");
                MissionManager.Instance.MissionAdd(3, "任务：往上走");
            }
        }
        
    }

    /// <summary>
    /// Clears velocity, then pushes the player horizontally away from the attacker with hurtForce.
    /// If both share the same x, the direction normalizes to zero and there is no push. isHurt is
    /// not cleared here.
    /// </summary>
    public void GetHurt(Transform attacker)
    {
        isHurt = true;
        rb.velocity=Vector2.zero;
        Vector2 dir= new Vector2(this.transform.position.x - attacker.position.x, 0).normalized;
        rb.AddForce(dir * hurtForce, ForceMode2D.Impulse);
    }

    public void PlayerDead()
    {
        // Only sets the flag. Update then skips attack checks, and FixedUpdate skips movement
        // while a Dialogue exists.
        isDead = true;
    }
    /// <summary>
    /// The values are written back when the object is disabled, so the next Player picks them up,
    /// for example after a scene load.
    /// </summary>
    private void OnEnable()
    {
            bravePoint = PlayerProperty.bravePoint;
            blessPoint = PlayerProperty.blessPoint;
            soberPoint = PlayerProperty.soberPoint;
    }

    private void OnDisable()
    {
            PlayerProperty.bravePoint = bravePoint;
            PlayerProperty.blessPoint = blessPoint;
            PlayerProperty.soberPoint = soberPoint;
    }
}
