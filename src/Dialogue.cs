/*
 * Runs a paged dialogue box. SetDialogue loads a text file, locks the player and shows the first
 * line; each Space press then types out the next line until the lines run out, and then the box
 * fades away and movement returns. canSpace gates Space, so Space is ignored during the fade-in
 * and while a line is still typing. finish and finishPro tell other scripts whether a new dialogue
 * may start, and finishPro turns true one second after finish.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

/// <summary>
/// 该脚本应该挂在场景商店的序列对话框上
/// </summary>


public class Dialogue : MonoBehaviour
{
    public static Dialogue Instance;

    [HideInInspector]
    public GameObject dialogueBox;


    [Header("对话表情列表")]
    public List<Sprite> imageList = new List<Sprite>();
    [Header("文本的打字音效")]
    public List<AudioClip> clipList = new List<AudioClip>();

    private CanvasGroup canvasGroup;
    private AudioSource audioSource;

    private TextMeshProUGUI textMeshPro;

    [Header("当前表情")]
    public Image image;

    private string path;
    /// <summary>
    /// Each line ends with a separator character and a two-digit sprite index into imageList; for
    /// example "Hi 03" shows sprite 3 with the text "Hi".
    /// </summary>
    private string[] dialogueList;
    private int dialogueLength;
    private int count;

    [Header("文本框的渐入渐出时间")]
    public float logInSpeed = 1f;

    [Header("文本时长")]
    public float duration;

    private bool canSpace;
    private Tween textAnime;

    public bool finish;

    public bool finishPro = true;

    private void Awake()
    {
        Instance = this;
        dialogueBox = transform.GetChild(0).gameObject;
        textMeshPro = GetComponentInChildren<TextMeshProUGUI>();
        audioSource = GetComponent<AudioSource>();
        canvasGroup = GetComponent<CanvasGroup>();
        dialogueBox.SetActive(false);
        //image对象父级别应当是画布，否则出问题
        image.gameObject.SetActive(false);
    }

    private void Update()
    {
        DialogueSystem();
    }

    private void DialogueSystem()
    {
        if (Input.GetKeyDown(KeyCode.Space) && canSpace)
        {
            if (count < dialogueLength && count != 0)
            {
                image.sprite = imageList[int.Parse(dialogueList[count].Substring(dialogueList[count].Length - 2, 2))];
                PlayText(dialogueList[count].Substring(0, dialogueList[count].Length - 3));
                count++;
            }
            else
            {
                // count is 0 only before any dialogue has started, so in that case Space does
                // nothing.
                if (count != 0)
                {
                    canvasGroup.DOFade(0, logInSpeed).OnComplete(() =>
                    {
                        dialogueBox.SetActive(false);
                        image.gameObject.SetActive(false);
                        Player.Instance.canMove = true;
                        finish = true;
                        canSpace = false;
                        StartCoroutine(waitFinish());
                    });
                }
            }
        }
    }


    /// <summary>
    /// 读取StreamingAssets中的对话文本并开始对话
    /// </summary>
    public void SetDialogue(string file)
    {
        canSpace = false;

        ////在文本开始前，有一个渐入过程
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, logInSpeed).OnComplete(() =>
        {
            canSpace = true;
        });


        //获取文本路径并赋给dialogueList
        path = Path.Combine(Application.streamingAssetsPath, file + ".md");
        // Lines are read from StreamingAssets as the file name plus .md, so File.ReadAllLines
        // throws if that file is absent.
        dialogueList = File.ReadAllLines(path);

        dialogueLength = dialogueList.Length;
        count = 0;
        dialogueBox.SetActive(true);
        image.gameObject.SetActive(true);

        //玩家锁定
        Player.Instance.canMove = false;
        // Velocity is zeroed as well as canMove cleared, so the player does not keep sliding
        // during the dialogue.
        Player.Instance.GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        //表情设置
        image.sprite = imageList[int.Parse(dialogueList[count].Substring(dialogueList[count].Length - 2, 2))];

        //文本动画
        textMeshPro.text = dialogueList[count].Substring(0, dialogueList[count].Length - 3);


        PlayText(dialogueList[0].Substring(0, dialogueList[count].Length - 3));
        count++;

        finish = false;

        finishPro = false;
    }

    private void PlayText(string msg)
    {

        canSpace = false;
        string text = "";
        textMeshPro.text = "";
        // DOText reveals msg over duration seconds. OnUpdate plays a random typing clip each time
        // the visible text has changed since the last tween update, and OnComplete turns Space
        // back on.
        textAnime = textMeshPro.DOText(msg, duration).OnUpdate(() =>
        {
            if (text != textMeshPro.text)
            {
                audioSource.PlayOneShot(clipList[Random.Range(0, clipList.Count)]);
                text = textMeshPro.text;
            }
        })
        .OnComplete(() =>
        {
            canSpace = true;
        });
    }

    public bool DialogueFinish()
    {
        return true;
    }

    IEnumerator waitFinish()
    {
        yield return new WaitForSeconds(1f);
        finishPro = true;
    }
}
