using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioClip tapSound;

    void Awake()
    {
        instance = this;
    }

    public void PlayTap()
    {
        GetComponent<AudioSource>().PlayOneShot(tapSound);
    }
}
