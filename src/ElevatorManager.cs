/*
 * Uses the dice item in the currently selected device slot to roll a result, then either sends the
 * elevator to that floor or reveals that many bridge blocks. SwitchControl calls RunElevator and
 * RunBridge, with SwitchManager.switchID as the 1-based slot index. A normal dice rolls one of the
 * faces 1 to 6 that are missing from its diceNum. An angle dice rolls an integer between its first
 * and last diceNum entries, both ends included.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ElevatorManager : MonoBehaviour
{
    public static ElevatorManager instance;

    [Header("操作装置背包")]
    public List<SwitchSOB> switchSOB = new List<SwitchSOB>();

    [Header("电梯对象")]
    public GameObject elevator;

    [Header("桥梁方块")]
    public List<GameObject> brige = new List<GameObject>();

    private itemType diceType;
    /// <summary>
    /// Latest elevator roll; a running FloorSet compares its own floor against this to learn
    /// whether a newer roll has replaced it.
    /// </summary>
    private byte floorSet;
    private int[] diceNum;
    private int[] allNum = new int[] { 1, 2, 3, 4, 5, 6 };

    private void Awake()
    {
        if(instance != null)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }


    private void Start()
    {
        //场景开局隐藏桥梁
        for (int i = 0; i < brige.Count; i++)
        {
            brige[i].SetActive(false);
        }
    }

    //设置楼层
    public IEnumerator FloorSet(float time, byte floor)
    {
        // A floor dialogue starts only if none is running, since Dialogue.finish is false while
        // one is open.
        switch (floor)
        {
            case 1:if (Dialogue.Instance.finish) Dialogue.Instance.SetDialogue("Ele1");break;
            case 2:if (Dialogue.Instance.finish) Dialogue.Instance.SetDialogue("Ele2");break;
            case 3:if (Dialogue.Instance.finish) Dialogue.Instance.SetDialogue("Ele3"); break;
            default:if (Dialogue.Instance.finish) Dialogue.Instance.SetDialogue("Ele4"); break;
        }
            



        //修改楼层文本
        elevator.GetComponent<ElevatorSystem>().floorFast = floor;

        //等待玩家进入电梯
        yield return new WaitUntil(() => ElevatorSystem.playerStay);


        //电梯上升或下降
        yield return new WaitForSeconds(time);

        // The floor display changes at once. floor itself is set only after the player is in the
        // elevator and time has passed, and only if no later roll changed floorSet in the
        // meantime.
        if(floor == floorSet)
            elevator.GetComponent<ElevatorSystem>().floor = floorSet;
    }

    #region 
    public void RunElevator(float time)
    {
        if (SwitchManager.switchID != 0)
        {
            if (switchSOB[SwitchManager.switchID - 1].item != null)
            {
                var switchBag = switchSOB[SwitchManager.switchID - 1];
                diceNum = switchBag.item.diceNum;
                diceType = switchBag.item.type;
                if(diceType == itemType.NormalDice)
                {
                    // The roll is one of the faces in q, e.g. diceNum {2,3} gives q {1,4,5,6};
                    // empty q throws.
                    var q = allNum.Except(diceNum).ToArray();
                    floorSet = (byte)q[Random.Range(0, q.Length)];
                    StartCoroutine(FloorSet(time, floorSet));
                }
                else if(diceType == itemType.AngleDice)
                {
                    // Random.Range with ints excludes its maximum, hence the +1; for example
                    // diceNum {2,3,4} gives 2, 3 or 4.
                    floorSet = (byte)Random.Range(diceNum[0], diceNum[diceNum.Length - 1] + 1);
                    StartCoroutine(FloorSet(time, floorSet));
                }
            }
        }
    }
    #endregion

    public void RunBridge()
    {
        if (switchSOB[SwitchManager.switchID - 1].item != null)
        {
            var switchBag = switchSOB[SwitchManager.switchID - 1];
            diceNum = switchBag.item.diceNum;
            diceType = switchBag.item.type;

            byte csNum;
            if (diceType == itemType.NormalDice)
            {
                var q = allNum.Except(diceNum).ToArray();
                csNum = (byte)q[Random.Range(0, q.Length)];
                if (Dialogue.Instance.finish)
                    Dialogue.Instance.SetDialogue("Ele6");
                // Reveals the first csNum blocks, so brige must hold at least as many blocks as
                // the largest possible roll.
                for (int i = 0; i < csNum; i++)
                {
                    brige[i].SetActive(true);
                }
            }
            else if (diceType == itemType.AngleDice)
            {
                csNum = (byte)Random.Range(diceNum[0], diceNum[diceNum.Length - 1] + 1);
                if (Dialogue.Instance.finish)
                    Dialogue.Instance.SetDialogue("Ele6");
                for (int i = 0; i < csNum; i++)
                {
                    brige[i].SetActive(true);
                }
            }
        }
    }
}
