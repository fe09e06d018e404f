/*
 * When the player enters while holding mission 3, plays Dialogue3, adds mission 4 unless mission 2
 * is held, and removes mission 3.
 */
using UnityEngine;

public class Trigger1 : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player" && MissionManager.Instance.missionGet[3])
        {
            Dialogue.Instance.SetDialogue("Dialogue3");
            if (!MissionManager.Instance.missionGet[2] && MissionManager.Instance.missionGet[3])
            {
                MissionManager.Instance.MissionAdd(4, "貌似没有任务了捏");
            }
            MissionManager.Instance.MissionDelete(3);
        }
    }
}
