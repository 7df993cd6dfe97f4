/*
 * Holds GameObject references for the enemyRoom variants, treasureRoom, shopRoom and a levels
 * array, and has no behaviour of its own.
 */
using UnityEngine;

public class BoxView : BumboElement
{
    public GameObject enemyRoom1x5;
    public GameObject enemyRoom3x3;
    public GameObject enemyRoom5x3;
    public GameObject enemyRoom5x5;
    public GameObject treasureRoom;
    public GameObject shopRoom;
    public GameObject[] levels;
}
