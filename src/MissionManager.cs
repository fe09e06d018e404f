/*
 * Keeps a vertical list of mission entries as children of this object, and missionGet records
 * which mission numbers are currently held. MissionAdd and MissionDelete create and destroy
 * entries named by mission number. MissionUpdate runs every frame and restacks all children one
 * height apart, so gaps close after a deletion.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// 场景对话任务
/// </summary>
public class MissionManager : MonoBehaviour
{
    public static MissionManager Instance;
    /// <summary>
    /// Indexed by mission number, so valid numbers are 0 to 51.
    /// </summary>
    public bool[] missionGet = new bool[52];
    public GameObject mission;
    [SerializeField]
    private float height = 1f;

    private int missionCount;


    private void Awake()
    {
        Instance = this;

    }


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        MissionUpdate();
    }



    public void MissionSet()
    {
        for (int i = 0; i < missionCount; i++)
        {
            Vector3 position = new Vector3(transform.position.x, transform.position.y - height * (i + 1), transform.position.z);
            GameObject go = Instantiate(mission, position, Quaternion.identity, transform);
            go.name = "Mission" + (i + 1).ToString();
        }
    }


    /// <summary>
    /// 添加任务
    /// </summary>
    public void MissionAdd(int missionNum, string str)
    {
        // A number that is already held makes no new entry but still leaves its flag true, so
        // adding it twice is harmless.
        if (!missionGet[missionNum])
        {
            Vector3 position = new Vector3(transform.position.x, transform.position.y - height * (transform.childCount + 1), transform.position.z);
            GameObject go = Instantiate(mission, position, Quaternion.identity, transform);
            go.name = "Mission" + missionNum;
            go.GetComponentInChildren<TextMeshProUGUI>().text = str;
            ++missionCount;
        }

        missionGet[missionNum] = true;

    }

    /// <summary>
    /// 删除任务
    /// </summary>
    /// <param name="missionNum"></param>
    public void MissionDelete(int missionNum)
    { 
        // The entry is looked up by the name MissionAdd gave it, Mission followed by the number.
        Destroy(GameObject.Find("Mission" + missionNum));
        --missionCount;
        missionGet[missionNum] = false;
    }
    /// <summary>
    /// 任务栏排序
    /// </summary>
    public void MissionUpdate()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).position = new Vector3(transform.position.x, transform.position.y - height * i, transform.position.z);
        }
    }
}
