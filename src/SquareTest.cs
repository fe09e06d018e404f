/*
 * Pooled square that grows while the mouse is over it and returns itself to the pool set by Pool
 * three seconds after each activation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Pool;

public class SquareTest : MonoBehaviour
{     public  ObjectPool<GameObject> pool;

    private bool coroutineFlag;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void Update()
    {
        MouseSelect();
        // coroutineFlag stays true while the timer runs and is cleared just before release. Each
        // time the pool hands the object out again, a new 3 s timer starts.
        if (coroutineFlag==false)
        {
            StartCoroutine(Timer());
            coroutineFlag = true;
        }
        
    }

    void MouseSelect()
    {
        // Needs a camera tagged MainCamera. A zero-length raycast at the cursor's world point
        // returns the collider under it.
        Vector2 mousePos=Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit=Physics2D.Raycast(mousePos,Vector2.zero);
        if (hit.collider!=null&&hit.collider.gameObject==this.gameObject)
        {
            // A hovered square shows at 1.2 scale; any other resets to 1.
            transform.localScale=new Vector3(1.2f,1.2f,1);
            
            if (Input.GetMouseButtonDown(0))
            {
                
                
            }
            
        }else
        {
            transform.localScale=new Vector3(1,1,1);       }
        
    }
//离开摄像机视野范围
    private void OnBecameInvisible()
    {
        
    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(3f);
        coroutineFlag = false;
        pool.Release(this.gameObject);

    }
}
