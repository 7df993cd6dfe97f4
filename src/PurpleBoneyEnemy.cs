/// <summary>
/// Sets up and draws a two-turn enemy built from separate sprite parts. Init keeps the base setup
/// and then sets turns to 2. TurnOnSprite switches each part for the requested sprite. The idle
/// head shows for idle and boogered states, and the legs are mirrored only for idle2. The attack2
/// head doubles as the primed pose.
/// </summary>
public class PurpleBoneyEnemy : ImposterEnemy {



    public PurpleBoneyEnemy() {
    }

	public override void Init () {

		base.Init();

		turns = 2;

	}

	public override void TurnOnSprite (Sprite _sprite, bool _inherent_scale) {

		// show the head if it's idle or boogered
		idleHead.spriteObject.SetActive(_sprite == Sprite.idle1 || _sprite == Sprite.idle2 || _sprite == Sprite.boogered);

		// show idle legs
		if(_sprite == Sprite.idle1 || _sprite == Sprite.boogered || _sprite == Sprite.hurt || _sprite == Sprite.prime || _sprite == Sprite.attack1 || _sprite == Sprite.idle2)
			idleLegs1.SetActive(true);
		// flip 'em for second idle
		if(_sprite == Sprite.idle2)
			idleLegs1.transform.localScale = new UnityEngine.Vector3(-1.0f, 1.0f, 1.0f);
		else
			idleLegs1.transform.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);

		booger.spriteObject.SetActive(_sprite == Sprite.boogered);
		hurtHead.spriteObject.SetActive(_sprite == Sprite.hurt);
		attack1Head.spriteObject.SetActive(_sprite == Sprite.attack1);
		attack2Head.spriteObject.SetActive(_sprite == Sprite.attack2 || _sprite == Sprite.prime);

	}

}
