// MonoBehaviour class

using UnityEngine;

using DG.Tweening;

public class DebugMouseView : MonoBehaviour {
    public GameObject child;
    public EnemyName enemyName;
    public SpellName spellName;
    public TrinketName trinketName;

    void Update(){
        // Input.mousePosition is in screen pixels, so the object is placed in screen coordinates,
        // not world space.
        transform.position = Input.mousePosition;
    }
}
