/*
 * Clears the Player's isAttack flag when the animator leaves this state.
 */
using UnityEngine;

public class AttackFinish : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<Player>().isAttack = false;
    }
}
