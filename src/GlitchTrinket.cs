/*
 * ChangeTrinket marks the trinket slot at _index as fake and stores in fakeTrinkets at that index
 * a trinket drawn at random from validTrinkets, logging the slot and the current floor.
 */
using UnityEngine;

[System.Serializable]
public class GlitchTrinket : TrinketElement {

	
	public GlitchTrinket() {
        trinketName = TrinketName.Glitch;
        Name = "What will it Be?";
        IconPosition = new Vector2(0, 1);
        Category = TrinketCategory.Special;
        texturePage = 1;
    }

    public override void ChangeTrinket(int _index)
    {
        Debug.Log("GLITCH TRINKET " + _index + " On Floor " + app.model.characterSheet.currentFloor);
        app.model.trinketIsFake[_index] = true;
        Debug.Log("ive made trinket" + _index + " a fake");
        // validTrinkets must be non-empty, and both indexed collections must reach _index.
        app.model.fakeTrinkets[_index] = app.model.trinketModel.trinkets[app.model.trinketModel.validTrinkets[Random.Range(0, app.model.trinketModel.validTrinkets.Count)]];
    }
    
}
