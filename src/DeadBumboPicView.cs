/*
 * Shows the portrait for the given character type by enabling only its matching child object, then
 * swaps the paper material to suit the current floor.
 */
using UnityEngine;

public class DeadBumboPicView : BumboElement {
    public GameObject brave;
    public GameObject stout;
    public GameObject nimble;
    public GameObject weird;
    public GameObject dead;
    public GameObject empty;
    public MeshRenderer paper;
    public Material[] paperBg;
    public void SetPic(CharacterSheet.BumboType _bumbo_type) {
        brave.SetActive(_bumbo_type == CharacterSheet.BumboType.TheBrave);
        stout.SetActive(_bumbo_type == CharacterSheet.BumboType.TheStout);
        nimble.SetActive(_bumbo_type == CharacterSheet.BumboType.TheNimble);
        weird.SetActive(_bumbo_type == CharacterSheet.BumboType.TheWeird);
        dead.SetActive(_bumbo_type == CharacterSheet.BumboType.TheDead);
        empty.SetActive(_bumbo_type == CharacterSheet.BumboType.Eden);

        // Floors count from 1, so floor 1 uses paperBg[0]. At floor 0 or below, the paper keeps
        // its current material.
        if (app.model.characterSheet.currentFloor > 0) {
            paper.material = paperBg[app.model.characterSheet.currentFloor - 1];
        }
    }
}
