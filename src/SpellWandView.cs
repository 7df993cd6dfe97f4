/*
 * Shows the wand model that matches a spell. Start copies the serialized pairs of spell name and
 * object into spellWandDict and then deactivates this object; a repeated spell name makes Add
 * throw. SetActiveWandObject toggles the object stored for the given name. If the name has no
 * entry, it toggles the object stored under SpellName.None, so that entry must exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpellWandView : BumboElement
{
    public SpellWandObject[] spellWandObjects;
    public Dictionary<SpellName, GameObject> spellWandDict = new Dictionary<SpellName, GameObject>();

    void Start()
    {
        for(short i = 0; i < spellWandObjects.Length; i++)
        {
            spellWandDict.Add(spellWandObjects[i].spellName, spellWandObjects[i].spellObject);
        }

        gameObject.SetActive(false);
    }

    public void SetActiveWandObject(SpellName _spell_name, bool _state)
    {
        if(spellWandDict.ContainsKey(_spell_name))
        {
            spellWandDict[_spell_name].SetActive(_state);
        }
        else
        {
            spellWandDict[SpellName.None].SetActive(_state);
        }
    }
}
