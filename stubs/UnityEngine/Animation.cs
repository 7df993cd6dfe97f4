// Stand-in for UnityEngine's animation types (Animator, AnimatorStateInfo, StateMachineBehaviour, AnimationCurve, Keyframe, Gradient): no controller runs; the Animator takes its parameters and keeps none.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
		public void ResetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
		public void SetInteger(string name, int value) { }

		// No state is ever entered: normalizedTime counts seconds since the start, one second to a
		// loop of the placeholder clip.
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo("", Time.time);
	}

	public struct AnimatorStateInfo
	{
		readonly string name;
		public float normalizedTime { get; }
		internal AnimatorStateInfo(string name, float normalizedTime) { this.name = name; this.normalizedTime = normalizedTime; }
		public bool IsName(string name) => this.name == name || "Base Layer." + this.name == name;
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public struct Keyframe
	{
		public float time, value;
	}

	[System.Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];
	}

	public struct GradientColorKey { public Color color; public float time; }
	public struct GradientAlphaKey { public float alpha, time; }

	[System.Serializable]
	public class Gradient
	{
		public GradientColorKey[] colorKeys = new GradientColorKey[0];
		public GradientAlphaKey[] alphaKeys = new GradientAlphaKey[0];
		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = (GradientColorKey[])colorKeys.Clone(); this.alphaKeys = (GradientAlphaKey[])alphaKeys.Clone(); }
	}
}
