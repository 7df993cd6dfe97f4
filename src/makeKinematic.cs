using UnityEngine;

/// <summary>
/// Its state-enter hook does nothing.
/// </summary>
public class makeKinematic : StateMachineBehaviour {


    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {


    }


}
