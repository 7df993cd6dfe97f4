/*
 * When the animator leaves this state, it is switched off and its object goes back to the Combos
 * pool.
 */
using UnityEngine;
using PathologicalGames;

public class ComboBehavior : StateMachineBehaviour
{
   

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.enabled = false;
        PoolManager.Pools["Combos"].Despawn(animator.transform);
    }
  
 

}
