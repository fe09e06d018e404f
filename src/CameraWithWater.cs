/*
 * Each frame, puts the camera at the player's x plus a fixed offset, at a fixed height and at the
 * player's z.
 */
using UnityEngine;

public class CameraWithWater : MonoBehaviour
{
    public GameObject player;

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.position =new Vector3( player.transform.position.x+5.863562f,-1.07759f,player.transform.position.z);
       
    }
}
