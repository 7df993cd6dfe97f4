/*
 * Gathers the effects of every carried trinket into single answers for the rest of the game. Most
 * methods loop over the trinket list through app.controller.GetTrinket, add up one value per
 * trinket, scale the sum by EffectMultiplier and then either return it or roll Random.Range(0,1)
 * against it as a probability. Some hooks also consult or notify characterSheet.hiddenTrinket, and
 * others do not. OnNotification connects spell casts, player damage and enemy movement events to
 * these methods. Several methods also change the puzzle board, mana, health or coins directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrinketController : BumboElement
{

	public TrinketController ()
	{
	}

	public override void OnNotification (string _event_path, object _target, params object[] _data)
	{
		// On a cast, a spell whose category is not Use may receive a new cost if any trinket
		// rerolls costs. RechargeOnSpell runs after every cast, whether or not a reroll happened.
		if (_event_path == "spell.cast") {
			if (RerollSpellCost ()) {
				SpellView _spell_view = (SpellView)_target;
				int _index = _spell_view.spellIndex;
				if (app.model.characterSheet.spells [_index].Category != SpellElement.SpellCategory.Use) {
					//changing spell
					print ("Changing spell");
					// The Dead's attack-fly spell in slot 0 takes its cost from a separate
					// controller method. Every other spell uses the generic SetSpellCost.
					if (_index == 0 && app.model.characterSheet.spells [_index].spellName == SpellName.AttackFly && app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead) {
						//special case
						app.model.characterSheet.spells [_index] = app.controller.SetSpellCostForTheDeadsAttackFly (app.model.characterSheet.spells [_index]);
					} else {
						app.model.characterSheet.spells [_index] = app.controller.SetSpellCost (app.model.characterSheet.spells [_index]);
					}
					app.controller.SetSpell (_spell_view.spellIndex, app.model.characterSheet.spells [_index]);
				}
			}
			RechargeOnSpell ();
		} else if (_event_path == "bumbo.hurt") {
			// The event is matched by the text of its type name. The half-heart check is skipped
			// while an EnemiesAttackEvent is the current event.
			if (app.model.bumboEvent.GetType ().ToString () != "EnemiesAttackEvent") {
				AtHalfHeart ();
			}
		} else if (_event_path == "enemies.move") {
			HurtMovingEnemies ();
		}
	}

	//=== PUBLIC METHODS

	public void OnEnemyHit (Enemy.AttackImmunity _immunity)
	{
		// Every trinket receives the general hit hook. The immunity value picks at most one extra
		// hook, puzzle or spell, and the hidden trinket gets the same sequence afterwards.
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			app.controller.GetTrinket (i).OnEnemyHit ();
			if (_immunity == Enemy.AttackImmunity.ReducePuzzleDamage) {
				app.controller.GetTrinket (i).OnEnemyPuzzleHit ();
			}
			if (_immunity == Enemy.AttackImmunity.ReduceSpellDamage) {
				app.controller.GetTrinket (i).OnEnemySpellHit ();
			}
		}

		app.model.characterSheet.hiddenTrinket.OnEnemyHit ();
		if (_immunity == Enemy.AttackImmunity.ReducePuzzleDamage) {
			app.model.characterSheet.hiddenTrinket.OnEnemyPuzzleHit ();
		}
		if (_immunity == Enemy.AttackImmunity.ReduceSpellDamage) {
			app.model.characterSheet.hiddenTrinket.OnEnemySpellHit ();
		}
	}

	public void HealthChange (float _change)
	{
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			app.controller.GetTrinket (i).HealthChange (_change);
		}
		app.model.characterSheet.hiddenTrinket.HealthChange (_change);
	}

	public bool WillPoison ()
	{
		// Example of the shared chance pattern: trinkets giving 0.1 and 0.15 add up to 0.25. With
		// a multiplier of 2 this becomes 0.5, which gives about a 50% chance of poisoning.
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).ChanceOfPoison ();
		}

		_number *= EffectMultiplier ();

		return Random.Range (0.0f, 1.0f) < _number;
	}

	public bool WillBlind ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).ChanceOfBlind ();
		}

		_number *= EffectMultiplier ();

		return Random.Range (0.0f, 1.0f) < _number;
	}

	public bool Invulnerable ()
	{
		// A single trinket that grants invulnerability is enough. No multiplier or roll is used.
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			if (app.controller.GetTrinket (i).Invulnerable ()) {
				return true;
			}
		}
		return false;
	}

	public bool Splash ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).Splash ();
		}

		_number *= EffectMultiplier ();

		return Random.Range (0.0f, 1.0f) < _number;
	}

	public bool ExtraMoveOnGain ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).ExtraMoveChance ();
		}

		_number *= EffectMultiplier ();

		return Random.Range (0.0f, 1.0f) < _number;
	}

	public int PoopDamage ()
	{
		int _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).PoopDamage ();
		}

		// This is integer scaling, so the per-trinket sums are whole numbers of damage rather than
		// chances.
		_number *= EffectMultiplier ();

		return _number;
	}

	public void GainRandomManaFromAttack ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).ChanceOfGainingRandomManaFromAttack ();
		}

		_number *= EffectMultiplier ();

		if (Random.Range (0.0f, 1.0f) < _number) {
			// One unit of mana goes to a random slot from 0 to 5. The same index is cast to a
			// block type for the stolen-mana display, and spells are then re-evaluated because the
			// mana has changed.
			short[] _mana = new short[6];
			int _random = Random.Range (0, 6);
			_mana [_random] = 1;
			app.view.stolenManaView.gameObject.SetActive (true);
			app.view.stolenManaView.SetManaStolen (1, (Block.BlockType)_random);
			app.controller.UpdateMana (_mana);
			app.controller.ShowManaGain ();
			app.controller.SetActiveSpells (true, true);
		}
	}

	public void GainHealthFromAttack ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).ChanceOfGainingHealthFromAttack ();
		}

		_number *= EffectMultiplier ();

		if (Random.Range (0.0f, 1.0f) < _number) {
			// A successful roll heals half a heart.
			app.view.hearts.GetComponent<HealthController> ().modifyHealth (0.5f, 0);
		}
	}

	//gain ap
	public void GainAPFromAttack ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).ChanceOfGainingAPFromAttack ();
		}
		_number *= EffectMultiplier ();

		if (Random.Range (0.0f, 1.0f) < _number) {
			app.controller.ModifyActionPoint (1);
			app.controller.ShowActionPointGain ();
		}
	}

	public int AddToPuzzleDamage ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).AddToPuzzleDamage ();
		}

		_number += app.model.characterSheet.hiddenTrinket.AddToPuzzleDamage ();

		// No effect multiplier is applied here, and the hidden trinket is included. The float sum
		// is truncated, so a total of 1.5 adds 1 damage.
		return (int)_number;
	}

	//=== ON KILL

	//ap

	public void GainAPFromKill ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).ChanceOfGainingAPFromKill ();
		}

		_number *= EffectMultiplier ();

		if (Random.Range (0.0f, 1.0f) < _number) {
			app.controller.ModifyActionPoint (1);
			app.controller.ShowActionPointGain ();
		}
	}

	public void GainHealthFromKill ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).ChanceOfGainingHealthFromKill ();
		}

		_number *= EffectMultiplier ();

		if (Random.Range (0.0f, 1.0f) < _number) {
			app.view.hearts.GetComponent<HealthController> ().modifyHealth (0.5f, 0);
		}
	}

	public bool BlockChance ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).AddToBlock ();
		}

		_number *= EffectMultiplier ();

		return (Random.Range (0.0f, 1.0f) < _number);
	}

	public bool NurfCurse ()
	{
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			// The first trinket that answers true decides. Later trinkets are not asked.
			if (app.controller.GetTrinket (i).NurfCurse ()) {
				return true;
			}
		}
		return false;
	}

	public int PoopComboValue ()
	{
		int _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).PoopComboValue ();
		}

		_number *= EffectMultiplier ();

		return _number;
	}

	public bool InsteadOfDeath ()
	{
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			// Only the first trinket that prevents death is used up. It is removed from the list,
			// and the trinket display is refreshed before the method returns.
			if (app.controller.GetTrinket (i).InsteadOfDeath ()) {
				//dying!
				app.model.characterSheet.trinkets.RemoveAt (i);
				app.controller.UpdateTrinkets ();
				return true;
			}
		}
		return false;
	}

	public int GetLuck ()
	{
		int _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).AddToLuck ();
		}

		_number *= EffectMultiplier ();
		return _number;
	}

	public float GetCrit ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).AddToCrit ();
		}

		_number *= EffectMultiplier ();
		return _number;
	}

	public void RewardKill ()
	{
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			app.controller.GetTrinket (i).RewardKill ();
		}
	}

	public void EndRoom ()
	{
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			app.controller.GetTrinket (i).EndRoom ();
		}
	}

	public void EndChapter ()
	{
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			app.controller.GetTrinket (i).EndChapter ();
		}
	}

	public int[] StartingBlocks ()
	{
		// The base start is one block in slot 1. Each trinket's six-entry array is scaled and
		// added, so with a multiplier of 2, a trinket giving [0,0,1,0,0,0] adds 2 to slot 2.
		int[] _blocks = {
			0,
			1,
			0,
			0,
			0,
			0
		};
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			int[] _trinket_blocks = app.controller.GetTrinket (i).StartingBlocks ();
			for (int j = 0; j < 6; j++) {
				_blocks [j] += _trinket_blocks [j] * EffectMultiplier ();
			}
		}
		return _blocks;
	}

	public int ExtraCoins ()
	{
		int _coins = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_coins += app.controller.GetTrinket (i).ExtraCoins ();
		}
		_coins *= EffectMultiplier ();

		return _coins;
	}

	public bool DoubleReward ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).DoubleReward ();
		}

		_number *= EffectMultiplier ();

		// A success chance of 0 never succeeds, because the comparison is strict.
		return (_number > Random.Range (0.0f, 1.0f));
	}

	public void RandomComboMana ()
	{
		short[] _mana = new short[6];

		bool _change = false;
		// The whole trinket pass repeats once per multiplier point, so a trinket that returns true
		// adds one random mana on each pass.
		for (int m = 0; m < EffectMultiplier (); m++) {

			for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
				if (app.controller.GetTrinket (i).RandomComboMana ()) {
					_mana [Random.Range (0, 6)]++;
					_change = true;
				}
			}
		}

		// The mana update and the spell refresh happen even when nothing was gained. Only the gain
		// effect depends on _change.
		app.controller.UpdateMana (_mana);
		if (_change) {
			app.controller.ShowManaGain ();
		}
		app.controller.SetActiveSpells (true, true);
	}

	public short[] ManaOnWild (int _amount)
	{
		short[] _mana = new short[6];

		// Each pass adds every trinket's array multiplied by _amount. The final total is
		// multiplier × _amount × the summed arrays, so with a multiplier of 1, _amount 3 and a
		// trinket giving [1,0,0,0,0,0], slot 0 gets 3.
		for (int m = 0; m < EffectMultiplier (); m++) {

			for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
				short[] _new_mana = app.controller.GetTrinket (i).ManaOnWild ();
				for (int k = 0; k < 6; k++) {
					_mana [k] += (short)(_new_mana [k] * _amount);
				}
			}
		}

		return _mana;
	}

	public int AddWildOnStart ()
	{
		int _amount = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_amount += app.controller.GetTrinket (i).AddWildOnStart ();
		}

		_amount *= EffectMultiplier ();

		return _amount;
	}

	public void WildTileOnKill ()
	{
		float _chance = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_chance += app.controller.GetTrinket (i).WildTileOnKill ();
		}

		_chance *= EffectMultiplier ();

		if (_chance > Random.Range (0.0f, 1.0f)) {
			// Every non-wild block on the board is a candidate, and one is picked uniformly. If
			// the board is already all wild, nothing changes.
			List<Block> _blocks = new List<Block> ();
			for (int i = 0; i < app.view.puzzle.width; i++) {
				for (int j = 0; j < app.view.puzzle.height; j++) {
					Block _block = app.view.puzzle.blocks [i, j].GetComponent<Block> ();
					if (_block.block_type != Block.BlockType.Wild) {
						_blocks.Add (_block);
					}
				}
			}
			if (_blocks.Count > 0) {
				int _random = Random.Range (0, _blocks.Count);
				// The coordinates are read before Despawn so that the wild block can be set in the
				// same cell.
				short _x = (short)_blocks [_random].position.x;
				short _y = (short)_blocks [_random].position.y;
				_blocks [_random].Despawn ();
				app.view.puzzle.setBlock (Block.BlockType.Wild, _x, _y, false);
			}
		}
	}

	public void ShuffleOnKill ()
	{
		bool _shuffle = false;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			// The || operator short-circuits. Once one trinket answers true, the later trinkets'
			// ShuffleOnKill is not called, and the board shuffles once however many trinkets
			// agree.
			_shuffle = _shuffle || app.controller.GetTrinket (i).ShuffleOnKill ();
		}

		if (_shuffle) {
			app.view.puzzle.Shuffle ();
		}
	}

	public void SoulOnKill ()
	{
		float _chance = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_chance += app.controller.GetTrinket (i).SoulOnKill ();
		}

		_chance *= EffectMultiplier ();

		if (_chance > Random.Range (0.0f, 1.0f)) {
			// A success adds half a soul heart and then redraws the hearts.
			app.model.characterSheet.soulHearts += 0.5f;
			app.view.hearts.GetComponent<HealthController> ().UpdateHearts ();
		}
	}

	/// <summary>
	/// Kill effects run in a fixed order. Because the shuffle comes after the wild-tile conversion,
	/// a new wild tile may be moved by it. Per-trinket OnKill hooks and then the hidden trinket's
	/// hook come last.
	/// </summary>
	public void OnKill ()
	{

		//trinkets
		WildTileOnKill ();

		GainAPFromKill ();

		GainHealthFromKill ();

		RewardKill ();

		ShuffleOnKill ();

		SoulOnKill ();

		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			app.controller.GetTrinket (i).OnKill ();
		}

		app.model.characterSheet.hiddenTrinket.OnKill ();
	}

	public void OnHurt ()
	{
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			app.controller.GetTrinket (i).OnHurt ();
		}

		float _chance = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_chance += app.controller.GetTrinket (i).CoinOnHurt ();
		}

		_chance *= EffectMultiplier ();

		if (_chance > Random.Range (0.0f, 1.0f)) {
			app.controller.ModifyCoins (1);
		}
	}

	public void HurtAllOnCurseMatch ()
	{
		float _damage = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_damage += app.controller.GetTrinket (i).HurtAllOnCurseMatch ();
		}

		// The multiplier is applied only when some trinket contributes damage.
		if (_damage > 0) {

			_damage *= EffectMultiplier ();

			// Walking from the end keeps the remaining indexes valid if Hurt removes an enemy from
			// the list.
			for (int i = app.model.enemies.Count - 1; i >= 0; i--) {
				app.model.enemies [i].Hurt (_damage, Enemy.AttackImmunity.SuperAttack);
			}
		}
	}

	public float BoogerDamage ()
	{
		float _damage = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_damage += app.controller.GetTrinket (i).BoogerDamage ();
		}

		_damage *= EffectMultiplier ();

		return _damage;
	}

	public bool RerollSpellCost ()
	{

		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			if (app.controller.GetTrinket (i).RerollSpellCost ()) {
				return true;
			}
		}

		// The hidden trinket is asked only when no carried trinket rerolls.
		return app.model.characterSheet.hiddenTrinket.RerollSpellCost ();
	}

	public void NewRound ()
	{
		//something to begin fight
		RemoveCurseOnRoundStart ();
		AtHalfHeart ();

		float _chance = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			// Curved Horn is recognised by name rather than through a trinket method. Each copy
			// adds 0.33, so one horn at multiplier 1 gives 33%. Two horns at multiplier 2 give
			// 1.32, which always succeeds.
			if (app.model.characterSheet.trinkets [i].trinketName == TrinketName.CurvedHorn) {
				_chance += 0.33f;
			}
		}
		_chance *= EffectMultiplier ();

		if (Random.Range (0.0f, 1.0f) < _chance) {
			app.model.characterSheet.bumboRoundModifiers.itemDamage++;
			app.controller.UpdateStats ();
			app.controller.UpdateSpellDamage ();
			app.controller.ShowDamageUp ();
		}
	}

	public void RemoveCurseOnRoundStart ()
	{
		float _chance = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_chance += app.controller.GetTrinket (i).RemoveCurseOnRoundStart ();
		}

		_chance *= EffectMultiplier ();

		// Here the scaled chance works as a count of curses to remove. Any positive value starts
		// removal, and each curse removed takes 1 from it, so 1.5 clears up to two curses (1.5,
		// then 0.5, then -0.5).
		if (_chance > 0) {
			List<Block> _curses = new List<Block> ();
			for (short j = 0; j < app.view.puzzle.height; j++) {
				for (short i = 0; i < app.view.puzzle.width; i++) {
					if (app.view.puzzle.blocks [i, j].GetComponent<Block> ().block_type == Block.BlockType.Curse) {
						_curses.Add (app.view.puzzle.blocks [i, j].GetComponent<Block> ());
					}
				}
			}

			while (_curses.Count > 0 && _chance > 0) {
				_chance--;
				int _curse = Random.Range (0, _curses.Count);
				_curses [_curse].Despawn ();
				// The curse is replaced by a random type from 0 to 5 in the same cell. It is then
				// dropped from the candidate list so it cannot be picked again.
				app.view.puzzle.setBlock ((Block.BlockType)Random.Range (0, 6), (short)_curses [_curse].position.x, (short)_curses [_curse].position.y);
				_curses.RemoveAt (_curse);
			}
		}
	}

	public void RechargeOnSpell ()
	{
		float _chance = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_chance += app.controller.GetTrinket (i).RechargeOnSpell ();
		}

		_chance *= EffectMultiplier ();
		if (_chance > Random.Range (0.0f, 1.0f)) {

			List<int> _recharge = new List<int> ();
			for (short i = 0; i < app.model.characterSheet.spells.Count; i++) {
				// Only Use spells that are not yet fully charged qualify. One of them is chosen at
				// random and charged once.
				if ((app.model.characterSheet.spells [i].Category == SpellElement.SpellCategory.Use) && (app.model.characterSheet.spells [i].charge < app.model.characterSheet.spells [i].requiredCharge)) {
					_recharge.Add (i);
				}
			}
			if (_recharge.Count > 0) {
				int _rando = Random.Range (0, _recharge.Count);
				app.model.characterSheet.spells [_recharge [_rando]].ChargeSpell ();
				app.controller.SetActiveSpells (true, true);
			}
		}
	}

	public int ChanceForCounterAttack ()
	{
		float _chance = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_chance += app.controller.GetTrinket (i).ChanceForCounterAttack ();
		}

		_chance *= EffectMultiplier ();

		if (_chance > Random.Range (0.0f, 1.0f)) {
			// The result is a count of counter-attacks, either 0 or 1.
			return 1;
		} else {
			return 0;
		}

	}

	public int EffectMultiplier ()
	{
		// The base value is 1, so with no bonus trinkets every effect is unscaled. Each trinket
		// adds its own bonus, so one trinket returning 1 doubles most effects. The value is
		// recomputed on every call.
		int _total = 1;

		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_total += app.controller.GetTrinket (i).EffectMultiplier ();
		}

		return _total;
	}

	public int ManaMultiplier ()
	{
		// This starts at 0 and includes the hidden trinket, so the result stays 0 until something
		// contributes. A sum of 1 with an effect multiplier of 2 returns 2.
		int _total = 0;

		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_total += app.controller.GetTrinket (i).ManaMultiplier ();
		}

		_total += app.model.characterSheet.hiddenTrinket.ManaMultiplier ();

		return _total * EffectMultiplier ();
	}

	public void AtHalfHeart ()
	{
		// The check runs only when hit points are exactly half a heart. Each trinket's hook then
		// fires once per multiplier point.
		if (app.model.characterSheet.hitPoints == 0.5f) {
			for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
				for (int j = 0; j < EffectMultiplier (); j++) {
					app.controller.GetTrinket (i).AtHalfHeart ();
				}
			}
		}
	}

	public void HurtMovingEnemies ()
	{
		float _chance = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_chance += app.controller.GetTrinket (i).ChanceToHurtMovingEnemies ();
		}

		_chance *= EffectMultiplier ();

		// A separate roll is made for each moving enemy. Every hit deals 1 damage tagged
		// ReduceSpellDamage at that enemy's x position.
		for (int j = 0; j < app.model.aiModel.movingEnemies.Count; j++) {
			if (_chance > Random.Range (0.0f, 1.0f)) {
				app.model.aiModel.movingEnemies [j].Hurt (1.0f, Enemy.AttackImmunity.ReduceSpellDamage, null, app.model.aiModel.movingEnemies [j].position.x);
			}
		}
	}

	public bool WillKnockback ()
	{
		float _number = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_number += app.controller.GetTrinket (i).ChanceToKnockback ();
		}

		return (_number * EffectMultiplier () > Random.Range (0.0f, 1.0f));
	}

	public int PoopAtRoomStart ()
	{
		int _amount = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			// Each trinket that answers true adds the full multiplier, so two such trinkets at
			// multiplier 2 produce 4.
			if (app.controller.GetTrinket (i).PoopAtRoomStart ()) {
				_amount += EffectMultiplier ();
			}
		}

		return _amount;
	}

	public int TootAtRoomStart ()
	{
		int _amount = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			if (app.controller.GetTrinket (i).TootAtRoomStart ()) {
				_amount += EffectMultiplier ();
			}
		}

		return _amount;
	}

	public int BoogerAtRoomStart ()
	{
		int _amount = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			if (app.controller.GetTrinket (i).BoogerAtRoomStart ()) {
				_amount += EffectMultiplier ();
			}
		}

		return _amount;
	}

	public int BoneAtRoomStart ()
	{
		int _amount = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			if (app.controller.GetTrinket (i).BoneAtRoomStart ()) {
				_amount += EffectMultiplier ();
			}
		}

		return _amount;
	}

	/// <summary>
	/// This sum and the two that follow are returned raw, with no effect multiplier and no hidden
	/// trinket.
	/// </summary>
	public float ChampionChance ()
	{
		float _amount = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_amount += app.controller.GetTrinket (i).ChampionChance ();
		}
		return _amount;
	}

	public float AmbushChance ()
	{
		float _amount = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_amount += app.controller.GetTrinket (i).AmbushChance ();
		}
		return _amount;
	}

	public int ReducePrice ()
	{
		int _amount = 0;
		for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++) {
			_amount += app.controller.GetTrinket (i).ReducePrice ();
		}
		return _amount;
	}
} //END CLASS
