/*
 * Runs an imposter variant that adds attack, prime and move-to-front reactions on top of the base
 * ones. When it dies it spawns a plain Imposter in its own cell if that cell has no ground owner.
 * Its TurnOnSprite override controls head and leg visibility per pose.
 */
using Mewlist.MassiveClouds;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using DG.Tweening;
using DG.Tweening.Core.Enums;

public class MaskedImposterEnemy : ImposterEnemy
{
    public GameObject hurtingHead;
    public override void Init()
    {
        base.Init();
        turns = 1;
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow | EnemyReaction.ReactionCause.Primed, Attack, EnemyReaction.ReactionCause.Attacking));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanAttack | EnemyReaction.ReactionCause.InFrontRow, Prime, EnemyReaction.ReactionCause.Primed));
        reactions.Add(new EnemyReaction(EnemyReaction.ReactionCause.CanMove, MoveToFront, EnemyReaction.ReactionCause.Moving));
    }

    public override void OnDeath()
    {
        base.OnDeath();
        // Runs after base.OnDeath, so the check sees the cell as the base left it;
        // battlefieldPositionIndex maps the (x, y) cell to its entry in battlefieldPositions.
        if(app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[position.x, position.y]].owner_ground == null)
        {
            Spawn($"Imposter", position.x, position.y, false);
        }
    }

    public override void TurnOnSprite(Sprite _sprite, bool _inherent_scale)
    {
        // The idle head also stays visible in any pose whenever boogerCounter is positive.
        idleHead.spriteObject.SetActive(_sprite == Sprite.idle || _sprite == Sprite.idle2 || _sprite == Sprite.boogered || boogerCounter > 0);

        // These six poses switch the legs on; any other pose leaves them as they were.
        if (_sprite == Sprite.idle || _sprite == Sprite.boogered || _sprite == Sprite.hurt || _sprite == Sprite.prime || _sprite == Sprite.attack1 || _sprite == Sprite.idle2) {
            idleLegs1.SetActive(true);
        }
        
        // idle2 mirrors the legs through a negative x scale. Every other pose resets the scale, so
        // the flip never carries over.
        if (_sprite == Sprite.idle2)
        {
            idleLegs1.transform.localScale = new Vector3(-1, 1, 1);
        } else {
            idleLegs1.transform.localScale = new Vector3(1,1,1);
        }

        booger.spriteObject.SetActive(_sprite == Sprite.boogered);
        // The hurt head is reused for the attack2 and prime poses.
        hurtHead.spriteObject.SetActive(_sprite == Sprite.hurt || _sprite == Sprite.attack2 || _sprite == Sprite.prime);
        attack1Head.spriteObject.SetActive(_sprite == Sprite.attack1);
    }
}
