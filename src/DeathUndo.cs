/*
 * Clears eleven movement, attack and revive flags when the animator enters the state this
 * behaviour is attached to, so that state begins with all of them false.
 */
using UnityEngine;

public class DeathUndo : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Walk", false);
        animator.SetBool("fly", false);
        animator.SetBool("firebreath", false);
        animator.SetBool("glide", false);
        animator.SetBool("Takeoff", false);
        animator.SetBool("landing", false);
        animator.SetBool("WalkBeakAttack", false);
        animator.SetBool("jumpClawsAttack", false);
        animator.SetBool("landBreath1", false);
        animator.SetBool("landBreath2", false);
        animator.SetBool("IsRevive", false);
    }
}
