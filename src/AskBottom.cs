/*
 * Tracks in isPlayer whether a Player-tagged collider is inside this trigger, setting it on enter
 * and clearing it on exit.
 */
using UnityEngine;

public class AskBottom : MonoBehaviour
{
    public bool isPlayer;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision != null)
        {
            if (collision.gameObject.CompareTag("Player"))
                isPlayer = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision != null && collision.gameObject.CompareTag("Player"))
            isPlayer = false;
    }
}
