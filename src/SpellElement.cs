using DG.Tweening;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class SpellElement {

    public enum ManaSize { XS, S, M, L, XL, XXL, XXXL, None = XS };
    public enum SpellCategory { None, Attack, Defense, Puzzle, Use, Other };
    public enum TargetType { FirstInSelectedColumn, LastInSelectedColumn, FullSelectedColumn, Unprotected, FirstRow, FirstRowInSelectedColumn, Ground, All, RandomTargets, ClosestInSelectedColumn = FirstInSelectedColumn}
    public enum AttackAnimationType { DropOnOne, DropOnAll, Swipe, Poke, Thwack, MomStomp, Yeet }
    private BumboApplication bumboApp;
    private bool bumboAppFound = false;
    private SpellCategory category = SpellCategory.None;
    private string name;
    private Vector2 iconPosition;
    private SpellName enumName;
    public bool chargeEveryRound = false;
    public bool usedInRound = false;
    public int timesUsedInRoom = 0;
    public bool costOverride = false;

    public SpellView spellView;

    //Boolean that can be set to true when attack spell does drops or something
    //else that effects the current attack
    public bool mysteriousDamage = false;

    public bool isActuallyAnAttack = false;

    //used by the simple animation system to play whatever animation of the PlayerCharacterView
    public bool hasAnimation = false;

    private TargetType targetType = SpellElement.TargetType.FirstInSelectedColumn;
    private AttackAnimationType animationType = SpellElement.AttackAnimationType.DropOnOne;
    public StatusEffect statusEffects;
    //used for spells like Bond of Blood that hurt you on the way to a new image dropping
    public bool hurtSelf = false;

    /// <summary>
    /// Per-color amounts indexed 0 to 5, matching app.model.mana. IsReady and CastSpell read all
    /// six entries, so any array assigned to Cost or CostModifier must hold at least six.
    /// </summary>
    private short[] cost = new short[6];
    private short[] costModifier = new short[6];
    public bool setCost = true;
    public int numberOfTargets = 1;

    public SpellElement()
    {
        category = SpellCategory.None;
    }

    public BumboApplication app
    {
        /*
            * the lazy accessor 
            * can be constructed with no attached bumbo application
            */
        get
        {
            // Looks the application up by the "Application" tag on first use, and again whenever
            // the cached object has been destroyed. A value assigned through the setter is used
            // until then.
            if (!bumboAppFound || bumboApp == null)
            {
                bumboAppFound = true;
                bumboApp = GameObject.FindGameObjectWithTag("Application").GetComponent<BumboApplication>();
            }
            return bumboApp;
        }

        set
        {
            /*
                * the defacto setter
                * 
                */
            bumboAppFound = true;
            bumboApp = value;
        }
    }

    public ManaSize manaSize
    {
        get;
        set;
    }

    public int charge
    {
        get;
        set;
    }

    public int requiredCharge
    {
        get;
        set;
    }

    public int baseDamage
    {
        get;
        set;
    }

    /*
     * publicly referenced methods; do not remove or change tag.
     */

    //called by BumboView to link spells
    public void SetSpellView(SpellView _spell)
    {
        spellView = _spell;
    }

    public bool IsReady()
    {
        //checks if spell is ready to be casted.

        MonoBehaviour.print("name: " + name + "\nchargeEveryRound: " + chargeEveryRound + "\nusedInRound: " + usedInRound);
        // Use spells are gated by charge or per-round use, never by mana.
        if (Category == SpellCategory.Use)
        {
            if (chargeEveryRound)
            {
                // CostOverride lets a spell already used this round be cast again.
                return !usedInRound || CostOverride;
            }
            else
            {
                // Needs full charge: with requiredCharge 3, charge 2 is not ready unless
                // CostOverride is set.
                if (charge < requiredCharge && !CostOverride)
                {
                    return false;
                }
            }
        }
        else
        {
            //check for sufficient mana
            if (!CostOverride)
            {
                for (short i = 0; i < 6; i++)
                {
                    // The effective cost is Cost plus CostModifier. For example, Cost 2 with
                    // modifier -1 needs only 1 mana of that color.
                    if (app.model.mana[i] < (Cost[i] + CostModifier[i]))
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /*
     * Getters and setters, do not remove or change tag.
     */

    #region getters & setters

    public SpellCategory Category
    {
        get
        {
            return category;
        }
        set
        {
            category = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public short[] Cost
    {
        get
        {
            return cost;
        }
        set
        {
            cost = value;
        }
    }

    public short[] CostModifier
    {
        get
        {
            return costModifier;
        }
        set
        {
            costModifier = value;
        }
    }

    public bool CostOverride
    {
        get
        {
            return costOverride;
        }
        set
        {
            costOverride = value;
        }
    }

    public SpellName spellName
    {
        get
        {
            return enumName;
        }
        set
        {
            enumName = value;
        }
    }

    public Vector2 IconPosition
    {
        get
        {
            return iconPosition;
        }
        set
        {
            // Stores the value scaled by about one sixth, with y flipped. For example, (3, 2)
            // becomes roughly (0.5, -0.333). The getter returns the scaled value, so reassigning
            // it scales it again.
            iconPosition = new Vector2(value.x * 0.16666f, value.y * -0.16666f);
        }
    }

    /*
     *  Methods that can be inherited; do not remove or change tag.
     *  Only use public method to call methods
     */
    #endregion getters & setters

    #region methods

    //method to be called when a new round has started
    public virtual void NewRound()
    {
        usedInRound = false;
    }

    //method to be called when a tile is selected and the spell needs to alter the game state
    public virtual void AlterTile(Block _block)
    {
        //does nothing by default
    }

    public virtual bool CastSpell()
    {
        // All six colors are checked before any mana is spent, so a failed cast leaves mana
        // untouched.
        if (!CostOverride)
        {
            for (short i = 0; i < 6; i++)
            {
                if (Cost[i] + CostModifier[i] > app.model.mana[i])
                {
                    return false;
                }
            }
            // The effective costs are negated so UpdateMana receives them as amounts to remove.
            short[] temp = new short[]
            {
                (short)-(Cost[0] + CostModifier[0]),
                (short)-(Cost[1] + CostModifier[1]),
                (short)-(Cost[2] + CostModifier[2]),
                (short)-(Cost[3] + CostModifier[3]),
                (short)-(Cost[4] + CostModifier[4]),
                (short)-(Cost[5] + CostModifier[5])
            };
            app.controller.UpdateMana(temp, true);
        }
        else
        {
            // The override covers a single cast: it is cleared here, and no mana is spent.
            CostOverride = false;
        }

        timesUsedInRoom++;

        app.model.spellModel.spellQueued = true;

        //play spell animations
        if(spellView != null)
        {
            spellView.spellParticles.Play();
            spellView.Shake();
        }

        // Stays set until NewRound, or ChargeSpell on a chargeEveryRound spell, clears it. IsReady
        // reads it for those spells.
        usedInRound = true;
        return true;
    }

    //method to indentify which spell tile was reset to when cycling through multiple tiles on Reset spell
    public virtual void AlterSpell(int _spell_index)
    {
        //default does nothing else
    }

    public virtual void Reward()
    {
        //default does nothing
    }

    public virtual void RoomStart()
    {
        timesUsedInRoom = 0;
    }

    public virtual void EndOfMonsterRound()
    {
        app.controller.eventsController.EndEvent();
    }

    public int UsedInRoom
    {
        get
        {
            return timesUsedInRoom;
        }
        set
        {
            timesUsedInRoom = value;
        }
    }

    //default is to return an empty spell
    public virtual SpellElement GetSpell()
    {
        // The returned spell has category None and all-zero costs.
        return new SpellElement();
    }

    //return damage with Bumbo's skills and items factored in
    public virtual int Damage()
    {
        // SpellDamageModifier currently always adds 0.
        return baseDamage + app.model.characterSheet.getItemDamage() + SpellDamageModifier();
    }

    public virtual Sequence AttackAnimation()
    {
        return DOTween.Sequence();
    }

    public TargetType Target
    {
        get
        {
            return targetType;
        }
        set
        {
            targetType = value;
        }
    }

    public AttackAnimationType AnimationType
    {
        get
        {
            return animationType;
        }
        set
        {
            animationType = value;
        }
    }
    #endregion methods

    public int SpellDamageModifier()
    {
        int damageToRet = 0;
        return damageToRet;
    }

    public virtual void ChargeSpell()
    {
        //if spell is use category and is chargeable i.e. not pm1
        //usedInRound is separate from is charged

        //spell has been cast at least once by this point
        if (category == SpellCategory.Use)
        {
            if (chargeEveryRound)
            {
                usedInRound = false;
            }
            // Adds one per call until charge equals requiredCharge.
            if (charge != requiredCharge)
            {
                charge++;
            }
        }
    }

    public void FullCharge()
    {
        charge = requiredCharge;
    }

    public void ResetModifiers()
    {
        // A fresh array is all zeros, so only the base Cost applies afterwards.
        CostModifier = new short[6];
        costOverride = false;
    }
}
