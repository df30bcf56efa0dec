/*
 * Plays one of three clips through the AudioSource on this GameObject, with each call swapping
 * that source's clip and restarting it, so a new sound cuts off the previous one. Blood animation
 * requests are passed on to the GUI manager's shared instance.
 */
using System;
using UnityEngine;

public class PunchAudioManager : MonoBehaviour 
{
    public AudioClip Dish;
    public AudioClip Punch;
    public AudioClip Background;
    public void PlayPunch()
    {
        GetComponent<AudioSource>().clip = Punch;
        GetComponent<AudioSource>().Play();
    }
    public void PlayDish()
    {
        GetComponent<AudioSource>().clip = Dish;
        GetComponent<AudioSource>().Play();
    }
    public void PlayBackground()
    {
        GetComponent<AudioSource>().clip = Background;
        GetComponent<AudioSource>().Play();
    }

    public void StopAudio()
    {
        // Stops whichever clip was last assigned, including the background track.
        GetComponent<AudioSource>().Stop();
    }

    public void PlayRandomSound()
    {

        // The integer Range excludes its maximum, so rand is 0, 1 or 2 and the default case is
        // never taken.
        int rand = UnityEngine.Random.Range(0, 3);
        switch (rand)
        {
            case 0:
                GetComponent<AudioSource>().clip = Dish;
                GetComponent<AudioSource>().Play();
                break;
            case 1:
                GetComponent<AudioSource>().clip = Punch;
                GetComponent<AudioSource>().Play();
                break;
            case 2:
                GetComponent<AudioSource>().clip = Background;
                GetComponent<AudioSource>().Play();
                break;
            default:
                break;
        }

    }

    public void StartBloodAnimation() {
        GUIManager.Instance.StartBloodAnimation();
    }   

}
