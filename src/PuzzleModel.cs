using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Board state model for the puzzle. Both lists start empty rather than null.
/// </summary>
public class PuzzleModel : BumboElement
{
    // most current state of the board
    public Block.BlockType[,] lastBoardState;
    // Empty spaces for enemy attacks
    public List<int> emptySpaces = new List<int>();
    // pairs of poop shapes that can't next to eachother
    public List<PuzzleShape> shapesToClear = new List<PuzzleShape>();
}
