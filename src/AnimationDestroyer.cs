/*
 * Destroys the animator's whole GameObject when the attached animator state is exited.
 */
using UnityEngine;

public class AnimationDestroyer : StateMachineBehaviour
{

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(animator.gameObject);
    }


}
