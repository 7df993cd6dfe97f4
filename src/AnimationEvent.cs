using UnityEngine;

//this class uses the animtator base class frame work to get animation events
//with timings associated with animations 
//
//this allow us to attach fx, sounds, attacks to different timings of an animation 
//in situations where we don't know what the underlying animation might be
//this is useful for Bump because it determines what animations it needs to run
//during runtime, witch changes the order of his animations

public class AnimationEvent : StateMachineBehaviour
{
    public AnimationEventType enter_animation_event;
    public EventAtTime[] animation_event; //events that happen at a certin animation point eg: an attack part way through
    public AnimationEventType exit_animation_event;

    int event_count;

    /// <summary>
    /// Each name is sent as a method name through SendMessage, so renaming a member breaks its
    /// receiver.
    /// </summary>
    public enum AnimationEventType
    {
        none,
        doneAttack,
        jumpAtBumbo,
        jumpBack,
        shootBullet,
        translateToBumbo,
        HurtBumbo,
        Hurt,
        doneHurt,
        Summon,
        castMySpell
    }

    //do something when we enter the animation - ie: ready the attack before it hits
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if ((enter_animation_event != AnimationEventType.none) && (animator.gameObject != null && enter_animation_event.ToString() != "Hurt"))
            animator.gameObject.SendMessage(enter_animation_event.ToString(), 0);

        event_count = 0;
        // An event at time 0 is sent on entry with 0 instead of time_to_end, then counted so the
        // update loop skips it.
        if (animation_event.Length > 0 && animator.gameObject != null && animation_event[0].time == 0.0f)
        {
            if (animation_event.Length > 0 && animation_event[0].animation_event.ToString() != "Hurt")
                animator.gameObject.SendMessage(animation_event[0].animation_event.ToString(), 0);

            event_count++;
        }
    }

    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        float t = stateInfo.normalizedTime;

        // Fires every event whose time has passed, so several can go out in one frame; this relies
        // on animation_event being sorted by ascending time. event_count resets only on enter, so
        // a looping state fires each event once per entry.
        while (event_count < animation_event.Length && t >= animation_event[event_count].time && animator.gameObject != null)
        {

            if (animation_event.Length > 0 && animation_event[event_count].animation_event.ToString() != "Hurt")
                animator.gameObject.SendMessage(animation_event[event_count].animation_event.ToString(), animation_event[event_count].time_to_end);

            event_count++;
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // time to do something when we're done with the animation
        if ((exit_animation_event != AnimationEventType.none) && (animator.gameObject != null && exit_animation_event.ToString() != "Hurt"))
            animator.gameObject.SendMessage(exit_animation_event.ToString(), 0);
    }
}

// a structure that contains events and the place in the animation curve to execute them at
[System.Serializable]
public class EventAtTime
{
    public AnimationEvent.AnimationEventType animation_event;
    /// <summary>
    /// Normalized time: 0.5 fires halfway through the first play.
    /// </summary>
    public float time;
    public float time_to_end;
}
