/*
 * Runs a spell pickup that can be bought or taken. A SetSpell overload chooses a spell, either
 * named or drawn at random with optional exclusions, and then shows its name, description, icon
 * materials and mana cost. A click while clickable spends coins and calls Acquire, which adds the
 * spell to the character sheet, fills the matching slot, may play a hop-and-hide animation and
 * sends "acquire.spell". The setManaBy methods each pick mana types from the TopTilesBroken
 * ranking and hand them to SetMana(List), which rolls the amounts and draws the cost icons.
 * Use-category spells show a charge count instead of mana.
 */
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine;
using TMPro;
using Zenletix;
using Zenletix.Application.Base;

public class SpellPickup : BumboElement
{
	public GameObject spellNameObject;
    public GameObject spellDescriptionObject;
	public GameObject spellHolderObject;
 	public GameObject manaCost1;
	public GameObject[] manaCost2;
	public GameObject[] manaCost3;
	/// <summary>
	/// Set by every SetSpell overload and read by the click, Acquire and every mana display method,
	/// so a SetSpell call must come before any of them.
	/// </summary>
	public SpellElement spell;
	public int price
	{
		get;
		set;
	}
	private PickupLocation room;
	/// <summary>
	/// Every SetSpell overload resets this to false, so the hop only plays if it is set to true
	/// after the spell is chosen.
	/// </summary>
	public bool removePickup = false;
	public ManaIconView[] manaIconViews;
	/// <summary>
	/// Holds the most recent cost rolled by SetMana(List); ManaRequired reads this array, not
	/// spell.Cost.
	/// </summary>
	private short[] cost = new short[6];

	public bool clickable = false;
	/// <summary>
	/// Unity calls this when the collider is clicked, and Acquire turns that collider off, so a
	/// bought pickup can't be bought twice.
	/// </summary>
	public void OnMouseDown()
	{
		if(clickable)
		{
			// Buying needs both enough coins and fewer than six spells, so a sixth spell is still
			// allowed but a seventh is not.
			if(app.model.characterSheet.coins >= price && app.model.characterSheet.spells.Count <6)
			{
				app.controller.ModifyCoins(-price);
				Acquire();
			}
			else if(app.model.bumboEvent.GetType().ToString() == "TreasureStartEvent" && app.model.characterSheet.spells.Count >= 6)
			{
				app.model.treasureSpellBuffer = spell;
				app.controller.eventsController.SetEvent(new TreasureSpellReplaceEvent());
			}
		}
	}
	public void SetClickable(bool _clickable)
    {
		clickable = _clickable;
    }

    public void SetPrice(int _price)
    {
        this.price = _price;
    }
    public void SetLocation(PickupLocation _location)
	{
		room = _location;
	}
	public void Acquire()
	{
		GetComponent<BoxCollider>().enabled = false;
        app.model.characterSheet.spells.Add(spell);

        // The spell has just been appended, so Count - 1 is its index. For example, with three
        // spells already held it goes to slot 3.
        app.controller.SetSpell(app.model.characterSheet.spells.Count - 1, spell);
        if(removePickup)
        {
		    HopAndDisappear();
        }
        app.Notify("acquire.spell", this);
	}

	public void HopAndDisappear()
	{
		// Both move targets are computed from the current position when the sequence is built, so
		// the pickup rises 0.5 units and comes back to where it started, taking 0.08 s each way.
		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(transform.DOMove(transform.position + new Vector3(0f, 0.5f, 0f), 0.08f, false).SetEase(Ease.OutQuad));
		mySequence.Append(transform.DOMove(transform.position + new Vector3(0f, 0f, 0f), 0.08f, false).SetEase(Ease.InQuad));
		mySequence.AppendCallback(() =>
		{
			GetComponent<Animator>().SetBool("Show", false);
		})
		.InsertCallback(0.5f, () =>
		{
			gameObject.SetActive(false);
		});
	}

	void showNavigation()
	{
		if(room == PickupLocation.Undecided)
		{

		}
	}

	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so each name in the category has the same
	/// chance.
	/// </summary>
	SpellElement RandomSpell(SpellElement.SpellCategory _category)
	{
		List<SpellName> spell_names = app.controller.SpellsFromCategory(_category);
		int i = UnityEngine.Random.Range(0, spell_names.Count);
		return app.model.spellModel.spells[spell_names[i]];
	}
    /// <summary>
    /// Filters the category's names against _not_choices with a nested scan. If every name is
    /// excluded, it draws from the whole category and ignores the exclusions.
    /// </summary>
    SpellElement RandomSpell(SpellElement.SpellCategory _category, List<SpellName> _not_choices)
    {
        List<SpellName> spell_choices = new List<SpellName>();
        List<SpellName> spell_names = app.controller.SpellsFromCategory(_category);
        for (int i = 0; i < spell_names.Count; i++)
        {
            bool same = false;
            for(int j = 0; j < _not_choices.Count; j ++)
            {
                if (_not_choices[j] == spell_names[i])
                {
                    same = true;
                    break;
                }
            }
            if (!same)
            {
                spell_choices.Add(spell_names[i]);
            }
        }
        if (spell_choices.Count > 0)
        {            
            int x = UnityEngine.Random.Range(0, spell_choices.Count);
            return app.model.spellModel.spells[spell_choices[x]];
        }
        else
        {
            int y = UnityEngine.Random.Range(0, spell_names.Count);
            return app.model.spellModel.spells[spell_names[y]];
        }
    }
    /// <summary>
    /// Draws uniformly from spellModel.validSpells rather than from one category.
    /// </summary>
    SpellElement RandomSpell()
    {
        print(app.model.spellModel.validSpells.Count + " valid spells");
        int i = UnityEngine.Random.Range(0, app.model.spellModel.validSpells.Count);
        return app.model.spellModel.spells[app.model.spellModel.validSpells[i]];
    }
    /// <summary>
    /// Same filtering as the category version, but over validSpells. Its fallback draws from index
    /// 1 upward, so the first valid spell is never picked when everything is excluded.
    /// </summary>
    SpellElement RandomSpell(List<SpellName> _not_choices)
    {
        List<SpellName> spell_choices = new List<SpellName>();
        for (int i = 0; i < app.model.spellModel.validSpells.Count; i++)
        {
            bool same = false;
            for (int j = 0; j < _not_choices.Count; j++)
            {
                if (_not_choices[j] == app.model.spellModel.validSpells[i])
                {
                    same = true;
                    break;
                }
            }
            if (!same)
            {
                spell_choices.Add(app.model.spellModel.validSpells[i]);
            }
        }
        if (spell_choices.Count > 0)
        {
            int x = UnityEngine.Random.Range(0, spell_choices.Count);
            return app.model.spellModel.spells[spell_choices[x]];
        }
        else
        {
            int y = UnityEngine.Random.Range(1, app.model.spellModel.validSpells.Count);
            return app.model.spellModel.spells[app.model.spellModel.validSpells[y]];
        }
    }
    /// <summary>
    /// Renderer.materials returns a copy of the array, so the array must be assigned back for the
    /// replaced slot 2 and the offset on slot 3 to take effect.
    /// </summary>
    private void SetMaterials()
    {
        Material tex = new Material(app.model.spellModel.Icon(spell.Category, true));
        tex.SetTextureOffset("_MainTex", spell.IconPosition);
        Material[] materials = spellHolderObject.GetComponent<MeshRenderer>().materials;
        materials[2] = tex;
        // Shifts the slot 3 texture sideways by a fifth per category step. For example, a category
        // value of 3 gives an offset of 0.4.
        materials[3].SetTextureOffset("_MainTex", new Vector2((((int)spell.Category - 1) * 0.2f), 0));
        spellHolderObject.GetComponent<MeshRenderer>().materials = materials;
    }
    /// <summary>
    /// Takes the cost as given and never calls SetSpellCost. SetMana then reads this cost to lay
    /// out the icons.
    /// </summary>
    public void SetSpell(SpellName _name, short[] _cost, SpellModel _spell_model)
	{
		removePickup = false;
        GetComponent<BoxCollider>().enabled = true;
        spell = _spell_model.spells[_name];
		spell.Cost = _cost;
        SetMana();
        spellNameObject.GetComponent<TextMeshPro>().text = _spell_model.spellKA[_name];
        spellDescriptionObject.GetComponent<TextMeshPro>().text = spell.Name;
        Material tex = new Material(_spell_model.Icon(spell.Category, true));
        tex.SetTextureOffset("_MainTex", spell.IconPosition);
        Material[] materials = spellHolderObject.GetComponent<MeshRenderer>().materials;
        materials[2] = tex;
        materials[3].SetTextureOffset("_MainTex", new Vector2((((int)spell.Category - 1) * 0.2f), 0));
        spellHolderObject.GetComponent<MeshRenderer>().materials = materials;
	}

    /// <summary>
    /// The random overloads each pick a spell, let the controller set its cost, and return the
    /// chosen name, which is the type the exclusion overloads accept.
    /// </summary>
    public SpellName SetSpell(SpellElement.SpellCategory _category)
    {
        removePickup = false;
        GetComponent<BoxCollider>().enabled = true;
        spell = RandomSpell(_category);
		spell = app.controller.SetSpellCost(spell);
        SetMana();
        spellNameObject.GetComponent<TextMeshPro>().text = app.model.spellModel.spellKA[spell.spellName];
        spellDescriptionObject.GetComponent<TextMeshPro>().text = spell.Name;
        SetMaterials();
		return spell.spellName;
    }
    public SpellName SetSpell(SpellElement.SpellCategory _category, List<SpellName> _not_spell)
    {
        removePickup = false;
        GetComponent<BoxCollider>().enabled = true;
        spell = RandomSpell(_category, _not_spell);
		spell = app.controller.SetSpellCost(spell);
        SetMana();
        spellNameObject.GetComponent<TextMeshPro>().text = app.model.spellModel.spellKA[spell.spellName];
        spellDescriptionObject.GetComponent<TextMeshPro>().text = spell.Name;
        SetMaterials();
        return spell.spellName;
    }
    public SpellName SetSpell()
    {
        removePickup = false;
        GetComponent<BoxCollider>().enabled = true;
        spell = RandomSpell();
		spell = app.controller.SetSpellCost(spell);
        SetMana();
        spellNameObject.GetComponent<TextMeshPro>().text = app.model.spellModel.spellKA[spell.spellName];
        spellDescriptionObject.GetComponent<TextMeshPro>().text = spell.Name;
        SetMaterials();
        return spell.spellName;
    }
    public SpellName SetSpell(List<SpellName> _not_spell)
    {
        removePickup = false;
        GetComponent<BoxCollider>().enabled = true;
        spell = RandomSpell(_not_spell);
		spell = app.controller.SetSpellCost(spell);
        SetMana();
        spellNameObject.GetComponent<TextMeshPro>().text = app.model.spellModel.spellKA[spell.spellName];
        spellDescriptionObject.GetComponent<TextMeshPro>().text = spell.Name;
        SetMaterials();
        return spell.spellName;
    }

	/// <summary>
	/// Takes the first three entries of a six-type TopTilesBroken ranking.
	/// </summary>
	public void setManaByTheBest()
	{
		if(SetCharge())
			return;

		List<ManaType> _mana_to_use = new List<ManaType>();
		List<ManaType> best = TopTilesBroken(6);
		_mana_to_use.Add(best[0]);
		_mana_to_use.Add(best[1]);
		_mana_to_use.Add(best[2]);
		SetMana(_mana_to_use);
	}
	/// <summary>
	/// Takes the first and last entries of six, plus either the second or the fifth with a 50%
	/// chance each, since Random.Range(0,2) returns 0 or 1.
	/// </summary>
	public void setManaByHighContrast()
	{
		if(SetCharge())
			return;

		List<ManaType> _mana_to_use = new List<ManaType>();
		List<ManaType> best = TopTilesBroken(6);
		_mana_to_use.Add(best[0]);
		_mana_to_use.Add(best[5]);
		if(UnityEngine.Random.Range(0,2) == 0)
			_mana_to_use.Add(best[1]);
		else 
			_mana_to_use.Add(best[4]);
		
		SetMana(_mana_to_use);
	}
	/// <summary>
	/// Ranks only four types, skips the first, and uses entries 1, 3 and 2.
	/// </summary>
	public void setManaByRoundingOutCharacter()
	{
		if(SetCharge())
			return;

		List<ManaType> _mana_to_use = new List<ManaType>();
		List<ManaType> best = TopTilesBroken(4);
		_mana_to_use.Add(best[1]);
		_mana_to_use.Add(best[3]);
		_mana_to_use.Add(best[2]);
		SetMana(_mana_to_use);
	}
	/// <summary>
	/// Takes the last three of the six ranked entries, from the end backwards.
	/// </summary>
	public void setManaByFuckingPlayer()
	{
		if(SetCharge())
			return;

		List<ManaType> _mana_to_use = new List<ManaType>();
		List<ManaType> best = TopTilesBroken(6);
		_mana_to_use.Add(best[5]);
		_mana_to_use.Add(best[4]);
		_mana_to_use.Add(best[3]);
		SetMana(_mana_to_use);
		
	}

	/// <summary>
	/// Counts, for each cost index, how many owned spells need that mana, and then prefers the
	/// least-used types.
	/// </summary>
	public void setManaByRandom()
	{
		if(SetCharge())
			return;

		List<int> temp = new List<int>{0,0,0,0,0,0};
		List<ManaType> mana_option = new List<ManaType>{ManaType.Bone, ManaType.Poop, ManaType.Booger, ManaType.Tooth, ManaType.Pee};	
		for(int i = 0; i < app.model.characterSheet.spells.Count; i++)
		{
			for(int j = 0; j < 6; j++)
			{
				if(app.model.characterSheet.spells[i].Cost[j] > 0)
				{
					temp[j]++;
				}
			}
		}

		// Dropping entry 1 leaves five counts that line up by position with mana_option.
		temp.RemoveAt(1);
		int most = 0;
		for(int i = 0; i < 5; i++)
		{
			if(temp[i] > most)
			{
				most = temp[i];
			}
		}
		int least = most;
		for(int i = 0; i < 5; i ++)
		{
			if(temp[i] < least)
			{
				least = temp[i];
			}
		}
		List<ManaType> chosenMana = new List<ManaType>();
		// When every count is equal, all five types are passed in. SetMana(List) only uses as many
		// as the spell's manaSize needs, taken from the front of the list.
		if(least == most)
		{
			chosenMana = new List<ManaType>{ManaType.Bone, ManaType.Booger, ManaType.Pee, ManaType.Poop, ManaType.Tooth};
		}
		else
		{
			// Each pass takes the first type whose count equals least and removes it from both
			// lists. It then looks for the next least, stopping early at a tie with the old least.
			// Example: counts [2,0,1,0,3] give Poop, then Tooth, then Booger.
			while(chosenMana.Count < 3)
			{
				for(int i = 0; i < temp.Count; i ++)
				{
					if(temp[i] == least)
					{
						chosenMana.Add(mana_option[i]);
						mana_option.RemoveAt(i);
						temp.RemoveAt(i);
							
						int next_least = least;
						least = most;
						for(int j = 0; j < temp.Count; j ++ )
						{
							if(temp[j] == next_least)
							{
								least = next_least;
								break;
							}
							else if(temp[j] < least)
							{
								least = temp[j];
							}
						}
						break;
					}
				}
			}
		}
		SetMana(chosenMana);
	}

	/// <summary>
	/// For Use spells, shows the charge count on manaCost1 and returns true, so the setManaBy
	/// callers skip rolling any mana.
	/// </summary>
	public bool SetCharge()
	{
		if(spell.Category == SpellElement.SpellCategory.Use)
        {
            manaCost1.SetActive(true);
            manaCost1.transform.GetChild(0).GetComponent<TextMeshPro>().text = spell.requiredCharge + "";
            Material[] materials = manaCost1.GetComponent<MeshRenderer>().materials;
            Material tex = new Material(materials[0]);
            tex.SetTextureOffset("_MainTex", new Vector2(.5f, .5f));
            materials[0] = tex;
            manaCost1.GetComponent<MeshRenderer>().materials = materials;
            return true;
        }
		return false;
	}

	private void SetManaTexture(GameObject _mana_object, ManaType _mana)
    {
        Material[] materials = _mana_object.GetComponent<MeshRenderer>().materials;
        // Works on a new copy of the first material, so other renderers that share the original
        // are not re-offset.
        Material tex = new Material(materials[0]);
        if(spell.Category == SpellElement.SpellCategory.Use)
        {
            tex.SetTextureOffset("_MainTex", new Vector2(.48f, .5f));
        }
        else
        {
            // Picks a cell in an atlas of two columns and four rows. For example, a mana value of
            // 5 gives the offset (0.5, -0.25).
            tex.SetTextureOffset("_MainTex", new Vector2(Mathf.Floor((int)_mana / 4) * .5f, ((int)_mana % 4) * -.25f));
        }
        materials[0] = tex;
        _mana_object.GetComponent<MeshRenderer>().materials = materials;
    }
    /// <summary>
    /// Lays out cost icons from spell.Cost as it stands. Non-Use spells use manaIconViews, and Use
    /// spells use the single manaCost1 display.
    /// </summary>
    public void SetMana()
    {
		List<ManaType> _mana_to_use = new List<ManaType>();
		List<short> _current_mana = new List<short>();
		for(int i = 0; i < 6; i ++)
		{
			if(spell.Cost[i] != 0)
			{
				_mana_to_use.Add((ManaType) i);
				_current_mana.Add(spell.Cost[i]);
			}
		}
		int _mana_size = _mana_to_use.Count;
		if(spell.Category != SpellElement.SpellCategory.Use)
		{
			manaCost1.SetActive(false);
			for (short i = 0; i < manaCost2.Length; i++)
			{
				manaCost2[i].SetActive(false);
			}
			for (short i = 0; i < manaCost3.Length; i++)
			{
				manaCost3[i].SetActive(false);
			}
			int count = 0;
			// Maps i = 0..4 to the cost indices 0, 2, 3, 4 and 5, skipping index 1, to match the
			// five manaIconViews.
			for (short i = 0; i < 5; i++)
			{
				int j = i; if (i > 0) { j++; }
				if (spell.Cost[j] > 0)
				{
					count++;
				}
			}
			// Vertical positions for one, two or three icons. The row is chosen by the number of
			// costs minus one, and index moves down the row as each visible icon is placed.
			float[][] y_value = new float[][] { new float[1] { 0f }, new float[2] { 0.045f, -0.045f }, new float[3] { 0.07f, 0f, -0.07f } };
			int index = 0;
			count--;
			for (short i = 0; i < 5; i++)
			{
				int j = i; if (i > 0) { j++; }
				if (spell.Cost[j] > 0)
				{
					manaIconViews[i].gameObject.transform.localPosition = new Vector3(0, y_value[count][index], 0);
					manaIconViews[i].gameObject.SetActive(true);
					// Each icon shows the base cost plus that index's CostModifier.
					manaIconViews[i].SetMana(this.spell.Cost[j] + this.spell.CostModifier[j]);
					index++;
				}
				else
				{
					manaIconViews[i].gameObject.SetActive(false);
				}
			}
        }
        else
        {
            manaCost1.SetActive(true);
            if (spell.Category == SpellElement.SpellCategory.Use)
            {
                manaCost1.transform.GetChild(0).GetComponent<TextMeshPro>().text = spell.requiredCharge + "";
				SetManaTexture(manaCost1, ManaType.Bone);
            }
            else
            {
				if(_mana_size == 0)
				{
					return;
				}
                manaCost1.transform.GetChild(0).GetComponent<TextMeshPro>().text = _current_mana[0] + "";
				SetManaTexture(manaCost1, _mana_to_use[0]);
            }
            for (short i = 0; i < manaCost2.Length; i++)
            {
                manaCost2[i].SetActive(false);
            }
            for (short i = 0; i < manaCost3.Length; i++)
            {
                manaCost3[i].SetActive(false);
            }
			for (short i = 0; i < 5; i++)
			{
				manaIconViews[i].gameObject.SetActive(false);
			}
        }
    }
	public void SetMana(List<ManaType> _manaToUse)
	{
		List<short> mana_types = new List<short>();
        // The table holds one 1, four 2s, six 3s and nine 4s, so a uniform index favors higher
        // costs. If Chance returns at least its first argument, adding 4 skips the 1 and three of
        // the 2s.
        short[] spell_cost = new short[] { 1, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 4, 4, 4, 4 };
        // The number of amounts rolled depends on manaSize: M gives two, L and XL give three, and
        // any other size gives one. At least that many types must be supplied in _manaToUse.
        switch (spell.manaSize)
        {
            default:
                mana_types.Add(spell_cost[app.model.characterSheet.Chance(4, spell_cost.Length)]);
                break;
            case SpellElement.ManaSize.M:
                mana_types.Add(spell_cost[app.model.characterSheet.Chance(0, spell_cost.Length - 4) + 4]);
                mana_types.Add(spell_cost[app.model.characterSheet.Chance(0, spell_cost.Length)]);
                break;
            case SpellElement.ManaSize.L:
                mana_types.Add(spell_cost[app.model.characterSheet.Chance(0, spell_cost.Length - 4) + 4]);
                mana_types.Add(spell_cost[app.model.characterSheet.Chance(0, spell_cost.Length)]);
                mana_types.Add(spell_cost[app.model.characterSheet.Chance(0, spell_cost.Length)]);
                break;
            case SpellElement.ManaSize.XL:
                mana_types.Add(spell_cost[app.model.characterSheet.Chance(0, spell_cost.Length - 4) + 4]);
                mana_types.Add(spell_cost[app.model.characterSheet.Chance(0, spell_cost.Length - 4) + 4]);
                mana_types.Add(spell_cost[app.model.characterSheet.Chance(0, spell_cost.Length)]);
                break;
        }

		short count = (short)mana_types.Count;
		// The array is rebuilt from scratch, so types from a previous roll don't carry over.
		cost = new short[6];
		for(short i = 0; i < count; i ++)
		{
			cost[(short)_manaToUse[i]] = mana_types[i];
		}
		spell.Cost = cost;
		print("spell Cost " + spell.Cost[0] + " " + spell.Cost[1] + " " + spell.Cost[2] + " " + spell.Cost[3] + " " + spell.Cost[4] + " " + spell.Cost[5]);
		// Rebuilds the type list from cost in ascending enum order, so the icons follow that order
		// rather than the order of _manaToUse.
		List<ManaType> all_mana = ManaRequired();
		// Shows one, two or three mana cost displays to match the number of amounts rolled, and
		// hides the other groups.
		switch (count)
        {
            default:
                manaCost1.SetActive(true);
                manaCost1.transform.GetChild(0).GetComponent<TextMeshPro>().text = mana_types[0] + "";
                SetManaTexture(manaCost1, all_mana[0]);
                for (short i = 0; i < manaCost2.Length; i++)
                {
                    manaCost2[i].SetActive(false);
                }
                for (short i = 0; i < manaCost3.Length; i++)
                {
                    manaCost3[i].SetActive(false);
                }
                break;
            case 2:
                manaCost1.SetActive(false);
                for (short i = 0; i < manaCost2.Length; i++)
                {
                    manaCost2[i].SetActive(true);
                    manaCost2[i].transform.GetChild(0).GetComponent<TextMeshPro>().text = cost[(short)all_mana[i]] + "";
                    SetManaTexture(manaCost2[i], all_mana[i]);
                }
                for (short i = 0; i < manaCost3.Length; i++)
                {
                    manaCost3[i].SetActive(false);
                }
                break;
            case 3:
                manaCost1.SetActive(false);
                for (short i = 0; i < manaCost2.Length; i++)
                {
                    manaCost2[i].SetActive(false);
                }
                for (short i = 0; i < manaCost3.Length; i++)
                {
                    manaCost3[i].SetActive(true);
                    manaCost3[i].transform.GetChild(0).GetComponent<TextMeshPro>().text = cost[(short)all_mana[i]] + "";
                    SetManaTexture(manaCost3[i], all_mana[i]);
                }
                break;
        }
	}

	/// <summary>
	/// Returns the types with a positive amount in the last rolled cost, in enum order, or an empty
	/// list if nothing has been rolled yet.
	/// </summary>
	public List<ManaType> ManaRequired()
	{		
		List<ManaType> _mana_to_use = new List<ManaType>();
		for (short i = 0; i < 6; i ++)
		{
			if(cost[i] > 0)
			{
				_mana_to_use.Add((ManaType) i);
			}
		}

		return _mana_to_use;
	}

	/// <summary>
	/// Hands the ranking straight to the character sheet, asking for _types_returned entries.
	/// </summary>
	public List<ManaType> TopTilesBroken(int _types_returned)
		=> app.model.characterSheet.TopTilesBroken(_types_returned);
}
