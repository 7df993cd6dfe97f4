/*
 * Animator state behaviour that, on entering its state, calls the method named in message on the
 * animated GameObject.
 */
using UnityEngine;

public class changeState : StateMachineBehaviour {

	public string message;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// SendMessage by default requires a receiver, so an empty or misspelled message logs an
		// error.
		animator.gameObject.SendMessage(message);
	}

}
