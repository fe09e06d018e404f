/*
 * Shows a prompt while the player is inside this trigger. On left click or E it hands in mission
 * 2: it changes the text, adds mission 4 unless mission 3 is still held, and removes mission 2.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class ButtonTest : MonoBehaviour
{
    public GameObject message;
    public TextMeshPro textMeshPro;

    private bool triggerStay;

    // Start is called before the first frame update
    void Start()
    {
        message.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // triggerStay is set on enter and cleared on exit, so input counts only while the player
        // is inside.
        if (triggerStay)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.E))
            {
                // Without mission 2 the press does nothing, so pressing again after handing in
                // changes nothing.
                if (MissionManager.Instance.missionGet[2])
                {
                    textMeshPro.text = "Make Unity Great Again";
                    if (!MissionManager.Instance.missionGet[3] && MissionManager.Instance.missionGet[2])
                    {
                        MissionManager.Instance.MissionAdd(4, "貌似没有任务了捏");
                    }
                    MissionManager.Instance.MissionDelete(2);
                }

            }
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
            triggerStay = true;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            message.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag != "Player")
            return;
        triggerStay = false;
        message.SetActive(false);
    }
}
