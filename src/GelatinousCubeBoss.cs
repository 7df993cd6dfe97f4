/// <summary>
/// Animates a boss made of a cube body and five swappable face objects, using DOTween on the face
/// transforms, cubeParent, cube, the inherited enemySprites transform and the rotateSpeed field.
/// Each Animate method first kills every tween tagged with the inherited tweenID, then calls
/// SetFace so only the matching face shows. It then builds new sequences and tags the outermost
/// one, and any rotateSpeed tween, with that same ID, so the next Animate call can stop them. Start
/// runs Init and then AnimateBoogered. AnimateHurt is the only method that reports back: it calls
/// DoneHurting when its one-shot sequence finishes.
/// </summary>
public class GelatinousCubeBoss : Boss {
	/// <summary>
	/// Target of the float tweens in AnimateIdle, AnimateBrace and AnimateBoogered. AnimateHurt,
	/// AnimateDrain and AnimateHeal leave it at whatever value the killed tween had reached,
	/// because Kill with false does not jump a tween to its end value.
	/// </summary>
	public float rotateSpeed;
	/// <summary>
	/// Scaled for the squash-and-stretch poses, usually with Y near the reciprocal of X and Z, such
	/// as 1.25 with 0.8, or 0.909 with 1.1.
	/// </summary>
	public UnityEngine.GameObject cubeParent;
	/// <summary>
	/// Turned by the stepping rotation loop in AnimateIdle and AnimateBoogered, while scaling goes
	/// through cubeParent instead.
	/// </summary>
	public UnityEngine.GameObject cube;
	/// <summary>
	/// SetFace activates at most one of these five face objects, and each animation resets its own
	/// face's local scale before tweening it.
	/// </summary>
	public UnityEngine.GameObject faceIdle;
	public UnityEngine.GameObject faceHurt;
	public UnityEngine.GameObject faceBrace;
	public UnityEngine.GameObject faceDrain;
	public UnityEngine.GameObject faceHeal;
	public UnityEngine.GameObject boogered;
	
	/// <summary>
	/// Dying and Act3 have no matching face object, so passing either to SetFace deactivates all
	/// five faces.
	/// </summary>
	public enum Face {Idle, Hurt, Dying, Brace, Drain, Heal, Act3}
	
	/// <summary>
	/// Unity calls Start once before the first frame update. Init runs before AnimateBoogered,
	/// which reads the inherited tweenID.
	/// </summary>
	private void Start() {
        Init();
        AnimateBoogered();
    }
	
	public override void Init() {
		base.Init();
	}
	
	/// <summary>
	/// Starts the looping idle motion: a ramp of rotateSpeed, a squash-and-stretch loop and a
	/// stepped cube rotation loop, all stopped together by the next Kill on tweenID.
	/// </summary>
	public override void AnimateIdle() {
		
		// Every duration below is a fraction of l, so 0.1f * l = 0.8173 s and 0.2f * l = 1.6346 s;
		// changing l alone speeds up or slows down the whole cycle in proportion.
		float l = 8.173f;
		// Kill with complete=false stops every tween tagged tweenID where it stands, without
		// snapping to end values or firing OnComplete, so loops left over from another animation
		// stop driving the same transforms.
		DG.Tweening.DOTween.Kill(this.tweenID, false);
		// Eases rotateSpeed from its current value to 150 over 1.6346 s, tagged with tweenID so
		// the next Kill stops it too.
		DG.Tweening.TweenSettingsExtensions.SetId<DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions>>(DG.Tweening.DOTween.To(new DG.Tweening.Core.DOGetter<float>(() => { return this.rotateSpeed; }), new DG.Tweening.Core.DOSetter<float>((x) => { this.rotateSpeed = x; }), 150f, 0.2f * l), this.tweenID);
		this.SetFace(GelatinousCubeBoss.Face.Idle);
		// Sets the squash pose directly, so the loop below, which ends on this same pose, starts
		// without a jump.
		this.faceIdle.transform.localScale = new UnityEngine.Vector3(1.5f, 1f, 0.6667f);
		this.cubeParent.transform.localScale = new UnityEngine.Vector3(1.25f, 0.8f, 1.25f);
		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();
		// One cycle is 0.8173 s to the tall pose (face 0.8,1,1.25; cube 0.909,1.1,0.909), then
		// 1.6346 s back to the squash pose, 2.4519 s in total; each Join runs alongside the Append
		// just before it.
		DG.Tweening.TweenSettingsExtensions.SetLoops<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(sequence, DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceIdle.transform, new UnityEngine.Vector3(0.8f, 1f, 1.25f), 0.1f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(0.909f, 1.1f, 0.909f), 0.1f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceIdle.transform, new UnityEngine.Vector3(1.5f, 1f, 0.6667f), 0.2f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(1.25f, 0.8f, 1.25f), 0.2f * l), DG.Tweening.Ease.InOutQuad)), int.MaxValue);
		DG.Tweening.Sequence sequence2 = DG.Tweening.DOTween.Sequence();
		// Waits 0.1l, turns the cube to (-90, 27.319, 0) over 0.19l, then waits 0.01l. That is
		// 0.3l in total, the same as the 0.1l + 0.2l scale cycle, so both loops stay in step.
		// Incremental looping adds the start-to-end rotation change again on each pass, so the
		// cube keeps turning in steps instead of returning to its first angle.
		DG.Tweening.TweenSettingsExtensions.SetLoops<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.AppendInterval(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.AppendInterval(sequence2, 0.1f * l), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalRotate(this.cube.transform, new UnityEngine.Vector3(-90f, 27.319f, 0f), 0.19f * l, DG.Tweening.RotateMode.Fast), DG.Tweening.Ease.InOutQuad)), 0.01f * l), int.MaxValue, DG.Tweening.LoopType.Incremental);
		DG.Tweening.Sequence sequence3 = DG.Tweening.DOTween.Sequence();
		// Joins both loops under one parent so they start together. Only the parent gets tweenID,
		// and killing it by ID also stops the two nested loops.
		DG.Tweening.TweenSettingsExtensions.SetId<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(sequence3, sequence), sequence2), this.tweenID);
	}
	
	/// <summary>
	/// Eases into a braced pose once, then pulses wider and back in a loop while rotateSpeed winds
	/// down below zero.
	/// </summary>
	public void AnimateBrace() {
		// With l = 1.773, 0.1l = 0.1773 s, 0.2l = 0.3546 s and 2l = 3.546 s.
		float l = 1.773f;
		DG.Tweening.DOTween.Kill(this.tweenID, false);
		// Moves rotateSpeed past zero to -13.3 over 3.546 s, far longer than one brace pulse.
		DG.Tweening.TweenSettingsExtensions.SetId<DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions>>(DG.Tweening.DOTween.To(new DG.Tweening.Core.DOGetter<float>(() => { return this.rotateSpeed; }), new DG.Tweening.Core.DOSetter<float>((x) => { this.rotateSpeed = x; }), -13.3f, 2f * l), this.tweenID);
		this.SetFace(GelatinousCubeBoss.Face.Brace);
		// Resets only faceBrace. cubeParent is not reset, so the first DOScale below starts from
		// whatever scale the previous animation left.
		this.faceBrace.transform.localScale = UnityEngine.Vector3.one;
		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();
		// One-shot intro: over 0.1773 s the face and cube ease together into the braced pose (face
		// 1.25,1,0.8; cube 1.15,0.8,1.15).
		DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(sequence, DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceBrace.transform, new UnityEngine.Vector3(1.25f, 1f, 0.8f), 0.1f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(1.15f, 0.8f, 1.15f), 0.1f * l), DG.Tweening.Ease.InOutQuad));
		DG.Tweening.Sequence sequence2 = DG.Tweening.DOTween.Sequence();
		// Each loop pass widens to face 1.5,1,0.6667 and cube 1.25,0.8,1.25 over 0.3546 s, then
		// returns to the braced pose in 0.1773 s. Each 0.5319 s pass therefore ends where the next
		// one begins.
		DG.Tweening.TweenSettingsExtensions.SetLoops<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(sequence2, DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceBrace.transform, new UnityEngine.Vector3(1.5f, 1f, 0.6667f), 0.2f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(1.25f, 0.8f, 1.25f), 0.2f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceBrace.transform, new UnityEngine.Vector3(1.25f, 1f, 0.8f), 0.1f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(1.15f, 0.8f, 1.15f), 0.1f * l), DG.Tweening.Ease.InOutQuad)), int.MaxValue);
		DG.Tweening.Sequence sequence3 = DG.Tweening.DOTween.Sequence();
		// Uses Append rather than Join, so the intro finishes before the loop starts; with Join
		// both would drive the same transforms at once.
		DG.Tweening.TweenSettingsExtensions.SetId<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.Append(sequence3, sequence), sequence2), this.tweenID);
	}

	/// <summary>
	/// Plays a single flinch and then hands control back through DoneHurting.
	/// </summary>
	public override void AnimateHurt() {
		// With l = 1 the durations are plain seconds. This method does not tween rotateSpeed.
		float l = 1f;
		DG.Tweening.DOTween.Kill(this.tweenID, false);
		this.SetFace(GelatinousCubeBoss.Face.Hurt);
		// Resets only the face scale; enemySprites rotation and cubeParent scale tween from their
		// current values.
		this.faceHurt.transform.localScale = UnityEngine.Vector3.one;
		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();
		// The timeline runs 0.71 s in all: a 0.1 s pause; a 0.1 s squash (cube 1.4,0.714,1.4; face
		// 1.75,1.75,0.5714); a 0.15 s tilt of enemySprites to -30 on X with the inverse stretch
		// (cube 0.714,1.4,0.714; face 0.5714,0.5714,1.75); 0.35 s back to zero rotation and unit
		// scale; and a 0.01 s trailing pause.
		DG.Tweening.TweenSettingsExtensions.AppendInterval(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.AppendInterval(sequence, 0.1f * l), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(1.4f, 0.714f, 1.4f), 0.1f * l), DG.Tweening.Ease.OutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceHurt.transform, new UnityEngine.Vector3(1.75f, 1.75f, 0.5714f), 0.1f * l), DG.Tweening.Ease.OutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new UnityEngine.Vector3(-30f, 0f, 0f), 0.15f * l, DG.Tweening.RotateMode.Fast), DG.Tweening.Ease.OutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(0.714f, 1.4f, 0.714f), 0.15f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceHurt.transform, new UnityEngine.Vector3(0.5714f, 0.5714f, 1.75f), 0.15f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new UnityEngine.Vector3(0f, 0f, 0f), 0.35f * l, DG.Tweening.RotateMode.Fast), DG.Tweening.Ease.InQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, UnityEngine.Vector3.one, 0.35f * l), DG.Tweening.Ease.InQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceHurt.transform, UnityEngine.Vector3.one, 0.35f * l), DG.Tweening.Ease.InQuad)), 0.01f * l);
		DG.Tweening.Sequence sequence2 = DG.Tweening.DOTween.Sequence();
		// The sequence plays once, and OnComplete then calls DoneHurting. The other Animate
		// methods kill tweenID without completing it, so if one of them runs before the 0.71 s
		// end, this sequence never calls DoneHurting.
		DG.Tweening.TweenSettingsExtensions.OnComplete<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.SetId<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.Append(sequence2, sequence), this.tweenID), () => { this.DoneHurting(); });
	}
	
	public void AnimateDrain() {
		// Durations are plain seconds, and rotateSpeed is left untouched.
		float l = 1f;
		DG.Tweening.DOTween.Kill(this.tweenID, false);
		this.SetFace(GelatinousCubeBoss.Face.Drain);
		this.faceDrain.transform.localScale = UnityEngine.Vector3.one;
		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();
		// Follows the same 0.71 s shape as AnimateHurt, except that enemySprites tilts +30 on X
		// and lifts to local (0, 0.4, 0) during the 0.15 s stretch. It then returns to zero
		// rotation and the local origin over 0.35 s, whatever position it started from.
		DG.Tweening.TweenSettingsExtensions.AppendInterval(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.AppendInterval(sequence, 0.1f * l), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(1.4f, 0.714f, 1.4f), 0.1f * l), DG.Tweening.Ease.OutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceDrain.transform, new UnityEngine.Vector3(1.75f, 1.75f, 0.5714f), 0.1f * l), DG.Tweening.Ease.OutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new UnityEngine.Vector3(30f, 0f, 0f), 0.15f * l, DG.Tweening.RotateMode.Fast), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalMove(this.enemySprites.transform, new UnityEngine.Vector3(0f, 0.4f, 0f), 0.15f * l, false), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(0.714f, 1.4f, 0.714f), 0.15f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceDrain.transform, new UnityEngine.Vector3(0.5714f, 0.5714f, 1.75f), 0.15f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new UnityEngine.Vector3(0f, 0f, 0f), 0.35f * l, DG.Tweening.RotateMode.Fast), DG.Tweening.Ease.InQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalMove(this.enemySprites.transform, new UnityEngine.Vector3(0f, 0f, 0f), 0.35f * l, false), DG.Tweening.Ease.InQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, UnityEngine.Vector3.one, 0.35f * l), DG.Tweening.Ease.InQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceDrain.transform, UnityEngine.Vector3.one, 0.35f * l), DG.Tweening.Ease.InQuad)), 0.01f * l);
		DG.Tweening.Sequence sequence2 = DG.Tweening.DOTween.Sequence();
		// There are no loops and no OnComplete, so after 0.71 s the rest pose simply holds until
		// another Animate call.
		DG.Tweening.TweenSettingsExtensions.SetId<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.Append(sequence2, sequence), this.tweenID);
	}
	
	public void AnimateHeal() {
		float l = 1f;
		DG.Tweening.DOTween.Kill(this.tweenID, false);
		this.SetFace(GelatinousCubeBoss.Face.Heal);
		this.faceHeal.transform.localScale = UnityEngine.Vector3.one;
		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();
		// Repeats the same 0.71 s pulse as AnimateDrain (squash, lift to 0.4 with a +30 tilt while
		// stretching, then back) int.MaxValue times. Each pass ends at zero rotation, the local
		// origin and unit scale, and the 0.1 s lead-in plus the 0.01 s tail leave a short rest
		// between pulses.
		DG.Tweening.TweenSettingsExtensions.SetLoops<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.AppendInterval(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.AppendInterval(sequence, 0.1f * l), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(1.4f, 0.714f, 1.4f), 0.1f * l), DG.Tweening.Ease.OutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceHeal.transform, new UnityEngine.Vector3(1.75f, 1.75f, 0.5714f), 0.1f * l), DG.Tweening.Ease.OutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new UnityEngine.Vector3(30f, 0f, 0f), 0.15f * l, DG.Tweening.RotateMode.Fast), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalMove(this.enemySprites.transform, new UnityEngine.Vector3(0f, 0.4f, 0f), 0.15f * l, false), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(0.714f, 1.4f, 0.714f), 0.15f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceHeal.transform, new UnityEngine.Vector3(0.5714f, 0.5714f, 1.75f), 0.15f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalRotate(this.enemySprites.transform, new UnityEngine.Vector3(0f, 0f, 0f), 0.35f * l, DG.Tweening.RotateMode.Fast), DG.Tweening.Ease.InQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalMove(this.enemySprites.transform, new UnityEngine.Vector3(0f, 0f, 0f), 0.35f * l, false), DG.Tweening.Ease.InQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, UnityEngine.Vector3.one, 0.35f * l), DG.Tweening.Ease.InQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceHeal.transform, UnityEngine.Vector3.one, 0.35f * l), DG.Tweening.Ease.InQuad)), 0.01f * l), int.MaxValue);
		DG.Tweening.Sequence sequence2 = DG.Tweening.DOTween.Sequence();
		// Wrapping the loop puts tweenID on the outer sequence, so a Kill by that ID also stops
		// the nested loop.
		DG.Tweening.TweenSettingsExtensions.SetId<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.Append(sequence2, sequence), this.tweenID);
	}
	
	/// <summary>
	/// Uses the same timing constant as AnimateIdle and builds the same rotateSpeed ramp, the same
	/// squash loop and the same stepped rotation loop, with the Idle face shown.
	/// </summary>
	public override void AnimateBoogered() {
		float l = 8.173f;
		DG.Tweening.DOTween.Kill(this.tweenID, false);
		DG.Tweening.TweenSettingsExtensions.SetId<DG.Tweening.Core.TweenerCore<float, float, DG.Tweening.Plugins.Options.FloatOptions>>(DG.Tweening.DOTween.To(new DG.Tweening.Core.DOGetter<float>(() => { return this.rotateSpeed; }), new DG.Tweening.Core.DOSetter<float>((x) => { this.rotateSpeed = x; }), 150f, 0.2f * l), this.tweenID);
		this.SetFace(GelatinousCubeBoss.Face.Idle);
		this.faceIdle.transform.localScale = new UnityEngine.Vector3(1.5f, 1f, 0.6667f);
		this.cubeParent.transform.localScale = new UnityEngine.Vector3(1.25f, 0.8f, 1.25f);
		DG.Tweening.Sequence sequence = DG.Tweening.DOTween.Sequence();
		DG.Tweening.TweenSettingsExtensions.SetLoops<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(sequence, DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceIdle.transform, new UnityEngine.Vector3(0.8f, 1f, 1.25f), 0.1f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(0.909f, 1.1f, 0.909f), 0.1f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.faceIdle.transform, new UnityEngine.Vector3(1.5f, 1f, 0.6667f), 0.2f * l), DG.Tweening.Ease.InOutQuad)), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOScale(this.cubeParent.transform, new UnityEngine.Vector3(1.25f, 0.8f, 1.25f), 0.2f * l), DG.Tweening.Ease.InOutQuad)), int.MaxValue);
		DG.Tweening.Sequence sequence2 = DG.Tweening.DOTween.Sequence();
		DG.Tweening.TweenSettingsExtensions.SetLoops<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.AppendInterval(DG.Tweening.TweenSettingsExtensions.Append(DG.Tweening.TweenSettingsExtensions.AppendInterval(sequence2, 0.1f * l), DG.Tweening.TweenSettingsExtensions.SetEase<DG.Tweening.Tweener>(DG.Tweening.ShortcutExtensions.DOLocalRotate(this.cube.transform, new UnityEngine.Vector3(-90f, 27.319f, 0f), 0.19f * l, DG.Tweening.RotateMode.Fast), DG.Tweening.Ease.InOutQuad)), 0.01f * l), int.MaxValue, DG.Tweening.LoopType.Incremental);
		DG.Tweening.Sequence sequence3 = DG.Tweening.DOTween.Sequence();
		DG.Tweening.TweenSettingsExtensions.SetId<DG.Tweening.Sequence>(DG.Tweening.TweenSettingsExtensions.Join(DG.Tweening.TweenSettingsExtensions.Append(sequence3, sequence), sequence2), this.tweenID);
	}

	/// <summary>
	/// Each face is active only when it equals _face, so Idle through Heal show exactly one face.
	/// The order of the five calls does not matter, because each reads only the argument.
	/// </summary>
	public void SetFace(GelatinousCubeBoss.Face _face) {
		this.faceIdle.SetActive(_face == GelatinousCubeBoss.Face.Idle);
		this.faceHurt.SetActive(_face == GelatinousCubeBoss.Face.Hurt);
		this.faceBrace.SetActive(_face == GelatinousCubeBoss.Face.Brace);
		this.faceDrain.SetActive(_face == GelatinousCubeBoss.Face.Drain);
		this.faceHeal.SetActive(_face == GelatinousCubeBoss.Face.Heal);
	}
}
