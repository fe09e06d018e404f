/*
 * Talk-then-duel NPC. The first player touch plays DialogueB1, and once that dialogue finishes a
 * duel with enemySob starts. Later touches play DialogueB2 only.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class NPC1 : MonoBehaviour

{
    public EnemySob enemySob;
    public byte talkCount;
    public bool fight;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // fight is set after InitDuel, so the duel starts once.
        if (talkCount != 0 && !fight )
        {
            
            if (Dialogue.Instance.finish)
            {
                DuelManager.instance.InitDuel(enemySob);
                fight = true;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision!=null && collision.gameObject.CompareTag("Player"))
        {
            switch (talkCount)
                {
                case 0:
                Dialogue.Instance.SetDialogue("DialogueB1");
                // Advancing the count sends later touches to the second case.
                talkCount ++;
                break;
                case 1:
                Dialogue.Instance.SetDialogue("DialogueB2");
                break;



            }            
        }
    }
}
