/*
 * Plays the player's hurt reaction and an idle bob on hurtObject. Hurt tints the object red,
 * shakes the camera, stops the bob and shows the hurt pose for the current bumboType. A DOTween
 * sequence then squashes and tilts the object, switches to the anticipate pose, springs it back
 * and calls GoIdle. Update bobs and sways the object only while idleAnimation is set, and GoIdle
 * restarts the bob from zero strength.
 */
using UnityEngine;
using DG.Tweening;

public class BumboHurtView : BumboElement
{
	public GameObject hurtObject;

	public GameObject braveAnticipate;
	public GameObject braveHurt;

	public GameObject nimbleAnticipate;
	public GameObject nimbleHurt;

	public GameObject stoutAnticipate;
	public GameObject stoutHurt;

	public GameObject weirdAnticipate;
	public GameObject weirdHurt;

	public GameObject deadAnticipate;
	public GameObject deadHurt;

	public GameObject emptyAnticipate;
	public GameObject emptyHurt;
	/// <summary>
	/// Strength of the idle bob from 0 to 1; it grows by 0.5 a second, so it reaches full 2 seconds
	/// after GoIdle.
	/// </summary>
	float idleAmount;

	bool idleAnimation = true;

	void Update(){
		if(idleAnimation){
			idleAmount += Time.deltaTime * 0.5f;
			if(idleAmount > 1) idleAmount = 1;

			// At full strength the object bobs up to 0.1 units up and down and turns up to 10
			// degrees either way about Y.
			hurtObject.transform.localPosition = new Vector3(0, Mathf.Sin(Time.timeSinceLevelLoad * 1.33f) * 0.1f * idleAmount, 0);
			hurtObject.transform.localRotation = Quaternion.Euler(0, Mathf.Cos(Time.timeSinceLevelLoad * 3f) * 10f * idleAmount, 0);
		}
	}

	public void GoIdle(){
		idleAnimation = true;
		idleAmount = 0;
	}

	public void Hurt(){
		gameObject.GetComponent<ObjectTinter>().Tint(Color.red);

		app.controller.ShakeCamera(0.5f, 0.35f);

		idleAnimation = false;

		TurnOnHurt();

		Sequence sequence = DOTween.Sequence();
		// Timeline: from 0 to 0.1 s squash to (1.25, 0.8, 1.25) and tilt −30 degrees on X; at 0.1
		// s show the anticipate pose; from 0.1 to 0.4 s return to normal. The tint fade is
		// inserted at 0 and runs 0.3 s, and the final callback clears the tint at the end.
		sequence.Append(hurtObject.transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 0.1f).SetEase(Ease.OutQuad))
				.Join(hurtObject.transform.DOLocalRotate(new Vector3(-30, 0, 0), 0.1f).SetEase(Ease.OutQuad))
				.AppendCallback(() => {TurnOnAnticipate();})
				.Append(hurtObject.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.InOutQuad))
				.Join(hurtObject.transform.DOLocalRotate(Vector3.zero, 0.3f).SetEase(Ease.InOutQuad))
				.OnComplete(() => {GoIdle();})
				.Insert(0, DOTween.To(() => gameObject.GetComponent<ObjectTinter>().tintColor, x => gameObject.GetComponent<ObjectTinter>().tintColor = x, Color.white, 0.3f))
				.AppendCallback(() => {gameObject.GetComponent<ObjectTinter>().NoTint();});

	}

	/// <summary>
	/// Shows only the anticipate object that matches bumboType and hides every hurt object;
	/// TurnOnHurt does the reverse, and a type outside these six shows nothing.
	/// </summary>
	public void TurnOnAnticipate(){
		braveAnticipate.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheBrave);
		nimbleAnticipate.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble);
		stoutAnticipate.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout);
		weirdAnticipate.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird);
		deadAnticipate.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead);
		emptyAnticipate.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden);

		braveHurt.SetActive(false);
		nimbleHurt.SetActive(false);
		stoutHurt.SetActive(false);
		weirdHurt.SetActive(false);
		deadHurt.SetActive(false);
		emptyHurt.SetActive(false);
	}

	public void TurnOnHurt(){
		braveAnticipate.SetActive(false);
		nimbleAnticipate.SetActive(false);
		stoutAnticipate.SetActive(false);
		weirdAnticipate.SetActive(false);
		deadAnticipate.SetActive(false);
		emptyAnticipate.SetActive(false);

		braveHurt.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheBrave);
		nimbleHurt.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble);
		stoutHurt.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout);
		weirdHurt.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird);
		deadHurt.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead);
		emptyHurt.SetActive(app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden);
	}
}
