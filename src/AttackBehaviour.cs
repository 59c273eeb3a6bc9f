/*
 * Clears the animator's "Gattack" bool once the running state passes 35 percent of its normalized
 * time.
 */
using UnityEngine;

public class AttackBehaviour : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.normalizedTime > 0.35f)
        {
            animator.SetBool("Gattack", false);
        }

    }
}
