/*
 * Shows an interaction prompt while the player is inside this trigger. Pressing E while the prompt
 * is visible and no dialogue is running starts this object's dialogue.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{   
    public GameObject eButton;
  

    public string dialogue;
    bool flag=false;
    // Update is called once per frame
    void Update()
    {
        
        if (eButton.activeSelf&&Input.GetKeyDown(KeyCode.E))
        {
            // A new dialogue starts only after the current one reports finish, so E cannot restart
            // it partway through.
            if (Dialogue.Instance.finish)
            {  //在该灵体面前
                if (flag) {Dialogue.Instance.SetDialogue(dialogue);}
                
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision!=null && collision.gameObject.CompareTag("Player") )
        {   //进入交谈范围
            flag = true;
            eButton.SetActive(true);
            
        }
    }
    /// <summary>
    /// Any collider leaving, not only the player, hides the prompt and clears flag.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
            //离开交谈范围
            flag = false;
            eButton.SetActive(false);
    }
}
