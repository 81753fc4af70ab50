/*
 * Adds a looping AudioSource in Awake that starts with clip a, then in Start picks clip a or b
 * from a saved PlayerPrefs setting.
 */
using UnityEngine;

public class playBgSound : MonoBehaviour
{
    AudioSource bg;
    public AudioClip a, b;
    public float vol;
    void Awake()
    {
        bg = gameObject.AddComponent<AudioSource>();
        bg.playOnAwake = true;
        bg.clip = a;
        bg.loop = true;
        bg.volume = vol;
        bg.spatialBlend = Random.Range(0.5f, 0.95f);
        bg.loop = true;
        bg.Play();
        // Setting spatialBlend to 0 replaces the random value set above, so the sound plays fully
        // 2D.
        bg.spatialBlend = 0;
    }

    // Start is called before the first frame update
    void Start()
    {
        SwitchSound();
    }

    void SwitchSound()
    {
        // GetInt returns 0 when the key is missing, so clip a is the default; any other value
        // keeps the Awake playback unchanged.
        int i = PlayerPrefs.GetInt("PlaybgSound");
        if (i == 0)
        {
            bg.clip = a;
            bg.loop = true;
            bg.Play();
        }
        else if (i == 1)
        {
            bg.clip = b;
            bg.loop = true;
            bg.Play();
        }
    }
}
