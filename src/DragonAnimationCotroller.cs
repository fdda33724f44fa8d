/*
 * Drives the dragon's animator from a single chosen state: callers set DragonAimation, then call
 * ChnageAnimation, which turns that state into one animator parameter and, for idle, fly and walk,
 * starts or stops the matching sound. Setting a state never clears earlier ones; resetAllstates
 * clears part of them. The animator's playback speed is either scaled from the selected item's
 * jump value or put back to 1.
 */
using UnityEngine;

public class DragonAnimationCotroller : MonoBehaviour
{
    /// <summary>
    /// Enum names do not always match the parameter they set; landBreath, for example, sets
    /// jumpClawsAttack, so go by the switch below.
    /// </summary>
    public enum AnimStates
    {
        idle,
        fly,
        takeoff,
        landing,
        gliding,
        walk,
        flyattack,
        landattack,
        firebreath,
        landDeath,
        flyingDeath,
        fallToGround,
        landBreath,
        landBreath1,
        landBreath2,
        levelcompletionfirebreath,
        revive,
        throwFireBall,
    }
    public AnimStates DragonAimation;
    public Animator DragonAnimatior;
    public DragonController dragonController;

    void Start()
    {
        // Only records the state; the animator itself is not touched until ChnageAnimation runs.
        DragonAimation = AnimStates.idle;
    }

    public void ChnageAnimation()
    {
        // Each of the eighteen states has a case; most set a bool to true, while fallToGround and
        // throwFireBall fire triggers instead.
        switch (DragonAimation)
        {
            case AnimStates.idle:
                DragonAnimatior.SetBool("Idle", true);
                // Going idle stops both movement sounds; states other than idle, fly and walk
                // leave the current sound as it is.
                SingeltonBase<SoundManager>.Instance.stopRunSound();
                SingeltonBase<SoundManager>.Instance.stopWalkSound();
                break;
            case AnimStates.fly:
                DragonAnimatior.SetBool("fly", true);
                SingeltonBase<SoundManager>.Instance.playRunSound();
                break;
            case AnimStates.takeoff:
                DragonAnimatior.SetBool("Takeoff", true);
                break;
            case AnimStates.landing:
                DragonAnimatior.SetBool("landing", true);
                break;
            case AnimStates.gliding:
                DragonAnimatior.SetBool("glide", true);
                break;
            case AnimStates.walk:
                DragonAnimatior.SetBool("Walk", true);
                SingeltonBase<SoundManager>.Instance.playWalkSound();
                break;
            case AnimStates.landattack:
                DragonAnimatior.SetBool("WalkBeakAttack", true);
                break;
            case AnimStates.firebreath:
                DragonAnimatior.SetBool("firebreath", true);
                break;
            case AnimStates.landDeath:
                DragonAnimatior.SetBool("death", true);
                break;
            case AnimStates.flyingDeath:
                DragonAnimatior.SetBool("deathAirToFall", true);
                break;
            case AnimStates.fallToGround:
                DragonAnimatior.SetTrigger("hitTheGround");
                break;
            case AnimStates.landBreath:
                DragonAnimatior.SetBool("jumpClawsAttack", true);
                break;
            case AnimStates.landBreath1:
                DragonAnimatior.SetBool("landBreath1", true);
                break;
            case AnimStates.landBreath2:
                DragonAnimatior.SetBool("landBreath2", true);
                break;
            case AnimStates.flyattack:
                DragonAnimatior.SetBool("flyClawAttack", true);
                break;
            case AnimStates.levelcompletionfirebreath:
                DragonAnimatior.SetBool("taunt", true);
                break;
            case AnimStates.revive:
                DragonAnimatior.SetBool("IsRevive", true);
                break;
            case AnimStates.throwFireBall:
                DragonAnimatior.SetTrigger("getHitInAir");
                break;
        }
    }

    public void resetAllstates()
    {
        // Clears ten bools and any pending hitTheGround trigger; landing, firebreath,
        // WalkBeakAttack, jumpClawsAttack, landBreath1, landBreath2 and taunt stay as they were,
        // as does the getHitInAir trigger.
        DragonAnimatior.SetBool("Idle", false);
        DragonAnimatior.SetBool("fly", false);
        DragonAnimatior.SetBool("Takeoff", false);
        DragonAnimatior.SetBool("glide", false);
        DragonAnimatior.SetBool("Walk", false);
        DragonAnimatior.SetBool("flyClawAttack", false);
        DragonAnimatior.SetBool("hitTheGround", false);
        DragonAnimatior.SetBool("IsRevive", false);
        DragonAnimatior.SetBool("deathAirToFall", false);
        DragonAnimatior.SetBool("death", false);
        DragonAnimatior.ResetTrigger("hitTheGround");
    }

    private void setBreathSpeed()
    {
        // Picks the jump value of the item at Constants.HorseIndex 0..4 and sets speed to value /
        // 10 + 1, so 0 plays at normal speed and 10 at double; any other index leaves the speed
        // unchanged.
        if (Constants.HorseIndex == 0)
        {
            DragonAnimatior.speed = UserPrefs.Item1Jump / 10 + 1;
            return;
        }
        if (Constants.HorseIndex == 1)
        {
            DragonAnimatior.speed = UserPrefs.Item2Jump / 10 + 1;
            return;
        }
        if (Constants.HorseIndex == 2)
        {
            DragonAnimatior.speed = UserPrefs.Item3Jump / 10 + 1;
            return;
        }
        if (Constants.HorseIndex == 3)
        {
            DragonAnimatior.speed = UserPrefs.Item4Jump / 10 + 1;
            return;
        }
        if (Constants.HorseIndex == 4)
        {
            DragonAnimatior.speed = UserPrefs.Item5Jump / 10 + 1;
            return;
        }
    }

    private void setDefaultSpeed()
    {
        // Restores the normal playback rate after the scaled speed above.
        DragonAnimatior.speed = 1;
    }
}
