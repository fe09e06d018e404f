/*
 * Spawns pooled copies of objectA every half second at random points inside the rectangle spanned
 * by creatR and creatL. Each copy gets a reference to the pool so its SquareTest can release
 * itself. Releasing deactivates a copy rather than destroying it. The count fields mirror the
 * pool's counters each frame for the inspector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Pool;

public class Pool : MonoBehaviour
{
    public GameObject objectA;

    public int countAll;
    public int countActive;
    public int countInactive;

    ObjectPool<GameObject> pool;

    public Transform creatR;
    public Transform creatL;

    private void Awake()
    {
        // collectionCheck is true, so releasing the same object twice throws. 10 is the initial
        // capacity and 300 the most inactive objects kept; a release beyond that goes to
        // actionOnDestroy.
        pool=new ObjectPool<GameObject>(createFunc,actionOnGet,actionOnRelease ,actionOnDestroy ,true,10,300 );
    }

    GameObject createFunc()
    {
        var obj=Instantiate(objectA,transform);
        // Copies are parented under this object, and the prefab must carry a SquareTest.
        obj.GetComponent<SquareTest>().pool=pool;
        return obj;
    }

    void actionOnGet(GameObject obj)
    { 
        obj.SetActive(true);
    }

    void actionOnRelease(GameObject obj)
    {
        obj.SetActive(false);
    }

    void actionOnDestroy(GameObject obj)
    {
        Destroy(obj);
    }

    private void Start()
    {
        StartCoroutine(Timer1());
    }

    private void Update()
    {
        // One spawn every 0.5 s, with each SquareTest releasing itself after 3 s, gives about six
        // active at once, so the pool soon reuses objects instead of creating them.
        countAll=pool.CountAll;
        countActive=pool.CountActive;
        countInactive=pool.CountInactive; 


    }

    void Spawn()
    {
        var go =pool.Get();
        // x and y are drawn separately between the two markers' coordinates.
        go.transform.position=new Vector2(UnityEngine.Random.Range(creatR.position.x,creatL.position.x),UnityEngine.Random.Range(creatR.position.y,creatL.position.y)) ;
       
    }

    IEnumerator Timer1()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            Spawn();
        }
    }

    private void OnDrawGizmos()
    {
        // The markers are created only when both are missing, so the gizmo can draw before they
        // are set up. They start at the world origin.
        if (creatR==null&&creatL==null)
        {
            creatR=new GameObject("creatR").transform;
            creatR.parent=transform;
            creatL=new GameObject("creatL").transform;
            creatL.parent=transform;
        }
        
        // Draws the rectangle outline, with the two markers as opposite corners.
        Gizmos.color=Color.red;
        Gizmos.DrawLine(creatR.position,new Vector3(creatR.position.x,creatL.position.y));
        Gizmos.DrawLine(new Vector3(creatR.position.x,creatL.position.y),creatL.position);
        Gizmos.DrawLine(creatL.position,new Vector3(creatL.position.x,creatR.position.y));
        Gizmos.DrawLine(new Vector3(creatL.position.x,creatR.position.y),creatR.position);
    }
}
