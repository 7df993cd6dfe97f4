/*
 * Enemy variant that acts twice per round and draws its body by switching head, leg and booger
 * sprite objects on or off for the requested sprite state.
 */
using UnityEngine;

public class BlueBoneyEnemy : ImposterEnemy
{
    public GameObject primedObject;
    public override void Init()
    {
        base.Init();

        turns = 2;
    }

    public override void TurnOnSprite(ImposterEnemy.Sprite _sprite, bool _inherent_scale)   //Inherent scaleは?使われていない?
    {
        idleHead.spriteObject.SetActive(_sprite == Sprite.idle || _sprite == Sprite.idle2 || _sprite == Sprite.boogered);
        // Legs are only turned on here, never off, so states such as attack2 leave them as they
        // were.
        if (_sprite == Sprite.idle || _sprite == Sprite.boogered || _sprite == Sprite.hurt || _sprite == Sprite.prime || _sprite == Sprite.attack1 || _sprite == Sprite.idle2)
        {
            idleLegs1.SetActive(true);
        }
        // Idle2 mirrors the legs horizontally, and every other state resets the scale so the flip
        // does not carry over.
        if(_sprite == Sprite.idle2)
        {
            idleLegs1.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            idleLegs1.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        booger.spriteObject.SetActive(_sprite == Sprite.boogered);
        hurtHead.spriteObject.SetActive(_sprite == Sprite.hurt);
        attack1Head.spriteObject.SetActive(_sprite == Sprite.attack1);
        // Prime and attack2 share one head.
        attack2Head.spriteObject.SetActive(_sprite == Sprite.attack2 || _sprite == Sprite.prime);
    }
}
