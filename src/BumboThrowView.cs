/*
 * Swaps the visible throwing arm. ChangeArm turns on the model for the given character type and
 * turns off every other one, then does the same for the prop held in the hand, chosen by the
 * attack block type.
 */
using UnityEngine;

public class BumboThrowView : BumboElement
{
	public GameObject theBrave;
	public GameObject theWeird;
	public GameObject theStout;
	public GameObject theQuick;
	public GameObject theDead;
	public GameObject theEden;

	public GameObject AtkBone;
	public GameObject AtkBooger;
	public GameObject AtkTooth;
	public GameObject AtkHeart;
	public GameObject AtkPoop;
	public GameObject AtkPee;
	public GameObject AtkCurse;
	public GameObject AtkWild;
	public GameObject AtkFist;
	
	public BumboThrowView ()
	{
	}
	
	public void ChangeArm (CharacterSheet.BumboType _bumbo_type)
	{
		// This form is for callers that only know the character. It passes Flick as the attack
		// type, so which prop appears depends on how Flick fares in the checks below.
		ChangeArm (Block.BlockType.Flick, _bumbo_type);
	}
	public void ChangeArm (Block.BlockType _attack_type, CharacterSheet.BumboType _bumbo_type)
	{
		theBrave.gameObject.SetActive (_bumbo_type == CharacterSheet.BumboType.TheBrave);
		theWeird.gameObject.SetActive (_bumbo_type == CharacterSheet.BumboType.TheWeird);
		theStout.gameObject.SetActive (_bumbo_type == CharacterSheet.BumboType.TheStout);
		theQuick.gameObject.SetActive (_bumbo_type == CharacterSheet.BumboType.TheNimble);
		theDead.gameObject.SetActive (_bumbo_type == CharacterSheet.BumboType.TheDead);
		theEden.gameObject.SetActive (_bumbo_type == CharacterSheet.BumboType.Eden);

		AtkBone.SetActive (_attack_type == Block.BlockType.Bone);
		AtkBooger.SetActive (_attack_type == Block.BlockType.Booger);
		AtkTooth.SetActive (_attack_type == Block.BlockType.Tooth);
		AtkHeart.SetActive (_attack_type == Block.BlockType.Heart);
		AtkPoop.SetActive (_attack_type == Block.BlockType.Poop);
		AtkPee.SetActive (_attack_type == Block.BlockType.Pee);
		AtkCurse.SetActive (_attack_type == Block.BlockType.Curse);
		AtkWild.SetActive (_attack_type == Block.BlockType.Wild);
		// The fist is picked by numeric range, not by equality: any block type whose underlying
		// value is 8 or higher shows it.
		AtkFist.SetActive ((int)_attack_type >= 8);
	}
}
