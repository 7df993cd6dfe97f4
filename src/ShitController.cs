/*
 * Runs one poop shield. dropDown bounces it down to y 0.2, sets shielding, sets health capped at 3
 * and shows the counter. shieldDamage lowers health; at zero or below, Reset raises the shield
 * again and clears shielding. reflectHealth writes health to the counter and shows only the
 * poopStates entry for that value.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using Sirenix.OdinInspector;
using DG.Tweening;

public class ShitController : BumboElement
{
	public bool shielding;
	/// <summary>
	/// Capped at 3 by setHealth and addHealth; only the top is limited.
	/// </summary>
	[ReadOnly] private int health;
	public List<GameObject> poopStates = new List<GameObject>();

	public PoopCounterView poopCounterView;

	private void Start(){
		Reset();
	}

	private void Update(){

	}

	public void dropDown(int _health){
		transform.DOMove(new Vector3(transform.position.x, 0.2f, transform.position.z), 1f).SetEase(Ease.OutBounce);
		shielding = true;

		setHealth(_health);
		poopCounterView.gameObject.SetActive(true);

		// The shield glows dark red when trinkets give poop damage.
		if(app.controller.trinketController.PoopDamage() > 0){
			GetComponent<ObjectHighlighter>().Highlight(new Color(0.4f, 0, 0));
		}
	}

	void setHealth(int _health){
		health = _health;
		if(health > 3) health = 3;
		reflectHealth();
	}

	public void addHealth(int _health){
		health += _health;
		if(health > 3) health = 3;
		reflectHealth();
	}

	public void Reset(){
		for(int i = 0; i < poopStates.Count; i++){
			poopStates[i].SetActive(false);
		}

		transform.position = new Vector3(transform.position.x, 3f, transform.position.z);

		health = 0;
		shielding = false;
		poopCounterView.gameObject.SetActive(false);
	}

	/// <summary>
	/// Damage that takes health to zero or below bursts the shield and resets it.
	/// </summary>
	public void shieldDamage(int _damage = 1){
		// Flags the hit on the model every time, whether or not the shield bursts.
		app.model.poopHit = true;

		app.view.soundsView.PlaySound(SoundsView.SoundName.PoopHurt);

		health -= _damage;

		app.view.hitParticles.Play(transform.position + new Vector3(0, 0.5f, 0));

		// At zero or below the shield bursts into gibs and Reset raises it back to y = 3 and hides the
		// counter.
		if(health <= 0){
			app.view.gibsView.Gibs(transform.position + new Vector3(0, 0.25f, 0), GibsView.Size.Tiny, new List<GibsView.Type>{GibsView.Type.Poop});
			Reset();
		} else {
			app.view.gibsView.Gibs(transform.position + new Vector3(0, 0.25f, 0), GibsView.Size.None, new List<GibsView.Type>{GibsView.Type.SplurtPoop});
			reflectHealth();
		}
	}

	void reflectHealth(){
		poopCounterView.text.text = string.Empty + health;
		for(int i = 0; i < poopStates.Count; i++){
			// Health 2 shows poopStates[1]; health 0 or less shows none.
			if(i == health-1){
				poopStates[i].SetActive(true);
			} else poopStates[i].SetActive(false);
		}
	}

	public int GetHealth(){
		return health;
	}
}
