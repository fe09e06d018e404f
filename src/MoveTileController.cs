/*
 * Moves a platform back and forth between its starting position and the toPOS marker at constant
 * speed, pausing stayTime seconds at each end. A single coroutine started in Start does all the
 * motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveTileController : MonoBehaviour
{   
    [Header("终点")]
    public Transform toPOS;

    [Header("移动的速度")]
    public float speed;

    [Header("停留时间")]
    public float stayTime;

    //目标点
    private Vector3 targetPos;
    //出生点
    private Vector3 startPos;
    //方向
    private Vector3 dir;
    private void Start()
    {
        Init();
        StartCoroutine(IEMove());
    }

    /// <summary>
    /// 初始化信息
    /// </summary>
    private void Init()
    {
        startPos = transform.position;
        // The marker is moved under this object's parent, so moving the tile does not carry it
        // along. Its position is then read once.
        toPOS.SetParent(transform.parent);
        targetPos = toPOS.position;
        dir = (targetPos - transform.position).normalized;
    }


    private IEnumerator IEMove()
    {
        while(true)
        {
            //获取移动距离
            Vector3 moveDis = dir * speed * Time.deltaTime;

            //如果到达目标位置,就停留,
            if(Vector3.Distance(targetPos,transform.position)<=moveDis.magnitude)
            {
                transform.position = targetPos;
                //等待
                yield return new WaitForSeconds(stayTime);
                //转换运动方向
                ChangePos();
            }
            else
                //如果未达到终点直接进行运动
            {
                transform.position = transform.position + moveDis;
                yield return null;
            }
        }
        
    }

    /// <summary>
    /// 切换上一个目标点，切换方向
    /// </summary>
    private void ChangePos()
    {
        //根据之前的目标点进行切换
        if (targetPos == startPos)
        {
            // targetPos was copied from startPos or toPOS.position, so these comparisons match
            // exactly.
            targetPos = toPOS.position;
        }
        else if (targetPos == toPOS.position)
        {
            targetPos = startPos;
        }

        // The direction is recomputed from the current position, which equals the old target after
        // the snap.
        dir = (targetPos - transform.position).normalized;
       
    }

}
