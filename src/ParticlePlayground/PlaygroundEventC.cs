using UnityEngine;

namespace ParticlePlayground {
	// Playground event
	[System.Serializable]
	public class PlaygroundEventC {

		// Whether this event is enabled
		public bool enabled = true;

		// Whether this event will be accessible directly from the PlaygroundParticleManager
		public bool sendToManager;
		
		// Whether the target and event has been initialized
		[System.NonSerialized] public bool initializedTarget;
		[System.NonSerialized] public bool initializedEvent;

		// Playground event target
		public PlaygroundParticlesC target;

		// Playground behaviour broadcast type
		public EVENTBROADCASTC broadcastType;
		
		// Playground event type
		public EVENTTYPEC eventType;

		// Event properties
		// Inheritance
		public EVENTINHERITANCEC eventInheritancePosition, eventInheritanceVelocity, eventInheritanceColor;
		// Position
		// Local
		public Vector3 eventPosition;
		// Velocity
		public VALUEMETHOD velocityValueMethod;
		// Random
		public MINMAXVECTOR3METHOD velocityRandomMethod;
		// Local
		public Vector3 eventVelocity, eventVelocityMin;
		// Color
		public Color32 eventColor = Color.white;
		
		// Event amount
		public int eventEmitCount = 1;
		// Event timer
		public float eventTime = 1f;
		// Collision threshold
		public float collisionThreshold = 10f;
		// Velocity mulitplier
		public float velocityMultiplier = 1f;

		// Event timer
		float timer;

		// Playground particle event
		public event OnPlaygroundParticle particleEvent;

		// Initialize the target and event
		public void Initialize () {
			// The target counts only when its GameObject is active both locally and in the
			// hierarchy and the component itself is enabled.
			initializedTarget = target != null && target.gameObject.activeSelf && target.gameObject.activeInHierarchy && target.enabled;
			initializedEvent = particleEvent != null;
		}

		// Update timer
		public bool UpdateTime () {
			bool eventTimeout = false;
			timer += PlaygroundC.globalDeltaTime;
			// The timer resets to zero rather than subtracting eventTime, so overshoot is dropped:
			// with eventTime 1 and a timer reaching 1.02, the 0.02 is lost. At most one timeout is
			// reported per call.
			if (timer >= eventTime) {
				eventTimeout = true;
				timer = 0;
			}
			return eventTimeout;
		}

		// Set event timer
		public void SetTimer (float newTime) {
			// Setting this to eventTime or more makes the next UpdateTime report a timeout.
			timer = newTime;
		}

		// Send event using static information from this class
		public void SendParticleEvent (PlaygroundEventParticle eventParticle) {
			// The check uses the flag captured by Initialize, so listeners added afterwards
			// are not called until Initialize runs again.
			if (initializedEvent && particleEvent != null) particleEvent(eventParticle);
		}

		// Clone this event
		public PlaygroundEventC Clone () {
			// The clone's initialized flags start false, so Initialize must run before it can
			// send.
			PlaygroundEventC newEvent = new PlaygroundEventC ();

			// Event properties
			newEvent.enabled = enabled;
			newEvent.sendToManager = sendToManager;
			newEvent.target = target;
			newEvent.eventType = eventType;
			newEvent.eventInheritancePosition = eventInheritancePosition;
			newEvent.eventInheritanceVelocity = eventInheritanceVelocity;
			newEvent.eventInheritanceColor = eventInheritanceColor;
			newEvent.eventPosition = eventPosition;
			newEvent.eventVelocity = eventVelocity;
			newEvent.eventVelocityMin = eventVelocityMin;
			newEvent.velocityRandomMethod = velocityRandomMethod;
			newEvent.velocityValueMethod = velocityValueMethod;
			newEvent.eventColor = eventColor;
			newEvent.eventEmitCount = eventEmitCount;
			newEvent.eventTime = eventTime;
			newEvent.collisionThreshold = collisionThreshold;
			newEvent.velocityMultiplier = velocityMultiplier;
			// The clone receives the current invocation list, so later subscriptions to either
			// event do not reach the other.
			newEvent.particleEvent = particleEvent;
			newEvent.broadcastType = broadcastType;

			return newEvent;
		}

	}
}
