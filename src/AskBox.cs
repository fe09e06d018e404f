/*
 * Runs a question that is answered a single time. While it is unanswered, Update polls the
 * AskBottom on bottom and shows box only while a Player stands there, writes the question and
 * answer strings into their TextMesh fields, and polls each AskAnswer's flag. When a flag is
 * found, the matching Point raises that Player stat by one, getText shows the result text, and
 * isUse stops all further polling from the next frame on.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Names the Player stat that a chosen answer raises; pointType[i] applies to selectList[i].
/// </summary>
public enum Point
{
    bravePoint,
    blessPoint,
    soberPoint
}
public class AskBox : MonoBehaviour
{
    //传送带中的选项
    public List<AskAnswer> selectList = new List<AskAnswer>();
    //每个选项对应的值
    public List<Point> pointType = new List<Point>();
    //选项框
    public GameObject bottom;
    //选项局
    public GameObject box;
    //问题
    public TextMesh question;
    //a1选项
    public TextMesh a1;
    //a2选项
    public TextMesh a2;
    //a3选项
    public TextMesh a3;
    //问题内容
    public string strQuestion;
    //a1选项内容
    public string strA1;
    //a2选项内容
    public string strA2;
    //a3选项内容
    public string strA3;
    //修改值
    string braveStr = "勇气值 + 1";
    /// <summary>
    /// Result texts written into getText, one for each stat.
    /// </summary>
    string blessStr = "祝福值  + 1";
    string soberStr = "冷静值 + 1";
    //问题结果
    public TextMesh getText;
    //是否已经选择
    private bool isUse;
    //是否触地
    private bool isPlayer;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // getText stays hidden until an answer is picked, and is shown every frame after that.
        if (!isUse)
            getText.gameObject.SetActive(false);
        else
            getText.gameObject.SetActive(true);
        //如果没有选择
        if (!isUse)
        {
            // GetPlayer must run before BoxActive, so that the box follows this frame's trigger
            // state.
            GetPlayer();
            BoxActive();
            SelectWait();
            Info();
        }
    }
    //检测player是否在触地位置
    void GetPlayer()
    {
        if(bottom != null)
        {
            // Without bottom, isPlayer keeps whatever value it last had.
            isPlayer = bottom.GetComponent<AskBottom>().isPlayer;
        }
    }
    //是否激活选项选框
    void BoxActive()
    {
        if (isPlayer)
        {
            box.SetActive(true);
        }
        else
            box.SetActive(false);
    }
    //光标状态
    void SelectWait()
    {
        //对内容进行判定
        for (int i = 0; i < selectList.Count; i++)
        {
            //被选中的话
            if (selectList[i].flag)
            {
                //附加功能
                switch (pointType[i])
                {
                    // This switch is indexed in step with selectList, so pointType needs at least
                    // as many entries. Every answer flagged in the same frame is rewarded, because
                    // isUse is only checked in Update.
                    case Point.bravePoint:
                        //修改数值
                        Player.Instance.bravePoint += 1;
                        //显示文本框
                        getText.text = braveStr;
                        if (getText.gameObject.activeSelf == false)
                        {
                            getText.gameObject.SetActive(true);
                        }
                        break;
                    case Point.blessPoint:
                        //修改数值
                        Player.Instance.blessPoint += 1;
                        //显示文本框
                        getText.text = blessStr;
                        if (getText.gameObject.activeSelf == false)
                        {
                            getText.gameObject.SetActive(true);
                        }
                        break;
                    case Point.soberPoint:
                        //修改数值
                        Player.Instance.soberPoint += 1;
                        //显示文本框
                        getText.text = soberStr;
                        if (getText.gameObject.activeSelf == false)
                        {
                            getText.gameObject.SetActive(true);
                        }
                        break;
                }
                //再向正面说明已经选择过了
                isUse = true;
                //关闭整个选项框
                box.SetActive(false);
            }
        }
    }
    //告诉他们说什么
    void Info()
    {
        // Rewritten every frame while unanswered, so edits to the strings show up at once; after
        // answering, the texts keep their last values.
        question.text = strQuestion;
        a1.text = strA1;
        a2.text = strA2;
        a3.text = strA3;
    }
}
