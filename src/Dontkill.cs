using UnityEngine;

public class Dontkill : MonoBehaviour
{
    int bravePoint;
    int blessPoint;
    int soberPoint;
    void Start()
    {
        // Survives scene loads; reloading this scene creates another copy.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
