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

    /// <summary>
    /// Any collider leaving clears the flag, not only the player.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        isPlayer = false;
    }
}
