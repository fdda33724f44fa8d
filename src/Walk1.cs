using UnityEngine;

/// <summary>
/// State behaviour for the walk state. Entering it changes nothing, so any enter-time logic for
/// walking goes in OnStateEnter.
/// </summary>
public class Walk1 : StateMachineBehaviour {

    /// <summary>
    /// Called when the animator enters this state
    /// </summary>
    /// <param name='animator'>The animator controller for this state</param>
    /// <param name='stateInfo'>Information about the transition to this state, such as the normalised length time</param>
    /// <param name='layerIndex'>The index of the Layer this state is on</param>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
