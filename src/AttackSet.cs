/*
 * Switches this object's AudioSource between the attack and loop clips as DuelManager's duel state
 * changes, and holds the player still during a duel; flag stores the last seen state so each
 * switch runs once.
 */
using UnityEngine;

public class AttackSet : MonoBehaviour {
    AudioSource audioSource;
    public AudioClip loop, attack;
    bool flag;

    private void Start() {
        audioSource = GetComponent<AudioSource>();
    }

    private void Update() {
        // On the first frame of a duel, restart playback with the attack clip.
        if (DuelManager.instance.isDuel && !flag) {
            audioSource.Stop();
            audioSource.clip = attack;
            audioSource.Play();
            flag = true;
        } else if (!DuelManager.instance.isDuel && flag) {
            // Avoids restarting the loop if it is already the current clip.
            if (audioSource.clip != loop) {
                audioSource.Stop();
                audioSource.clip = loop;
                audioSource.Play();
            }
            flag = false;
            Player.Instance.canMove = true;
        } else {
            // Throughout a duel, movement stays off and velocity is zeroed every frame.
            if(flag) {
                Player.Instance.canMove = false;
                Player.Instance.GetComponent<Rigidbody2D>().velocity = Vector3.zero;   
            }
        }
    }
} 
