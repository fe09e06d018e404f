/*
 * Plays dialogue 1T2 every time the player enters this trigger, with no one-time guard.
 */
using UnityEngine;

public class T2 : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision!=null && collision.gameObject.CompareTag("Player") )
        {
                Dialogue.Instance.SetDialogue("1T2");
            
        }
    }
}
