/*
 * Plays dialogue 1T1 the first time the player enters this trigger; flag keeps later entries
 * silent.
 */
using UnityEngine;

public class T1 : MonoBehaviour
{   bool flag=false;
  private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision!=null && collision.gameObject.CompareTag("Player") )
        {
            if (!flag)
            {
                Dialogue.Instance.SetDialogue("1T1");
                flag = true;
            }
        }
    }
}
