/*
 * Ending sequence. Touching the trigger starts one dialogue. When it finishes, the HUD is hidden,
 * a panel fades in over three seconds, a second dialogue starts and the background music is
 * swapped. After that dialogue finishes, the scene at build index 0 is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LastTrigger : MonoBehaviour
{
    public Graphic pannel;
    public AudioSource stop;
    public AudioSource last;
    bool flag1;
    bool flag2;
    public GameObject hp;
  // Start is called before the first frame update
  void Start()
    {
        // Alpha is set to zero instantly, so the later fade starts from transparent.
        pannel.CrossFadeAlpha(0,0,false);
        pannel.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (flag1)
        {
            // flag2 makes this block run only once.
            if (Dialogue.Instance.finish&&!flag2)
            {
                    hp.SetActive(false);
                pannel.gameObject.SetActive(true);
                    pannel.CrossFadeAlpha(1, 3, false);
                    Dialogue.Instance.SetDialogue("DialogueLast2");
                    stop.Stop();
                    stop.gameObject.SetActive(false);
                    last.Play();
                    flag2 = true;
            }
        }
        // Checked every frame once flag2 is set.
        if (flag2)
        {
          if (Dialogue.Instance.finish)
            {
                SceneManager.LoadSceneAsync(0);
            }
        }

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision!=null && collision.gameObject.CompareTag("Player") )
        {
            Dialogue.Instance.SetDialogue("DialogueLast");
            flag1 = true;
        }
    }
}
