/*
 * Keeps per-room counters (mana gained, action points used) and whole-game room counts for the
 * player. visitedRoom increments both room totals and resets the per-room counters, and
 * acquiredSoulHeart resets the count since the last soul heart.
 */
using UnityEngine;

public class PlayerCensus : MonoBehaviour
{
    public int currentRoomManaGained;

    public int currentRoomActionPointsUsed;

    // Count of rooms visited over the course of the game.
    public int roomsVisited;

    public int roomsVisitedSinceSoulHeart;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void visitedRoom()
    {
        roomsVisited += 1;
        roomsVisitedSinceSoulHeart += 1;
        currentRoomManaGained = 0;
        currentRoomActionPointsUsed = 0;
    }

    public void acquiredSoulHeart()
    {
        roomsVisitedSinceSoulHeart = 0;
    }

    public void usedActionPoint()
    {
        currentRoomActionPointsUsed += 1;
    }

    public void manaGained(int _mana_amount)
    {
        currentRoomManaGained += _mana_amount;
    }

    public int indexOfLargest(float[] _values)
    {
        // The search starts at 0, so an array with no positive value returns index 0, and ties
        // keep the first, e.g. {0.2, 0.5, 0.5} gives 1.
        float _largest = 0.0f;
        int _index = 0;
        for (int i = 0; i < _values.Length; i++)
        {
            if (_values[i] > _largest)
            {
                _largest = _values[i];
                _index = i;
            }
        }
        return _index;
    }
}
