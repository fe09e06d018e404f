/*
 * Per-device settings: the slot asset, the UI nodes, whether the device drives the elevator or a
 * bridge, and the elevator. The child SwitchControl and SwitchTrigger read them in Awake.
 */
using UnityEngine;

public enum SwitchType
{
    ElevatorController,
    BridgeController
}

//装置连接脚本
public class SwitchLink : MonoBehaviour
{
    [Header("SwitchSOB")]
    public SwitchSOB switchBag;

    [Header("GameObject-SwitchBag")]
    public GameObject switchNode;

    [Header("GameObject-Bag")]
    public GameObject bagNode;

    [Header("SwitchType")]
    public SwitchType switchType;

    [Header("ElevatorSystem")]
    public ElevatorSystem eS;
}
