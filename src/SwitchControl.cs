/*
 * Lets the player operate a device while standing in its trigger. R moves the elevator straight to
 * the floor tied to the device id. E rolls the slot's dice through ElevatorManager, for the
 * elevator or for a bridge depending on switchType. Its settings are read in Awake from the
 * parent's SwitchLink, so it must sit under one.
 */
using UnityEngine;

//装置控制脚本
public class SwitchControl : MonoBehaviour
{
    private ElevatorSystem eS;
    private SwitchSOB switchBag;
    private SwitchType switchType;
    private bool flag;
    private AudioSource audioSource;

    private void Awake()
    {
        switchBag = transform.parent.GetComponent<SwitchLink>().switchBag;
        switchType = transform.parent.GetComponent<SwitchLink>().switchType;
        eS = transform.parent.GetComponent<SwitchLink>().eS;
        audioSource = GetComponent<AudioSource>();
    }
    //按下按钮
    private void Update()
    {
        if (flag)
        {
            if (Input.GetKeyDown(KeyCode.R))
            {
                if (!audioSource.isPlaying) audioSource.Play();
                if (Dialogue.Instance.finish)
                    Dialogue.Instance.SetDialogue("Ele5");
                // Ids 3 and 4 both map to floor 3; any other id leaves floor as it was.
                if (switchBag.id == 1)
                    eS.floor = 1;
                if (switchBag.id == 2)
                    eS.floor = 2;
                if (switchBag.id == 4 || switchBag.id == 3)
                    eS.floor = 3;

                // floorFast is the number the floor display shows, and it is kept equal to floor
                // here.
                eS.floorFast = eS.floor;
            }
            if (Input.GetKeyDown(KeyCode.E))
            {
                if (!audioSource.isPlaying) audioSource.Play();
                switch (switchType)
                {
                    //电梯控制器
                    case SwitchType.ElevatorController:
                        ElevatorManager.instance.RunElevator(0.5f);
                        break;
                    //桥梁控制器
                    case SwitchType.BridgeController:
                        ElevatorManager.instance.RunBridge();
                        break;
                    default:
                        break;
                }
            }

        }
    }

    //玩家感应区
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision != null && collision.gameObject.CompareTag("Player"))
        {
            // This is set again on every physics step while the player stays, so this device keeps
            // the shared selection that slot lookups use.
            SwitchManager.switchID = switchBag.id;
            flag = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // The player leaving clears the selection; 0 means no device.
        if (collision == null || !collision.gameObject.CompareTag("Player"))
            return;
        flag = false;
        SwitchManager.switchID = 0;
    }

}
