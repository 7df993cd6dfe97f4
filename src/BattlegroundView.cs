/*
 * Holds per-cell battlefield state and the player's saved progression. BattlefieldPosition tracks
 * a cell's coordinates, ground and air occupancy, and a defense value that never goes below zero.
 * Progression rebuilds win counters and unlock and cutscene flags from ProgressionData, and
 * discards saves older than its own version.
 */
using System;
using DG.Tweening;
using UnityEngine;
using PathologicalGames;

[Serializable]
public class BattlefieldPosition {
	public int x;
	public int y;
	public float front_row_score;
	public bool reserved_ground;
	public bool reserved_air;
	public GameObject owner_ground;
	public GameObject owner_air;
	public float defense;

		
	public BattlefieldPosition(int _x, int _y, int _width, int _height) {
		this.x = _x;
		this.y = _y;
		this.owner_ground = null;
		this.owner_air = null;
		this.reserved_ground = false;
		this.reserved_air = false;
		this.defense = 0;
	}

	public void addToDefense(float _defense) {
		this.defense += _defense;
	}

	/// <summary>
	/// Clamps at zero: with defense 2, removing 5 leaves 0, not -3.
	/// </summary>
	public void removeDefense(float _defense) {
		this.defense -= _defense;
		if (this.defense < 0) {
			this.defense = 0;
		}
	}
	
	public void resetDefense(float _defense = 0) {
		this.defense = _defense;
	}
	
	/// <summary>
	/// Returns defense as a fraction of the limit, so 3 with a limit of 6 gives 0.5; the result is
	/// not capped at 1.
	/// </summary>
	public float defenseScore(float _upper_limit = 1) {
		float result = this.defense/_upper_limit;
		return result;
	}
}

[Serializable]
public class Progression {
	public int wins = 0;
	public int braveWins = 0;
	public int stoutWins = 0;
	public int nimbleWins = 0;
	public int weirdWins = 0;
	public int deadWins = 0;
	public int emptyWins = 0;
	public int chapter4Wins = 0;
	public bool[] unlocks;
	public bool[] cutscenes;
	public bool completedTutorial = false;
	public int version = 4;

	public Progression() {
		Reset();
	}

	public Progression(ProgressionData _data) {
		// Older saves fall back to Reset, which clears unlocks, cutscenes and the tutorial flag
		// and leaves the win counters at their zero field defaults.
		if (_data.version < version) {
			Reset();
			return;
		}

		// Both arrays always get 31 slots; slots the save lacks, or a null array, become false,
		// and extra saved entries are dropped.
		int length = 31;
		unlocks = new bool[length];
		for (int i=0; i<length; i++) {
			if (_data.unlocks != null && _data.unlocks.Length > i) {
				unlocks[i] = _data.unlocks[i];
			}
			else {
				unlocks[i] = false;
			}
		}

		cutscenes = new bool[length];
		for (int i=0; i<length; i++) {
			if (_data.cutscenes != null && _data.cutscenes.Length > i) {
				cutscenes[i] = _data.cutscenes[i];
			}
			else {
				cutscenes[i] = false;
			}
		}

		wins = _data.counter[0];
		braveWins = _data.counter[1];
		stoutWins = _data.counter[2];
		nimbleWins = _data.counter[3];
		weirdWins = _data.counter[4];
		deadWins = _data.counter[5];
		emptyWins = _data.counter[6];
		chapter4Wins = _data.counter[7];
		completedTutorial = _data.completedTutorial;
	}

	public void Reset() {
		unlocks = new bool[31];
		for (int i=0; i<31; i++) {
			unlocks[i] = false;
		}

		cutscenes = new bool[31];
		for (int i=0; i<31; i++) {
			cutscenes[i] = false;
		}
		
		completedTutorial = false;
	}

	public bool Unlocked(Unlocks _type) {
		return unlocks[(int) _type];
	}
}
