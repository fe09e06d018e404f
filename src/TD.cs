/*
 * Plays the inspector-set dialogue on the player's first entry into this trigger; flag blocks any
 * repeat.
 */
using UnityEngine;

public class TD : MonoBehaviour
{   public string dialogue;

    bool flag;
    private void OnTriggerEnter2D(Collider2D collision)
    {

        
        if(collision!=null && collision.gameObject.CompareTag("Player") && flag == false) 
        {
            flag = true;
            Dialogue.Instance.SetDialogue(dialogue);
        }

        

    }
    
}
