/*
 * Clears the Walk and Run flags whenever the animator enters this state.
 */
using UnityEngine;

public class enemyAttack : StateMachineBehaviour {
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Walk", false);
        animator.SetBool("Run", false);
    }
}
