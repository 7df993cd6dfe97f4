/*
 * On Init, the enemy picks one of two stone looks at random and shows the matching model for the
 * current floor before base initialization. Booger spawns large booger gibs without calling the
 * base method.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoneEnemy : Enemy {

	public GameObject Stone1Ch1;
	public GameObject Stone2Ch1;
	public GameObject Stone1Ch2;
	public GameObject Stone2Ch2;
	public GameObject Stone1Ch3;
	public GameObject Stone2Ch3;

	public enum Sprite : int {Stone1, Stone2}

	public override void Init () {
		// The integer Random.Range excludes its maximum, so 0 or 1 gives each sprite an even
		// chance.
		TurnOnSprite ((Sprite)(Random.Range (0, 2) == 0 ? (int) Sprite.Stone1 : (int) Sprite.Stone2));
		base.Init ();
	}

	public void TurnOnSprite(Sprite _sprite) {

		// The first set shows when currentFloor % 3 == 1 (floors 1, 4, 7 and so on), while the
		// second and third sets need floor 2 or 3 exactly. On floor 5, for example, every model
		// stays hidden.
		Stone1Ch1.SetActive (_sprite == Sprite.Stone1 && app.model.characterSheet.currentFloor % 3 == 1);
		Stone2Ch1.SetActive (_sprite == Sprite.Stone2 && app.model.characterSheet.currentFloor % 3 == 1);
		Stone1Ch2.SetActive (_sprite == Sprite.Stone1 && app.model.characterSheet.currentFloor == 2);
		Stone2Ch2.SetActive (_sprite == Sprite.Stone2 && app.model.characterSheet.currentFloor == 2);
		Stone1Ch3.SetActive (_sprite == Sprite.Stone1 && app.model.characterSheet.currentFloor == 3);
		Stone2Ch3.SetActive (_sprite == Sprite.Stone2 && app.model.characterSheet.currentFloor == 3);

	}

    public override void Booger(int _amount)
	{
		// The gibs spawn half a unit above the enemy, and _amount does not affect them.
		app.view.gibsView.Gibs( transform.position + new Vector3( 0f, 0.5f, 0f ), GibsView.Size.Large, new List<GibsView.Type>{ GibsView.Type.Boogers, GibsView.Type.SplurtBoogers } );
	}
}
