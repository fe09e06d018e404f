/*
 * Opening sequence of the first scene, run as a chain of stages in Update. Start freezes the
 * player and plays Dialogue1. Each later stage waits for the dialogue to finish and for a timer,
 * then fades two graphics in or out; the last stage adds mission 1 and lets the player drift down
 * under weak gravity. Control returns when S1Player sets initFlag and the current dialogue
 * finishes, which sets over. If over is already true in the inspector, the sequence is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class S1M1 : MonoBehaviour
{
    public GameObject hp;
    public Graphic graphic1;
    public Graphic graphic2;
    public TextMeshProUGUI text;
    public GameObject backGround;
    public bool over;
    public PlayerData data;
    bool enableVelocity;
    bool flag1;
    bool flag2;
    bool flag3;
    bool flag4;
    public bool initFlag;
    bool timer1;
    bool timer2;
    bool timer3;
    float timeStart;
    private void Start()
    {
        if (!over)
        {
            hp.SetActive(false);
            Player.Instance.canMove = false;
            Player.Instance.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // graphic1 fades out over 3 s, while graphic2 is hidden at once.
            graphic1.CrossFadeAlpha(0, 3, false);
            graphic2.CrossFadeAlpha(0, 0, false);

            Dialogue.Instance.SetDialogue("Dialogue1");

            flag1 = true;
        }

    }
    void Update()
    {
        if (!over)
        {
            // Only one timer runs at a time. Each one, on expiry, sets the flag that opens the
            // next stage and restarts timeStart.
            if (timer1)
            {
                if (Time.time - timeStart > 2f)
                {
                    timeStart = Time.time;
                    flag2 = true;
                    timer1 = false;
                }
            }
            else if (timer2)
            {
                if (Time.time - timeStart > 5f)
                {
                    timeStart = Time.time;
                    flag3 = true;
                    timer2 = false;
                }
            }
            else if (timer3)
            {
                if (Time.time - timeStart > 3f) { timeStart = Time.time; flag4 = true; timer3 = false; }
            }

            // Trace: after Dialogue1 both graphics fade in. 2 s later, stage two fades them out
            // over 3 s, starts dialogue2 3 s after that and arms a 5 s timer. The expiry opens
            // stage three only once dialogue2 has finished.
            if (flag1 && Dialogue.Instance.finish)
            {
                    flag1 = false;
                    graphic1.CrossFadeAlpha(1, 1, false);
                    graphic2.CrossFadeAlpha(1, 1, false);
                    timeStart = Time.time;
                    timer1 = true;
            }
            else if (flag2 && Dialogue.Instance.finish)
            {
                    flag2 = false;
                    StartCoroutine(AlphaTimer(graphic1, 0, 3, false, 3));
                    StartCoroutine(AlphaTimer(graphic2, 0, 3, false, 3));
                    StartCoroutine(DialogueTimer(3, "dialogue2"));
                    timeStart = Time.time;
                    timer2 = true;
            }
            else if (flag3 && Dialogue.Instance.finish)
            {
                    flag3 = false;
                    // Stage three shows the new caption and fades the graphics in. 3 s later, the
                    // last stage fades them out.
                    text.text = "又过了十多分钟...";
                    graphic1.CrossFadeAlpha(1, 1, false);
                    graphic2.CrossFadeAlpha(1, 1, false);
                    timeStart = Time.time;
                    timer3 = true;
            }
            else if (flag4)
            {
                graphic1.CrossFadeAlpha(0, 1, false);
                graphic2.CrossFadeAlpha(0, 1, false);
                flag4 = false;

                //任务触发
                MissionManager.Instance.MissionAdd(1, "寻找离开这里的方法...");
                // From here, the physics block below switches from pinning the player to a slow
                // fall.
                enableVelocity = true;
                hp.SetActive(true);
            }


            // Reapplied every frame, so changes made elsewhere to these values are overwritten.
            // Before the last stage, the player is pinned with no gravity.
            if (enableVelocity == false)
            {
                Player.Instance.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                Player.Instance.GetComponent<Rigidbody2D>().gravityScale = 0;
                Player.Instance.canMove = false;
            }
            else if (!initFlag && enableVelocity)
            {
                // After the last stage, the player falls with gravity 0.05 but has no control
                // until initFlag is set by S1Player on entering StartArea.
                Player.Instance.canMove = false;
                Player.Instance.GetComponent<Rigidbody2D>().gravityScale = 0.05f;
            }
            else if (initFlag && Dialogue.Instance.finish)
            {
                // Normal gravity and control return once the dialogue S1Player started has
                // finished.
                Player.Instance.GetComponent<Rigidbody2D>().gravityScale = 1f;
                Player.Instance.canMove = true;
                backGround.SetActive(false);
                over = true;
            }

        }
        else
        {
            // Once over is true, movement is enabled and the background hidden every frame.
            Player.Instance.canMove = true;
            backGround.SetActive(false);
        }
    }
    /// <summary>
    /// Starts the fade at once. The wait only keeps this coroutine alive for time seconds and
    /// delays nothing else.
    /// </summary>
    IEnumerator AlphaTimer(Graphic graphic, float alpha, float duration, bool ignoreTimeScale, float time)
    {
        graphic.CrossFadeAlpha(alpha, duration, ignoreTimeScale);
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Starts a dialogue after a delay without blocking Update.
    /// </summary>
    IEnumerator DialogueTimer(float time, string dialoguePath)
    {
        yield return new WaitForSeconds(time);
        Dialogue.Instance.SetDialogue(dialoguePath);
    }
}
