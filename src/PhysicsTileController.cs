/*
 * Gives this body its own copy of its physics material, using the inspector's friction and
 * bounciness, so other bodies sharing the original keep their values.
 */
using UnityEngine;

public class PhysicsTileController : MonoBehaviour
{
     private Rigidbody2D rb;
     private PhysicsMaterial2D physicsMaterial;
     [Header("弹性")]
     public float bounciness;
     [Header("摩擦")]
     public float friction = 0.4f;


     private void Awake()
    {
        // 获取平台的刚体组件
        rb = GetComponent<Rigidbody2D>();
         //更改物理材质信息
        physicsMaterial = Instantiate(rb.sharedMaterial);
        // A material must already be assigned to the Rigidbody2D, since that material is the one
        // cloned.
        physicsMaterial.friction = friction;
        physicsMaterial.bounciness = bounciness;
        rb.sharedMaterial = physicsMaterial;
        
    }

   
}
