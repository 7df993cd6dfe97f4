using UnityEngine;
using DG.Tweening;

/// <summary>
/// Switches a camera between the full screen and the offset view, which keeps the room in the
/// part of the screen left of the side GUI. The camera's own transform belongs to the shake and
/// sway scripts and its parent to the camera moves, so the switch works on the viewport rect.
/// </summary>
public class CameraView : MonoBehaviour
{
	public enum PerspectiveType
	{
		Full,
		Offset
	}

	/// <summary>
	/// Share of the screen width the side GUI covers in the offset view.
	/// </summary>
	public float sideGUIWidth = 0.25f;

	public PerspectiveType perspective;

	/// <summary>
	/// 0 for the full view, 1 for the offset view; in between while a transition runs.
	/// </summary>
	private float offset;
	private Tween transition;

	/// <summary>
	/// Drops a transition left running and starts from the full view.
	/// </summary>
	public void Init()
	{
		fullPerspective();
	}

	/// <summary>
	/// mod is the length of the transition in seconds.
	/// </summary>
	public void transitionToPerspective(PerspectiveType _type, float mod = 1f)
	{
		perspective = _type;
		transition.Kill();
		transition = DOTween.To(() => offset, SetOffset, _type == PerspectiveType.Offset ? 1f : 0f, mod).SetEase(Ease.InOutQuad);
	}

	public void fullPerspective()
	{
		perspective = PerspectiveType.Full;
		transition.Kill();
		SetOffset(0f);
	}

	public void offsetPerspective()
	{
		perspective = PerspectiveType.Offset;
		transition.Kill();
		SetOffset(1f);
	}

	private void SetOffset(float _offset)
	{
		offset = _offset;
		GetComponent<Camera>().rect = new Rect(0f, 0f, 1f - sideGUIWidth * offset, 1f);
	}
}
