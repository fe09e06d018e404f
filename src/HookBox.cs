/*
 * Trigger zone that tells its HookTileController whether the player is inside it.
 */
using UnityEngine;

public class HookBox : MonoBehaviour
{
    /// <summary>
    /// Filled in by HookTileController.Awake; until then the box has no reference.
    /// </summary>
    [HideInInspector]
    public HookTileController hook;
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            hook.inHookeZoom = false;
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Set on every physics step of overlap. With several boxes, the false written when the
            // player leaves one is overwritten on the next step by any box the player still
            // touches.
            hook.inHookeZoom = true;
        }
    }
}
