/*
 * Shows a rotating carousel of three character models picked from a fixed six-entry ring of
 * character types, and keeps the unlock state, stickers and win sign in step with a Progression
 * record. CreateObjects rebuilds the three models around the shared index and currentAngle.
 * UpdateCarousel shifts the ring by one step, swapping one model and advancing both values.
 * UpdatePlayable must run before BumboIsUnlocked or BumboWins, since it fills the unlocked array
 * and the progression they read.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectCharacterView : MonoBehaviour
{
    public GameObject brave, nimble, weird, stout, dead, empty;

    /// <summary>
    /// Null until UpdatePlayable runs; slot 0 is always true and the rest copy unlock flags 1, 0,
    /// 2, 6 and 8.
    /// </summary>
    bool[] unlocked;


    /// <summary>
    /// Ring order for the carousel; index and AddToIndex wrap over these six entries.
    /// </summary>
    List<CharacterSheet.BumboType> bumboTypes = new List<CharacterSheet.BumboType>
    {
        CharacterSheet.BumboType.TheNimble, CharacterSheet.BumboType.TheBrave, CharacterSheet.BumboType.Eden, CharacterSheet.BumboType.TheDead, CharacterSheet.BumboType.TheWeird, CharacterSheet.BumboType.TheStout
    };

    public List<GameObject> bumboObjects = new List<GameObject>();

    public WinSignView winSignView;

    public Progression progression;

    public GameObject terribleStickerObject, basementStickerObject, completeStickerObject;

    public GameObject[] unlockStickerObject;

    /// <summary>
    /// Starts at 1, so the centred model is TheBrave until the ring is turned.
    /// </summary>
    int index = 1;

    int currentAngle;

    #region Setup

    private void Start()
    {
        CreateObjects();
    }

    public void CreateObjects()
    {
        // Destroys in reverse before clearing, so no model from an earlier build is left in the
        // scene.
        for (int i = bumboObjects.Count - 1; i >= 0; i--)
        {
            Destroy(bumboObjects[i]);
        }
        bumboObjects.Clear();

        // List order is next, current, previous: index+1 at currentAngle-90, index at
        // currentAngle, index-1 at currentAngle+90.
        bumboObjects = new List<GameObject>
        {
            AddBumbo(bumboTypes[AddToIndex(1)], (currentAngle - 90) % 360),
            AddBumbo(bumboTypes[AddToIndex(0)], currentAngle),
            AddBumbo(bumboTypes[AddToIndex(-1)], (currentAngle + 90) % 360)
        };
    }

    public void UpdatePlayable(Progression _progression)
    {
        progression = _progression;
        nimble.GetComponent<BumboSelectView>().isUnlocked = _progression.unlocks[0];
        weird.GetComponent<BumboSelectView>().isUnlocked = _progression.unlocks[2];
        stout.GetComponent<BumboSelectView>().isUnlocked = _progression.unlocks[1];

        dead.GetComponent<BumboSelectView>().isUnlocked = _progression.unlocks[6];

        empty.GetComponent<BumboSelectView>().isUnlocked = _progression.unlocks[8];

        unlocked = new bool[6];
        unlocked[0] = true;
        unlocked[1] = _progression.unlocks[1];
        unlocked[2] = _progression.unlocks[0];
        unlocked[3] = _progression.unlocks[2];
        unlocked[4] = _progression.unlocks[6];
        unlocked[5] = _progression.unlocks[8];

        CreateObjects();

        basementStickerObject.SetActive(progression.unlocks[5]);
        terribleStickerObject.SetActive(progression.unlocks[7]);

        bool complete = true;

        // All 31 flags must be true for the complete sticker, and flags 21 to 30 each drive
        // unlockStickerObject[0] to [9], so that array needs at least ten entries.
        for (int i = 0; i < 31; i++)
        {
            if (!progression.unlocks[i]) complete = false;
            int a = i - 21;
            if (a >= 0)
            {
                unlockStickerObject[a].SetActive(progression.unlocks[i]);
            }
        }

        completeStickerObject.SetActive(complete);

        winSignView.ChangeSign(BumboWins(CurrentBumbo()));

        CreateObjects();
    }

    public bool BumboIsUnlocked(CharacterSheet.BumboType _type)
    {
        // Indexes by the enum's integer value, so only values 0 to 5 fall inside the array.
        return unlocked[(int)_type];
    }

    #endregion
    #region calculations
    public int BumboWins(CharacterSheet.BumboType _type)
    {
        switch (_type)
        {
            // Any type without its own case counts as zero wins.
            default:
                return 0;
            case CharacterSheet.BumboType.TheBrave:
                return progression.braveWins;
            case CharacterSheet.BumboType.TheStout:
                return progression.stoutWins;
            case CharacterSheet.BumboType.TheNimble:
                return progression.nimbleWins;
            case CharacterSheet.BumboType.TheWeird:
                return progression.weirdWins;
            case CharacterSheet.BumboType.TheDead:
                return progression.deadWins;
            case CharacterSheet.BumboType.Eden:
                return progression.emptyWins;
        }
    }

    #endregion

    public void UpdateCarousel(int _direction)
    {
        // Direction 1 puts the model for index+2 at the front and drops the last one; for example
        // index 1 adds bumboTypes[3], TheDead, and index becomes 2, Eden.
        if (_direction == 1)
        {
            // New models are always created at a fixed 180 degrees, whatever currentAngle is.
            bumboObjects.Insert(0, AddBumbo(bumboTypes[AddToIndex(2)], 180));
            Destroy(bumboObjects[bumboObjects.Count - 1]);
            bumboObjects.RemoveAt(bumboObjects.Count - 1);
        }
        else if (_direction == -1)
        {
            bumboObjects.Add(AddBumbo(bumboTypes[AddToIndex(-2)], 180));
            Destroy(bumboObjects[0]);
            bumboObjects.RemoveAt(0);
        }
        currentAngle += 90 * _direction;
        // The remainder keeps the angle between -359 and 359.
        currentAngle %= 360;
        index = AddToIndex(_direction);
    }

    private int AddToIndex(int _offset)
    {
        // Adding Count before the remainder keeps small negative offsets valid, e.g. index 0 with
        // offset -2 gives (0-2+6)%6 = 4.
        return (index + _offset + bumboTypes.Count) % (bumboTypes.Count);
    }

    GameObject AddBumbo(CharacterSheet.BumboType _type, float _rotation)
    {
        GameObject bumboPrefab = null;

        switch (_type)
        {
            // TheBrave has no case of its own and lands here, along with any other unlisted type.
            default:
                bumboPrefab = brave;
                break;
            case CharacterSheet.BumboType.TheNimble:
                bumboPrefab = nimble;
                break;
            case CharacterSheet.BumboType.TheStout:
                bumboPrefab = stout;
                break;
            case CharacterSheet.BumboType.TheWeird:
                bumboPrefab = weird;
                break;
            case CharacterSheet.BumboType.TheDead:
                bumboPrefab = dead;
                break;
            case CharacterSheet.BumboType.Eden:
                bumboPrefab = empty;
                break;
        }

        // Each copy becomes a child of this object at its position, turned only about the vertical
        // axis.
        GameObject result = Instantiate(bumboPrefab, transform.position, Quaternion.Euler(new Vector3(0, _rotation, 0)), transform);
        // Activated in case the source object is inactive, so the copy is always visible.
        result.SetActive(true);
        return result;
    }

    public CharacterSheet.BumboType CurrentBumbo()
    {
        return bumboTypes[index];
    }
}
