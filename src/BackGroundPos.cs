using UnityEngine;

public class BackGroundPos : MonoBehaviour
{
    //计算高度
    public float height;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Follows the player, offset vertically by height. Assigning a Vector2 also sets z to 0.
        this.transform.position = new Vector2(Player.Instance.transform.position.x, Player.Instance.transform.position.y + height);
    }
}
