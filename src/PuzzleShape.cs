/*
 * Pairs a list of tile objects with one block type. The list is kept by reference, not copied.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PuzzleShape
{
    public List<GameObject> tiles;
    public Block.BlockType type;

    public PuzzleShape(List<GameObject> _tiles, Block.BlockType _type)
    {
        tiles = _tiles;
        type = _type;
    }
}
