using UnityEngine;

public class S1Player : MonoBehaviour
{

    public S1M1 s1m1;
    public AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the first entry into StartArea lets S1M1 finish the opening. It also restores control,
    /// plays the audio and enables MagicSystem attacks.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision!=null)
        {
            if (collision.gameObject.tag=="StartArea"&&!flag1)     //进入第一房间
            {
                flag1 = true;
               s1m1.initFlag = true;
                Player.Instance.canMove = true;
                Dialogue.Instance.SetDialogue("dialogue3");
                audio.Play();
                MagicSystem.canAttack = true;
            }
            
        }
    }

    bool flag1;

}
