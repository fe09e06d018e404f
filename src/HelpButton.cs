/*
 * Hides a help text at start, then shows or hides it each time this object's collider is clicked,
 * through Unity's OnMouseDown.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HelpButton : MonoBehaviour
{
   public GameObject helpText;

   private void Start()
   {
      helpText.SetActive(false);
   }

 
   public void OnMouseDown()
   {
     if (helpText.activeSelf)
     {
        helpText.SetActive(false);
     }
     else
     {
        helpText.SetActive(true);
     }
   }
}
