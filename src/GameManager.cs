using UnityEngine;

public class GameManager : SingeltonBase<GameManager>
{
    public enum SoundState
    {
        FIREBREATHSOUND,
    }
    public AudioSource fireBreathSound;

    /// <summary>
    /// Plays the sound that the state names.
    /// </summary>
    public void ChangeState(SoundState state)
    {
        switch (state)
        {
            case SoundState.FIREBREATHSOUND:
                fireBreathSound.Play();
                break;
        }
    }
}
