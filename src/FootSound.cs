/*
 * Plays a random footstep clip while the player can move and horizontal input is held. It plays at
 * most once per timeTarget seconds and does not interrupt a clip that is still playing.
 */
using System.Collections.Generic;
using UnityEngine;

public class FootSound : MonoBehaviour
{
    public List<AudioClip> footSound = new List<AudioClip>();
    AudioSource soundAudioSource;
    float timeStart;
    public float timeTarget;
    // Start is called before the first frame update
    void Start()
    {
        soundAudioSource=GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Player.Instance.canMove&&Input.GetAxis("Horizontal") != 0f)
        {
            if(Time.time-timeStart>timeTarget)
            {
                // Integer Random.Range excludes its upper bound, so this picks 0 to Count-1. The
                // list needs at least one clip.
                int random = Random.Range(0,footSound.Count);
                if(!soundAudioSource.isPlaying)
                {
                    soundAudioSource.clip=footSound[random];
                    soundAudioSource.Play();
                    
                }
                // Reset even when the source was busy, so a skipped step waits a full interval.
                // For example, a timeTarget of 0.4 gives at most one step every 0.4 s.
                timeStart=Time.time;
            }
        }
    }
}
