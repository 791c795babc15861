/*
 * An animator state behaviour that keeps the CanWalk parameter true while its state runs. It sets
 * the animator speed to the WalkAnimationSpeed parameter and restores the saved speed on exit.
 */
using UnityEngine;

public class SetWalkParameter : StateMachineBehaviour
{
    float originalAnimationSpeed;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("CanWalk", true);
        // Saved before being overwritten. Each entry re-saves whatever speed is current, and exit
        // restores it.
        originalAnimationSpeed = animator.speed;
        animator.speed = animator.GetFloat("WalkAnimationSpeed");
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Reasserted on every update, so anything clearing CanWalk during the state is overridden
        // on the next update.
        animator.SetBool("CanWalk", true);
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("CanWalk", false);
        animator.speed = originalAnimationSpeed;
    }

}
