using UnityEngine;

/// <summary>
/// Starts and stops the dragon's looping run and walk sounds.
/// </summary>
public class SoundManager : SingeltonBase<SoundManager>
{
    public AudioSource runSound;
    public AudioSource walkSound;

    public void playRunSound()
    {
        runSound.Play();
    }

    public void stopRunSound()
    {
        runSound.Stop();
    }

    public void playWalkSound()
    {
        walkSound.Play();
    }

    public void stopWalkSound()
    {
        walkSound.Stop();
    }
}
