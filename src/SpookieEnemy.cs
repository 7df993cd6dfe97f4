/*
 * Drives an enemy that alternates between casting a fear spell and a prime-then-attack cycle,
 * animating each state with DOTween sequences on enemySprites. Init registers reactions that tie
 * reaction causes to CastFear, Attack, Prime and MoveToFront. The timetospell flag starts true, is
 * cleared by CastFear and is set again by AnimateAttack, so CanSpell allows one spell per attack
 * cycle. Most Animate methods first kill the running AnimTween, then store their new sequence in
 * AnimTween tagged with tweenID. Hurt adds a curse and caps damage at 1 before handing it to the
 * base class.
 */
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class SpookieEnemy : Enemy {
  public GameObject idle;
  public GameObject attack;
  public GameObject hurt;
  public GameObject prime;
  public GameObject cringe;
  public GameObject booger;
  /// <summary>
  /// True while the fear spell may be cast; CastFear clears it and AnimateAttack sets it again.
  /// </summary>
  bool timetospell;

  public override void Init() {
    base.Init();
    turns = 1;
    timetospell = true;

    reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanSpell, CastFear, EnemyReaction.ReactionCause.Spelled));
    // The attack entry names CanAttack combined with Primed, while the prime entry below names
    // CanAttack alone.
    reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
    reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack, Prime, EnemyReaction.ReactionCause.Primed));
    reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
  }
  public void TurnOnSprite(Sprite _sprite)
  {
    // A nonzero boogerCounter overrides the requested sprite. For example,
    // TurnOnSprite(Sprite.idle) with boogerCounter 2 leaves idle hidden and shows cringe plus
    // booger.
    idle.SetActive(_sprite == Sprite.idle && boogerCounter == 0);
    hurt.SetActive(_sprite == Sprite.hurt && boogerCounter == 0);
    prime.SetActive(_sprite == Sprite.prime && boogerCounter == 0);
    attack.SetActive(_sprite == Sprite.attack && boogerCounter == 0);
    cringe.SetActive(_sprite == Sprite.cringe || _sprite == Sprite.boogered || boogerCounter > 0);
    booger.SetActive(_sprite == Sprite.boogered || boogerCounter > 0);
  }

  public override bool CanSpell() {
    return timetospell;
  }

  public override void AnimateIdle()
  {
    // Random factor between 0.75 and 1.25 that scales the sway period and the bob durations of
    // this idle loop.
    float delayMod = UnityEngine.Random.Range(0.75f, 1.25f);

    DOTween.Kill(tweenID);
    var bobRot = DOTween.Sequence().Append(enemySprites.transform.DOScale(Vector3.one, 0.15f)).AppendCallback(()=>TurnOnSprite(Sprite.idle));
    var puffRot = DOTween.Sequence().Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.35f).SetEase(Ease.InOutQuad)).Append(enemySprites.transform.DOScale(Vector3.one, 0.35f).SetEase(Ease.InOutQuad)).SetLoops(int.MaxValue);
    var breathRot = DOTween.Sequence().Append(enemySprites.transform.DOLocalMove(new Vector3(0, 1.168065f, -0.1f), 0.15f));
    // With delayMod 1 this is 8 s, and the X sway takes 2 s to reach -0.2, 4 s to cross to 0.2 and
    // 2 s to return to 0.
    float yRotTime = 8f*delayMod;
    var xRot = DOTween.Sequence()
      .Append(enemySprites.transform.DOLocalMoveX(-0.2f, yRotTime/4f).SetEase(Ease.OutQuad)) 
      .Append(enemySprites.transform.DOLocalMoveX(0.2f, yRotTime/2f).SetEase(Ease.InOutQuad))
      .Append(enemySprites.transform.DOLocalMoveX(0f, yRotTime/4f).SetEase(Ease.InQuad));
    // Six down-and-up bobs fill one sway period. With delayMod 1, seconds is about 0.667, so the
    // down moves start at 0, 1.33, 2.67 and so on, and each up move starts 0.667 s after its down
    // move.
    for (short i=0;i<6;i++)
    {
      float seconds = yRotTime/12f;
      xRot.Insert(i*seconds*2, enemySprites.transform.DOLocalMoveY(1.068065f, seconds*delayMod).SetEase(Ease.InOutQuad))
        .Insert(i*seconds*2+seconds, enemySprites.transform.DOLocalMoveY(1.168065f, seconds*delayMod).SetEase(Ease.InOutQuad));
    }
    // Two forward-and-back Z swings per period; with delayMod 1 each leg lasts 2 s, forward at 0
    // and 4 s and back at 2 and 6 s.
    for (short i=0;i<2;i++)
    {
      float seconds = yRotTime/4f;
      xRot.Insert(i*seconds*2, enemySprites.transform.DOLocalMoveZ(0.1f, seconds*delayMod).SetEase(Ease.InOutQuad))
        .Insert(i*seconds*2+seconds, enemySprites.transform.DOLocalMoveZ(-0.1f, seconds*delayMod).SetEase(Ease.InOutQuad));
    }
    xRot.SetLoops(int.MaxValue);
    // bobRot restores scale and switches to the idle sprite, breathRot returns to the rest
    // position, and xRot starts at 0.15 s once that reset is done. Only this outer sequence
    // carries tweenID, which the DOTween.Kill(tweenID) at the start of the next call uses to stop
    // it.
    var breath = DOTween.Sequence()
      .Append(bobRot)
      .Append(puffRot)
      .Insert(0, breathRot)
      .Insert(0.15f, xRot)
      .SetId(tweenID);
  }
  public override void AnimatePrime()
  {
    // Kill(true) jumps the previous animation to its end before removing it, so its final state is
    // applied first.
    AnimTween.Kill(true);
    var reachRot = DOTween.Sequence()
      .Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.15f))
      .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.15f))
      .AppendCallback(()=>TurnOnSprite(Sprite.prime));
    // Loops forever, so the primed squash holds until another animation kills AnimTween.
    var hideRot = DOTween.Sequence()
      .Append(enemySprites.transform.DOScale(new Vector3(1.5f, 0.66f, 1f), 0.15f))
      .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.2f))
      .SetLoops(int.MaxValue)
      .SetId(tweenID);
    var primeRot = DOTween.Sequence()
      .Append(reachRot)
      .Append(hideRot)
      .SetId(tweenID);
    AnimTween = primeRot;
  }
  public override void AnimateBoogered()
  {
    AnimTween.Kill(true);
    // Resets scale so the cringe squash starts from normal size whatever the killed tween left
    // behind.
    enemySprites.transform.localScale = Vector3.one;
    TurnOnSprite(Sprite.boogered);
    var cringeRot = DOTween.Sequence()
      .Append(enemySprites.transform.DOScale(new Vector3(0.5f, 2f, 1f), 0.1f))
      .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f));
    var boogeredRot = DOTween.Sequence()
      .Append(enemySprites.transform.DOScale(new Vector3(1.111f, 0.9f, 1f), 0.5f))
      .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
      .SetLoops(int.MaxValue);
    var primeRot = DOTween.Sequence()
      .Append(cringeRot)
      .Append(boogeredRot)
      .SetId(tweenID);
    AnimTween = primeRot;
  }

  public override void AnimateAttack() {
    AnimTween.Kill(true);
    // Re-arms the spell, so CanSpell returns true again after this attack.
    timetospell = true;
    var interSquash = DOTween.Sequence()
      .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 1f, 0.8f), AttackAnimTime(0.3f)))
      .AppendCallback(()=>TurnOnSprite(Sprite.cringe))
      .AppendInterval(AttackAnimTime(0.15f))
      .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)))
      .AppendCallback(()=>TurnOnSprite(Sprite.attack));
    Vector3 origin = enemySprites.transform.position;
    var attackRot = DOTween.Sequence();
    // Picks the lunge target from the item in this enemy's column. Without shielding it lunges to
    // 0.4 past the hurt view's z and drops to y 0.1. With shielding it stops 0.4 past the shield's
    // z and drops to y 0. In both cases the base attack runs when the lunge ends.
    if (!app.view.shitView.availableShit[battlefield_position.x].shielding)
    {
      attackRot.AppendInterval(AttackAnimTime(0.375f))
      .Append(enemySprites.transform.DOMoveZ(app.view.bumboHurt.transform.position.z+0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
      .Join(enemySprites.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
      .Insert(AttackAnimTime(0.475f), enemySprites.transform.DOMoveY(0.1f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
      .AppendCallback(()=>base.AnimateAttack());
    }
    else
    {
      attackRot.AppendInterval(AttackAnimTime(0.375f))
      .Append(enemySprites.transform.DOMoveZ(app.view.shitView.availableShit[battlefield_position.x].transform.position.z+0.4f, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
      .Join(enemySprites.transform.DOMoveY(1.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
      .Insert(AttackAnimTime(0.475f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
      .AppendCallback(()=>base.AnimateAttack());
    }
    // Return leg. Duration() is read after the Z move and hop have been appended, so the final
    // drop to y 0 lands in the last scaled 0.1 s. The event is then ended and the idle loop
    // restarted.
    attackRot
      .AppendCallback(()=>TurnOnSprite(Sprite.idle))
      .Append(enemySprites.transform.DOMoveZ(origin.z, AttackAnimTime(0.2f)).SetEase(Ease.Linear))
      .Join(enemySprites.transform.DOMoveY(0.5f, AttackAnimTime(0.1f)).SetEase(Ease.OutQuad))
      .Insert(attackRot.Duration()-AttackAnimTime(0.1f), enemySprites.transform.DOMoveY(0f, AttackAnimTime(0.1f)).SetEase(Ease.InQuad))
      .AppendCallback(()=>app.controller.eventsController.EndEvent())
      .AppendCallback(()=>AnimateIdle());
    AnimTween = attackRot;
  }
  public override void AnimateHurt()
  {
    AnimTween.Kill(true);
    enemySprites.transform.localScale = Vector3.one;
    // The -32 and +32 local rotations cancel out, so the sprite ends upright after the
    // squash-and-stretch; DoneHurting runs when the sequence completes.
    var hurtRot = DOTween.Sequence()
      .AppendCallback(()=>TurnOnSprite(Sprite.hurt))
      .Append(enemySprites.transform.DOScale(new Vector3(0.5714f, 1f, 1.75f), 0.1f).SetEase(Ease.OutQuad))
      .Join(enemySprites.transform.DOLocalRotate(new Vector3(-32, 0, 0f), 0.1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutQuad))
      .Append(enemySprites.transform.DOScale(new Vector3(1.75f, 1f, 0.5714f), 0.1f))
      .Join(enemySprites.transform.DOLocalRotate(new Vector3(32, 0, 0), 0.1f, RotateMode.LocalAxisAdd))
      .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f))
      .SetId(tweenID)
      .OnComplete(()=>DoneHurting());
    AnimTween = hurtRot;
  }
  public bool CastFear()
  {
    // Scales the cast phases. The squash, stretch and release take 0.4, 0.3 and 0.3 of it, and the
    // inserted callbacks switch to cringe at 0.2 and to attack at 0.55 of it.
    float cringe_seconds = AttackAnimTime(1f);
    // Clearing the flag here blocks a second spell until the next attack; the move also counts as
    // a turn.
    timetospell = false;
    turnsMade++;
    AnimTween.Kill(true);
    var cringeRot = DOTween.Sequence()
      .AppendCallback(()=>TurnOnSprite(Sprite.idle))
      .Append(enemySprites.transform.DOScale(Vector3.one, AttackAnimTime(0.15f)));
    var castRot = DOTween.Sequence()
      .Append(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.4f*cringe_seconds).SetEase(Ease.InOutQuad))
      .Join(enemySprites.transform.DOScale(new Vector3(1.25f, 0.8f, 1f), 0.4f*cringe_seconds).SetEase(Ease.InOutQuad))
      .Append(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f*cringe_seconds).SetEase(Ease.InOutQuad))
      .Join(enemySprites.transform.DOScale(new Vector3(0.8f, 1.25f, 1f), 0.3f*cringe_seconds).SetEase(Ease.InOutQuad))
      .AppendCallback(()=>ReduceActionPoints())
      .Append(enemySprites.transform.DOScale(Vector3.one, 0.3f*cringe_seconds).SetEase(Ease.InQuad))
      .AppendCallback(()=>TurnOnSprite(Sprite.idle))
      .AppendInterval(AttackAnimTime(0.5f))
      .InsertCallback(0.2f*cringe_seconds, ()=>TurnOnSprite(Sprite.cringe))
      .InsertCallback(0.55f*cringe_seconds, ()=>TurnOnSprite(Sprite.attack))
      .AppendCallback(()=>AnimateIdle());
    var cast = DOTween.Sequence().Append(cringeRot).Append(castRot).SetId(tweenID);
    AnimTween = cast;
    return true;
  }
  public override void Hurt(float damage, Enemy.AttackImmunity _immunity = AttackImmunity.None, StatusEffect _status_effect = null, int _column = -1)
  {
    // The curse is added on every hit, before the cap.
    AddCurse(1);
    // Caps each hit at 1, so 3 damage becomes 1 and 0.5 passes through unchanged.
    if (damage>1)
    {
      damage = 1;
    }
    base.Hurt(damage, _immunity, _status_effect, _column);
  }
  /// <summary>
  /// Selects which sprite child TurnOnSprite shows. boogered shows both the cringe and booger
  /// objects.
  /// </summary>
  public enum Sprite {idle, attack, hurt, prime, cringe, boogered}
}
