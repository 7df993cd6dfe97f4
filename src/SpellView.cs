/*
 * Represents one spell slot and decides what a click on it means. OnMouseDown first checks the
 * exit flag set by SetExit, then the runtime type name of app.model.bumboEvent, and only casts
 * when none of these match. DisableSpell and EnableSpell toggle disableObject, whose active state
 * doubles as the disabled flag read by IsDisabled and by the click handler. Shake plays a
 * half-second jitter around the rest pose cached in Start.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using System.Collections.Generic;

public class SpellView : BumboElement
{
    private SpellElement spell;

    public int spellIndex;

    public GameObject spellIcon;
    public TextMeshPro spellName;
    public GameObject spellContainer;
    public GameObject disableObject;

    public GameObject spellTypeAttack;
    public GameObject spellTypeDefense;
    public GameObject spellTypeItem;
    public GameObject spellTypePuzzle;
    public GameObject spellTypeSpecial;

    public ManaIconView[] manaIconViews;

    public GameObject spellMana1;
    public GameObject[] spellMana2;
    public GameObject[] spellMana3;

    public SpellContainerParticleView spellParticles;
    public TextMeshPro spellManaCount;
    public TextMeshPro[] spellManaCount2;
    public TextMeshPro[] spellManaCount3;

    public TextMeshPro attackPower;

    /// <summary>
    /// Rest pose captured in Start; ShakeCoroutine offsets from it and then restores it.
    /// </summary>
    Vector3 localPosition;
    Vector3 localRotation;

    /// <summary>
    /// Set only by SetExit; once it is true, a click ends the tutorial and every other branch is
    /// skipped.
    /// </summary>
    bool exit;

    void Start()
    {
        localPosition = transform.localPosition;
        localRotation = transform.localRotation.eulerAngles;
    }

    public void OnMouseDown()
    {

        // The exit flag wins over any event. The checks after it compare GetType().ToString(), the
        // full type name, so they match only event classes declared outside a namespace.
        if (exit)
        {
            app.controller.tutorialController.EndTutorial();
        } 
        else if ((app.model.bumboEvent.GetType()).ToString() == "TreasureSpellReplaceEvent")
        {
            
            //is used for Prize spell replacement (exchanging old book with a new one)
            app.model.characterSheet.spells[spellIndex] = app.model.treasureSpellBuffer;
            // The buffered spell goes into the character sheet slot and to the controller before
            // the event ends, so the event closes with the new spell in place.
            app.controller.SetSpell(spellIndex, app.model.treasureSpellBuffer); 
            
            app.controller.eventsController.EndEvent();
        }  else if ((app.model.bumboEvent.GetType()).ToString() == "SpellModifySpellEvent")
        {
            app.model.spellModel.currentSpell.AlterSpell(spellIndex);
        }
        
        else if((app.model.bumboEvent.GetType()).ToString() == "SpellModifyEvent")
        {
            // During SpellModifyEvent a disabled slot ignores the click, while an enabled one
            // shakes and reports itself under select.spell.
            if (!disableObject.activeSelf)
            {
                Shake();
                app.controller.HideNotifications(false);
                app.Notify("select.spell", this);
            }
            
        }
        
        else if (spell != null && !disableObject.activeSelf && app.model.characterSheet.spells[spellIndex].IsReady())
        {
            print("casting spell");
            // Casting needs an assigned spell, an enabled slot, and IsReady on the character
            // sheet's spell at spellIndex; the sheet copy is checked, not the spell field.
            app.Notify("spell.cast", this);
            
        }
    }

    public SpellElement SpellObject
    {
        get { return spell; }

        set { spell = value; }
    }

    public void DisableSpell()
    {
        disableObject.SetActive(true);
    }

    public void EnableSpell()
    {
        disableObject.SetActive(false);
    }

    public bool IsDisabled()
    {
        return disableObject.activeSelf;
    }

    public void Shake()
    {
        StartCoroutine(ShakeCoroutine()); 
    }

    IEnumerator ShakeCoroutine()
    {
        float time = 0;                                             // temp timer
        float duration = 0.5f;
        while (time < duration)
        {
            time += Time.deltaTime;


            // ratio falls from 1 toward 0 and damps every effect; at 0.25 s it is 0.5, giving
            // offsets up to 0.005, up to 2 degrees of tilt and scale 1.125. On the last frame time
            // can pass duration, which makes ratio slightly negative.
            float ratio = (duration - time) / duration;
            transform.localPosition = localPosition + new Vector3(Random.Range(-0.01f * ratio, 0.01f * ratio), Random.Range(-0.01f * ratio, 0.01f * ratio), ratio * 0.01f);
            transform.localRotation = Quaternion.Euler(localRotation + new Vector3(0, 0, Random.Range(-4 * ratio, 4 * ratio)));
            transform.localScale = Vector3.one * (ratio * 0.25f + 1f);
            yield return null;
        }

        // Snaps back to the cached pose once the loop ends.
        transform.localPosition = localPosition;
        transform.localRotation = Quaternion.Euler(localRotation);
    }

    public void SetExit()
    {
        // Shifts the container texture a quarter step vertically and marks the slot as the exit,
        // which OnMouseDown checks first.
        spellContainer.GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 0.25f));
        exit = true;
    }
}
