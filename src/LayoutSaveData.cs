/*
 * Serializable wrapper that holds a list of enemy room layouts for saving.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;

[System.Serializable]
public class LayoutSaveData
{
    public List<EnemyLayout> rooms;

    public LayoutSaveData(List<EnemyLayout> _rooms) {
        rooms = _rooms;
    }
}
