/*
 * Tracks collected bonuses as string-keyed counts: a fart value, three poop levels, and two levels
 * each for booger, bone and tooth. setBonus raises the counts, and the query methods read them.
 * mustFart, clearBonusAttack and pinchLoaf consume them. Start must run first, since it builds the
 * dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileBonuses : MonoBehaviour {
	Dictionary<string,int> bonuses;
	string[] attackOrder;
	string currentAttack;


	// Use this for initialization
	void Start () {

		bonuses = new Dictionary<string,int>() {
			{"fart", 0},
			{"poop 1", 0},
			{"poop 2", 0},
			{"poop 3", 0},
			{"heart", 0},
			{"action points", 0},
			{"booger 1", 0},
			{"booger 2", 0},
			{"bone 1", 0},
			{"bone 2", 0},
			{"tooth 1", 0},
			{"tooth 2", 0},
		};

		attackOrder = new string[] {
			"booger",	// 1st = too small to see yet
			"bone",		// 2nd = slightly too big
			"tooth",	// 3rd = too big
		};

		currentAttack = "none";

	}

	public bool hasAttackOrDefense() {

		if (
			bonuses["fart"] > 0
			|| bonuses["poop 1"] > 0
			|| bonuses["poop 2"] > 0
			|| bonuses["poop 3"] > 0
			|| bonuses["booger 1"] > 0
			|| bonuses["booger 2"] > 0
			|| bonuses["bone 1"] > 0
			|| bonuses["bone 2"] > 0
			|| bonuses["tooth 1"] > 0
			|| bonuses["tooth 2"] > 0
		) {
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// An empty array does nothing. For poop with three or more values, only "poop 3" is set, to 3.
	/// Otherwise levels only rise: bone with {2,1} when bone 1 is 3 keeps 3 and raises bone 2 to 1.
	/// A type without " 1" and " 2" keys throws.
	/// </summary>
	public void setBonus(string _type, int[] _amount) {
		if (_amount.Length > 0) {
			if (_type == "fart") {
				bonuses["fart"] = _amount[0];
			} else {
				if (_amount.Length > 2 && _type == "poop") {
					bonuses[_type + " 3"] = 3;
				} else {
					if (_amount.Length > 1 && _amount[1] > bonuses[_type + " 2"]) {
						bonuses[_type + " 2"] = _amount[1];
					}
					if (_amount[0] > bonuses[_type + " 1"]) {
						bonuses[_type + " 1"] = _amount[0];
					}
				}
			}
		}
	}

	public bool maxBonus(string _type) {
		if (_type == "poop" && bonuses[_type + " 3"] != 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only for exactly 1, and every call resets the value, so a second call returns false.
	/// </summary>
	public bool mustFart() {
		bool _retVal = bonuses["fart"] == 1 ? true : false;
		bonuses["fart"] = 0;
		return _retVal;
	}

	public bool mustPoop() {

		if (
			bonuses["fart"] > 0
			|| bonuses["poop 1"] > 0
			|| bonuses["poop 2"] > 0
			|| bonuses["poop 3"] > 0
		) {
			return true;
		}

		return false;		

	}

	public int bonusLevel(string _type) {
		
		if (_type == "poop") {
			if (bonuses["poop 2"] > 0) {
				return bonuses["poop 2"];
			} else {
				return bonuses["poop 1"];
			}
		}
		
		return 0;
	}

	/// <summary>
	/// Keeps currentAttack while its count is positive, dropping the " 1"/" 2" suffix. Otherwise it
	/// scans booger, bone, then tooth, checking level 2 before level 1. With only bone 1 = 4 set,
	/// it returns "bone" and stores "bone 1".
	/// </summary>
	public string bonusAttackType() {
		
		if (currentAttack != "none" && bonuses[currentAttack] > 0) {
			return currentAttack.Substring(0, currentAttack.Length-2);
		}
		
		bool _found = false;
		foreach (string attack in attackOrder) {
			for (int _i = 2; _i >= 1; _i--) {
				if (bonuses[attack + " " + _i] > 0 && !_found) {
					_found = true;
					currentAttack = attack + " " + _i;
					return attack;
				}
			}
		}
		
		currentAttack = "none";
		return currentAttack;
	}

	/// <summary>
	/// Calls bonusAttackType first so currentAttack is refreshed before it is read.
	/// </summary>
	public int bonusAttackLevel() {
		if (bonusAttackType() != "none") {
			return bonuses[currentAttack];
		}

		return 0;
	}

	public void clearBonusAttack() {
		if (bonusAttackType() != "none") {
			bonuses[currentAttack] = 0;
		}
	}

	/// <summary>
	/// Clears the highest poop level present; level 3 clears all three.
	/// </summary>
	public void pinchLoaf(string _type) {
		
		if (_type == "poop") {
			if (bonuses["poop 3"] > 0) {
				bonuses["poop 1"] = 0;
				bonuses["poop 2"] = 0;
				bonuses["poop 3"] = 0;
			} else if (bonuses["poop 2"] > 0) {
				bonuses["poop 2"] = 0;
			} else if (bonuses["poop 1"] > 0) {
				bonuses["poop 1"] = 0;
			}
		}
	}

}
