/*
 * Marks a character select slot as locked or open. Start shows lockedObject only when isUnlocked
 * is false, and in that case it also swaps in inactiveMaterial and hides the back, spells and
 * stats objects. An unlocked slot leaves them as they were set in the scene.
 */
using UnityEngine;

public class BumboSelectView : MonoBehaviour
{
    public bool isUnlocked;
    public GameObject bumboSelect;
    public GameObject[] makeNotKinetic;
    public GameObject spells;
    public GameObject stats;
    public CharacterSheet.BumboType bumboType;
    public MeshRenderer activeObjectRender;
    public GameObject bumboBack;
    public Material inactiveMaterial;

    public GameObject lockedObject;

    // Use this for initialization
    void Start()
    {
        lockedObject.SetActive(!isUnlocked);
        if (!isUnlocked)
        {
            activeObjectRender.material = inactiveMaterial;
            bumboBack.SetActive(false);
            spells.SetActive(false);
            stats.SetActive(false);
        }
    }
}
