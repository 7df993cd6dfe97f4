/*
 * Shows only the crowns whose type matches the given champion type and hides every other crown.
 */
using UnityEngine;

public class CrownView : BumboElement {
	
	[System.Serializable]
	public class CrownObject {
		public Enemy.ChampionType type;
		public GameObject crown;
	}

	public CrownObject[] crowns;

	public void SetChampion(Enemy.ChampionType _type) {
		for (short i = 0; i < this.crowns.Length; i++) {
			this.crowns[i].crown.SetActive(this.crowns[i].type == _type);
		}
	}
}
