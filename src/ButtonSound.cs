/*
 * Plays the attached AudioSource on request, gated by the saved "Sound" preference.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour
{
    private AudioSource thisAudio;

    // Use this for initialization
    private void Start()
    {
        thisAudio = transform.GetComponent<AudioSource>();
        GetSoundState();
    }

    private void GetSoundState()
    {
        // A missing preference defaults to 1, so sound is on until something stores another value.
        if(!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void PlaySound()
    {
        if(PlayerPrefs.GetInt("Sound") == 1)
            thisAudio.Play();
    }
}
