/*
 * Shows a device's slot panel, switchNode, while the player is in this trigger and the backpack
 * panel, bagNode, is open, and hides it when either stops. It also selects this device through
 * SwitchManager.switchID.
 */
using UnityEngine;
//装置触发器
public class SwitchTrigger : MonoBehaviour
{
    private GameObject switchNode;
    private GameObject bagNode;
    private SwitchSOB switchBag;

    private void Awake()
    {
        switchNode = transform.parent.GetComponent<SwitchLink>().switchNode;
        bagNode = transform.parent.GetComponent<SwitchLink>().bagNode;
        switchBag = transform.parent.GetComponent<SwitchLink>().switchBag;
    }
    private void Start()
    {
        switchNode.SetActive(false);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision != null && collision.gameObject.CompareTag("Player"))
        {
            SwitchManager.switchID = switchBag.id;
            if (bagNode.activeSelf)
            {
                switchNode.SetActive(true);
            }
        }
        // This check runs on every stay, not only the player's, so closing the backpack hides the
        // slot panel.
        if (!bagNode.activeSelf)
            switchNode.SetActive(false);
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision == null || !collision.gameObject.CompareTag("Player"))
            return;
        SwitchManager.switchID = 0;
        if(switchNode != null)
          switchNode.SetActive(false);
    }

}
