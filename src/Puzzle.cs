/*
 * Keeps a width by height grid of pooled block objects, lets the player drag one row or column
 * around with wrap-around, and turns matched lines into combos and mana. During a drag,
 * FixedUpdate calls moveSelectedBlock, which only retargets tweens and Block.position.
 * setPositions then reorders blocks to match those positions, snapshots lastBoardState and raises
 * UpdatePuzzleEvent. ClearMatches finds shapes, queues them in shapesToClear, pays out mana and
 * combos, compacts columns and stores per-column gaps in emptySpaces. fillPuzzle later refills
 * those gaps from nextBlock's shuffled bag and the per-column previews.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Puzzle : BumboElement 
{
    /// <summary>
    /// Non-null while a drag is in progress: FixedUpdate moves the line under the pointer for as
    /// long as it is set, and setPositions always clears it. startDrag reads its Block.position, so
    /// it must be assigned before that call.
    /// </summary>
    public GameObject selected_block;

    /// <summary>
    /// Column count. blocks, emptySpaces and nextBlockViews are sized or indexed by it, and blocks
    /// is only allocated with it in initializePuzzle.
    /// </summary>
    public int width;

    /// <summary>
    /// Row count. Rows run along local Z, with row 0 at the low Z edge of the plate; refills enter
    /// at the highest rows.
    /// </summary>
    public int height;

    /// <summary>
    /// Board extent in local units: x spans the columns along local X and y spans the rows along
    /// local Z, and each cell is that size divided by the column or row count.
    /// </summary>
    public Vector2 puzzlePlateSize;

    /// <summary>
    /// Indexed [column, row]. Outside a drag each entry's Block.position equals its indices. During
    /// a drag, moveBlock updates positions first and setPositions reorders the array to match.
    /// consolidatePuzzle and Despawn leave null entries.
    /// </summary>
    public GameObject[,] blocks;

    public GameObject action_points;

    public GameObject mana_object;

    public GameObject combos_object;

    /// <summary>
    /// Number of nextBlock draws after which a heart may replace the bag's next type;
    /// GetHeartFrequency scales it for one character type.
    /// </summary>
    public int heartFrequency;
    /// <summary>
    /// A heart is only given when a uniform roll in [0,1] is at least this value, so 0 allows one
    /// as soon as the counter is due and 1 almost never does.
    /// </summary>
    [Range(0,1)]
    public float heartVariation;
    /// <summary>
    /// Draws since the last heart. initializePuzzle starts it at a random value below the
    /// frequency, and it keeps growing while a due heart is refused by the roll or by the enemy
    /// check.
    /// </summary>
    private int heartCounter;

    /// <summary>
    /// Shuffled bag of the five basic types. nextBlock deals from the front and refills it when
    /// empty, so each full bag holds each basic type exactly once.
    /// </summary>
    private List<Block.BlockType> block_order = new List<Block.BlockType>();

    /// <summary>
    /// One preview per column, placed one row beyond the top row; fillPuzzle drops a held preview
    /// block into the lowest gap of its column.
    /// </summary>
    public List<NextBlockView> nextBlockViews;

    public ParticleSystem[] boardParticles;

    private int block_order_position;

    /// <summary>
    /// Cell size along X, set by initializePuzzle; moveSelectedBlock divides the drag distance by
    /// it to count cell steps.
    /// </summary>
    private float space_between_x;

    /// <summary>
    /// Cell size along Z, used the same way for column drags.
    /// </summary>
    private float space_between_y;

    private float block_seperation = 0.5f;

    /// <summary>
    /// Locked on the first nonzero step while both deltas are zero, so a drag moves either a row or
    /// a column; it can switch only after the drag returns to zero offset.
    /// </summary>
    private MoveDirection move_direction = MoveDirection.None;

    private Position original_block_position;

    /// <summary>
    /// Cells the dragged row is currently shifted by; a nonzero value tells setPositions that a
    /// horizontal move happened.
    /// </summary>
    private int delta_x;

    /// <summary>
    /// Cells the dragged column is currently shifted by, with the same role for vertical moves.
    /// </summary>
    private int delta_y;

    /// <summary>
    /// Start point of the dragged block on the board plane: x holds world X and y holds world Z,
    /// matching the raycast hit fields read in moveSelectedBlock.
    /// </summary>
    private Vector2 world_coord_start_drag;

    private Vector2 screen_coord_start_drag;

    /// <summary>
    /// World units per screen pixel on each axis, remeasured whenever the pointer ray hits the
    /// board. It extrapolates the drag when the ray misses, and while still zero it yields no
    /// movement.
    /// </summary>
    private Vector2 world_to_screen_ratio = Vector2.zero;

    /// <summary>
    /// Set to true by setPositions when a drag commits a move and UpdatePuzzleEvent is raised.
    /// </summary>
    public bool processing;

    private float puzzle_scale = 0.9f;

    private bool testpoop = true;

    /// <summary>
    /// Runs the drag in fixed time steps rather than once per rendered frame.
    /// </summary>
    private void FixedUpdate()
    {
        if(selected_block != null)
        {
            moveSelectedBlock();
        }

        if(app.controller.debugController.debugButtonEnabled && Input.GetKeyDown(KeyCode.P))
        {
            app.controller.debugController.OpenMenuDebug();
        }
    }

    /// <summary>
    /// Must follow assignment of selected_block. Stores the block's grid cell and its start point
    /// in world and screen space, which moveSelectedBlock measures offsets against, and clears any
    /// previous shift. It also places the placement marker under the block at a small height and
    /// parents its positionObject to the block so it rides along with the line.
    /// </summary>
    public void startDrag()
    {	
        original_block_position = new Position(selected_block.GetComponent<Block>().position.x, selected_block.GetComponent<Block>().position.y);
        world_coord_start_drag.x = selected_block.transform.position.x;
        world_coord_start_drag.y = selected_block.transform.position.z;
        screen_coord_start_drag = Camera.main.WorldToScreenPoint(selected_block.transform.position);

        delta_x = 0;
        delta_y = 0;
        move_direction = MoveDirection.None;
        app.view.puzzlePlacement.transform.position = new Vector3(selected_block.transform.position.x, 0.05f ,selected_block.transform.position.z);
        app.view.puzzlePlacement.StartDrag();

        app.view.puzzlePlacement.positionObject.transform.parent = selected_block.transform;
    }

    /// <summary>
    /// Passes the flag to every cell's Block, so every cell must hold a block; the grid is read
    /// through app.view.puzzle.
    /// </summary>
    public void SetBlocksActive(bool _active)
    {
        for (short y = 0; y < app.view.puzzle.height; y++)
        {
            for (short x = 0; x < app.view.puzzle.width; x++)
            {
                app.view.puzzle.blocks[x, y].GetComponent<Block>().SetBlockActive(_active);
            }
        }
    }

    public void PlayBoardParticles()
    {
        for(int x = 0; x < boardParticles.Length; x++)
        {
            boardParticles[x].Play();
        }
    }

    /// <summary>
    /// Ends a drag. The drag only moved tweens and Block.position, so blocks is still in pre-drag
    /// order. The snapshot into lastBoardState therefore records the board as it was before the
    /// move, and it is only taken when the line actually shifted.
    /// </summary>
    public void setPositions()
    {
        app.view.puzzlePlacement.EndDrag();
        if(delta_x != 0 || delta_y != 0)
        {
            for (short y = 0; y < app.view.puzzle.height; y++)
            {
                for (short x = 0; x < app.view.puzzle.width; x++)
                {
                    app.model.puzzleModel.lastBoardState[x, y] = app.view.puzzle.blocks[x, y].GetComponent<Block>().block_type;
                }
            }
        }

        // Each block of the dragged row is scattered into new_order at its updated position.x and
        // the row is written back, so array indices match positions again. Example with width 6
        // and a shift of +2: the block at index 0 has position.x 2 and lands in slot 2; the block
        // at index 5 has position.x 1 and lands in slot 1.
        if(delta_x != 0)
        {
            GameObject[] new_order = new GameObject[width];

            for(short old_pos = 0; old_pos < width; old_pos++)
            {
                new_order[blocks[old_pos, selected_block.GetComponent<Block>().position.y].GetComponent<Block>().position.x] = blocks[old_pos, selected_block.GetComponent<Block>().position.y];
            }

            for(short rotated_xpos = 0; rotated_xpos < width; rotated_xpos++)
            {
                blocks[rotated_xpos, selected_block.GetComponent<Block>().position.y] = new_order[rotated_xpos];
                blocks[rotated_xpos, selected_block.GetComponent<Block>().position.y].GetComponent<Block>().Goo(false, false);
            }

            // Only a real move marks processing and raises UpdatePuzzleEvent; a drag that ends at
            // zero offset does neither.
            processing = true;
            app.controller.eventsController.SetEvent(new UpdatePuzzleEvent());
        }
        else if(delta_y != 0)
        {
            // The column case mirrors the row case, scattering by position.y within the selected
            // block's column.
            GameObject[] new_order = new GameObject[height];

            for(short old_pos = 0; old_pos < height; old_pos++)
            {
                new_order[blocks[selected_block.GetComponent<Block>().position.x, old_pos].GetComponent<Block>().position.y] = blocks[selected_block.GetComponent<Block>().position.x, old_pos];
            } 

            for(short rotated_ypos = 0; rotated_ypos < height; rotated_ypos++)
            {
                blocks[selected_block.GetComponent<Block>().position.x, rotated_ypos] = new_order[rotated_ypos];
                blocks[selected_block.GetComponent<Block>().position.x, rotated_ypos].GetComponent<Block>().Goo(false, false);
            }

            processing = true;
            app.controller.eventsController.SetEvent(new UpdatePuzzleEvent());
        }

        // Cleared on every path, which stops FixedUpdate from moving the line.
        selected_block = null;
    }

    /// <summary>
    /// Converts the pointer into a whole-cell offset and, when that offset changes, retargets every
    /// block of the dragged line; blocks itself is not touched until setPositions.
    /// </summary>
    private void moveSelectedBlock()
    {
        Ray mouse_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit intersection = new RaycastHit();
        Vector2 modified_position = Vector2.zero;
        // While the pointer ray hits this object's collider within 10 units, the offset is
        // measured on the board directly. The pixel-to-world ratio is recalibrated from it for
        // each axis whose offset is nonzero.
        if(GetComponent<Collider>().Raycast(mouse_ray, out intersection, 10f))
        {
            modified_position = new Vector2(intersection.point.x - world_coord_start_drag.x, intersection.point.z - world_coord_start_drag.y);
            if(modified_position.x != 0)
            {
                float new_coord_range = Input.mousePosition.x - screen_coord_start_drag.x;
                world_to_screen_ratio = new Vector2(modified_position.x/new_coord_range, world_to_screen_ratio.y);
            }
            if(modified_position.y != 0)
            {
                float new_coord_range = Input.mousePosition.y - screen_coord_start_drag.y;
                world_to_screen_ratio = new Vector2(world_to_screen_ratio.x, modified_position.y/new_coord_range);
            }
        }
        else
        {
            // Off the board, the offset is estimated from the pointer's screen movement times the
            // last measured ratio, so the drag keeps working past the board edge.
            modified_position = new Vector2((Input.mousePosition.x-screen_coord_start_drag.x)*world_to_screen_ratio.x,
                                            (Input.mousePosition.y-screen_coord_start_drag.y)*world_to_screen_ratio.y);
        }

        if(modified_position != world_coord_start_drag)
        {
            int multiplied_x_pos = 0;
            // Cells moved equals the offset divided by cell size over puzzleSensitivity, rounded.
            // Example: with cell size 1 and sensitivity 1, an offset of 1.6 gives 2 cells; with
            // sensitivity 2 the step shrinks to 0.5 and the same offset gives 3.
            multiplied_x_pos = Mathf.RoundToInt(modified_position.x/(space_between_x/app.model.puzzleSensitivity));

            int multiplied_y_pos = 0;
            multiplied_y_pos = Mathf.RoundToInt(modified_position.y/(space_between_y/app.model.puzzleSensitivity));

            // Direction is only picked at zero shift, and horizontal wins when both axes moved a
            // cell.
            if(delta_x == 0 && delta_y == 0)
            {
                if(multiplied_x_pos != 0)
                {
                    move_direction = MoveDirection.Horizontal;
                }
                else if(multiplied_y_pos != 0)
                {
                    move_direction = MoveDirection.Vertical;
                }
            }

            // Work happens only when the rounded shift differs from the applied one, so the sound
            // and tweens fire once per cell crossed.
            if(move_direction == MoveDirection.Horizontal && multiplied_x_pos != delta_x)
            {
                app.view.soundsView.PlaySound(SoundsView.SoundName.MovePiece);
                short row_location = (short)selected_block.GetComponent<Block>().position.y;

                // Each block's target comes from its original array index plus the whole shift,
                // not from its current position, so repeated updates do not accumulate.
                for(short rows = 0; rows < width; rows++)
                { 
                    // The C# remainder keeps the sign of the dividend, hence the correction.
                    // Example with width 6: index 1 shifted by -3 gives -2, corrected to 4; index
                    // 0 shifted by -8 also gives -2 and becomes 4.
                    int my_pos = (rows+multiplied_x_pos)%width;
                    if(my_pos < 0){my_pos += width;}
                    moveBlock(blocks[rows,row_location],(short)my_pos, row_location, 0.05f);
                }
                delta_x = multiplied_x_pos;
            }
            else if(move_direction == MoveDirection.Vertical && multiplied_y_pos != delta_y)
            {
                app.view.soundsView.PlaySound(SoundsView.SoundName.MovePiece);
                short column_location = (short)selected_block.GetComponent<Block>().position.x;
                // The same wrap-around applied down the selected block's column.
                for(short columns = 0; columns < height; columns++)
                { 
                    int my_pos = (columns+multiplied_y_pos)%height;
                    if(my_pos < 0){my_pos += height;}
                    moveBlock(blocks[column_location,columns],column_location,(short)my_pos, 0.05f);
                }
                delta_y = multiplied_y_pos;
            }
        }
    }

    /// <summary>
    /// Cells off the selected block's row and column are darkened, and cells on that cross other
    /// than the block itself are lightened. This uses SendMessage, so each block needs a component
    /// with those method names.
    /// </summary>
    public void highlightRowsAndColumns()
    {
        Position new_position = selected_block.GetComponent<Block>().position;
        for (int width = 0; width < this.width; width++) {
            for (int height = 0; height < this.height; height++) {
                if (width != new_position.x && height != new_position.y) {
                    blocks[width, height].SendMessage("DarkenColor");
                }
                else if (blocks[width,height] != selected_block) {
                    blocks[width, height].SendMessage("LightenColor");
                }
            }
        }
    }

    /// <summary>
    /// Both branches send NormalizeColor, so every cell except the selected block is reset.
    /// </summary>
    public void normalizeRowsAndColumns()
    {
        Position new_position = selected_block.GetComponent<Block>().position;
        for (int width = 0; width < this.width; width++) {
            for (int height = 0; height < this.height; height++) {
                if (width != new_position.x && height != new_position.y) {
                    blocks[width, height].SendMessage("NormalizeColor");
                } 
                else if (blocks[width,height] != selected_block) {
                    blocks[width, height].SendMessage("NormalizeColor");
                }
            }
        }
    }

    /// <summary>
    /// Covers up to _number_of_tiles random cells whose status is Normal; asking for more than there
    /// are stops once the candidate list is empty.
    /// </summary>
    public void Goo(int _number_of_tiles = 1)
    {
        List<int> goo_xpos = new List<int>();
        List<int> goo_ypos = new List<int>();
        for (short ypos = 0; ypos < height; ypos++) {
            for (short xpos = 0; xpos < width; xpos++) {
                if(blocks[xpos, ypos].GetComponent<Block>().status == Block.BlockStatus.Normal)
                {
                    goo_xpos.Add(xpos);
                    goo_ypos.Add(ypos);
                }
            }
        }

        // The two coordinate lists stay aligned because both remove the same index, so no cell is
        // picked twice.
        for(;goo_xpos.Count > 0 && _number_of_tiles > 0; _number_of_tiles--)
        {
            int tile = UnityEngine.Random.Range(0, goo_xpos.Count);
            blocks[goo_xpos[tile], goo_ypos[tile]].GetComponent<Block>().Goo(true, false);
            goo_xpos.RemoveAt(tile);
            goo_ypos.RemoveAt(tile);
        }
    }

    /// <summary>
    /// Local X of a column centre with the board centred on the origin. Example with plate width 6
    /// and 6 columns: the cell is 1 and the start is 3, so column 0 sits at -2.5 and column 5 at
    /// 2.5.
    /// </summary>
    private float newXPosition(short _x)
    {
        float dist_between_puzzle_blocks = puzzlePlateSize.x/this.width;
        float start_point = puzzlePlateSize.x/2;
        return _x*dist_between_puzzle_blocks - start_point + dist_between_puzzle_blocks*0.5f;
    }

    /// <summary>
    /// Same spacing measured from the board's left edge instead of its centre: column 0 gives 0.5
    /// in that example.
    /// </summary>
    private float XSpacing(short _x)
    {
        float dist_between_puzzle_blocks = puzzlePlateSize.x/this.width;
        return _x*dist_between_puzzle_blocks + dist_between_puzzle_blocks*0.5f;
    }

    /// <summary>
    /// Z of a row centre. Passing height gives a point one cell beyond the top row, where
    /// initializePuzzle places the previews.
    /// </summary>
    private float newZPosition(short _y)
    {
        float dist_between_puzzle_blocks = puzzlePlateSize.y/this.height;
        float start_point = puzzlePlateSize.y/2;
        return _y*dist_between_puzzle_blocks - start_point + dist_between_puzzle_blocks*0.5f;
    }

    private float ZSpacing(short _y)
    {
        float dist_between_puzzle_blocks = puzzlePlateSize.y/this.height;
        return _y*dist_between_puzzle_blocks +dist_between_puzzle_blocks*0.5f;
    }

    /// <summary>
    /// Touches one preview per column, so nextBlockViews needs at least width entries.
    /// </summary>
    public void RerollNextTiles()
    {
        for(short y = 0; y < width; y++)
        {
            nextBlockViews[y].GetBlockType();
        }
    }

    /// <summary>
    /// Rebuilds the board, and the order matters. Cell sizes come first, then Despawn clears the
    /// old grid while blocks still references it, then a new array is made, since fillPuzzle and
    /// setBlock write into it.
    /// </summary>
    public void initializePuzzle(bool show_puzzle = true)
    {
        gameObject.SetActive(show_puzzle);
        float width_size, height_size;

        width_size = puzzlePlateSize.x;
        height_size = puzzlePlateSize.y;

        space_between_x = width_size/width;
        space_between_y = height_size/height;

        if(blocks != null)
        {
            Despawn();
        }
        blocks = new GameObject[width, height];
        // A random start means the first heart does not arrive after a fixed number of draws.
        heartCounter = UnityEngine.Random.Range(0, GetHeartFrequency());

        // The returned type is discarded; the call still fills the bag if empty, advances
        // heartCounter and may consume a due heart.
        nextBlock();
        // Null means the whole board is filled: from the tutorial layout on floor 0, or by the
        // weighted generator on later floors.
        fillPuzzle(null);

        // Baseline snapshot, so lastBoardState is valid before the first move.
        app.model.puzzleModel.lastBoardState = new Block.BlockType[app.view.puzzle.width, app.view.puzzle.height];
        for (short y = 0; y < app.view.puzzle.height; y++) {
            for (short x = 0; x < app.view.puzzle.width; x++) {
                app.model.puzzleModel.lastBoardState[x, y] = app.view.puzzle.blocks[x, y].GetComponent<Block>().block_type;
            }
        }
        // One zero per column, meaning nothing is waiting to be refilled.
        app.model.puzzleModel.emptySpaces = new List<int>();
        app.model.puzzleModel.emptySpaces.Clear();
        for (short x = 0; x < app.view.puzzle.width; x++)
        {
            app.model.puzzleModel.emptySpaces.Add(0);
        }
        ////Creating the next block views
        if(nextBlockViews != null && nextBlockViews.Count > 0)
        {
            // Existing previews are reused on later calls and each gets a fresh block, except on
            // floor 0, where they are left as they were.
            if(app.model.characterSheet.currentFloor > 0)
            {
                for (short x = 0; x < width; x++)
                {
                    nextBlockViews[x].SetTile(nextBlock());
                }
            }
            
        }
        else
        {
            // On the first call, one empty child per column is created at the row position just
            // past the top edge and given a NextBlockView.
            nextBlockViews = new List<NextBlockView>();
            for (short x = 0; x < width; x++)
            {
                GameObject new_block = new GameObject();
                new_block.name = "Next Block "+x;
                float pos_x = newXPosition(x);
                float pos_z = newZPosition((short)height);
                Vector3 my_position = new Vector3(pos_x, 0.042f ,pos_z);
                new_block.transform.parent = transform;
                new_block.transform.localPosition = my_position;
                new_block.AddComponent(typeof(NextBlockView));
                if(app.model.characterSheet.currentFloor > 0)
                {
                    new_block.GetComponent<NextBlockView>().SetTile(nextBlock());
                }
                nextBlockViews.Add(new_block.GetComponent<NextBlockView>());
            }
        }
    }
    public Block.BlockType nextBlock()
    {
        // An empty bag is refilled by repeatedly moving a random remaining type across, which
        // yields a uniformly shuffled order of the five basic types.
        if(block_order.Count <= 0)
        {
            block_order.Clear();
            List<Block.BlockType> unsorted_block_types = new List<Block.BlockType>
                                                             {Block.BlockType.Bone, Block.BlockType.Poop, 
                                                             Block.BlockType.Booger, Block.BlockType.Tooth, 
                                                             Block.BlockType.Pee};
            while(unsorted_block_types.Count > 0)
            {
                int tile_spot =  UnityEngine.Random.Range(0, unsorted_block_types.Count);
                block_order.Add(unsorted_block_types[tile_spot]);
                unsorted_block_types.RemoveAt(tile_spot);
            }
        }
        // Every call counts toward a heart. A heart needs the counter at the frequency, a roll at
        // or above heartVariation and more than one enemy left; it resets the counter and leaves
        // the bag untouched. Example: with frequency 5 and variation 0.3, once the counter reaches
        // 5 each call gives a heart with about a 70 percent chance until one appears.
        heartCounter++;
        if(heartCounter >= GetHeartFrequency() && UnityEngine.Random.Range(0f,1f) >= heartVariation && app.controller.EnemiesLeft() > 1)
        {
            heartCounter = 0;
            return Block.BlockType.Heart;
        }
        else
        {
            Block.BlockType tile = block_order[0];
            block_order.RemoveAt(0);
            return tile;
        }
    }

    /// <summary>
    /// Slot i counts cells whose block type has integer value i; null cells, as left during
    /// consolidation, are skipped.
    /// </summary>
    public int[] countBlocks()
    {
        int[] numberOfBlocks = new int[7];
        for (int width = 0; width < this.width; width++) {
            for (int height = 0; height < this.height; height++) {
                if (blocks[width, height] != null)
                {
                    numberOfBlocks[(int)blocks[width, height].GetComponent<Block>().block_type] += 1;
                }
            }
        }
        return numberOfBlocks;
    }

    /// <summary>
    /// Compacts each column toward row 0 and keeps block order; latest_space_in_column is the next
    /// free row. Example column A, null, B, null, C: A stays, B moves to row 1, C to row 2, and
    /// rows 3 and 4 end up null. Moves are animated over 0.2 seconds and set Block.position
    /// directly.
    /// </summary>
    public void consolidatePuzzle()
    {
        for(short x = 0; x < width; x++)
        { 
            short latest_space_in_column = 0;
            short blocks_consolidated = 0;
            // The iteration count is capped at 100 alongside the height bound, and the message
            // reports reaching the cap.
            for(short current_y = 0; blocks_consolidated < 100 && current_y < height; current_y++, blocks_consolidated++)
            {
                if(blocks[x,current_y] != null)
                {
                    if(current_y != latest_space_in_column)
                    {
                        moveBlock(blocks[x, current_y], x, latest_space_in_column, 0.2f);
                        blocks[x, latest_space_in_column] = blocks[x, current_y];
                        blocks[x, current_y] = null;
                    }
                    latest_space_in_column++;
                }
            }
            if(blocks_consolidated == 100)
            {
                print("escape4!");
            }
        }
    }

    /// <summary>
    /// Example: a frequency of 5 gives 7 for that character, since 7.5 is truncated.
    /// </summary>
    public int GetHeartFrequency()
    {
        if(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird)
        {
            return (int)(heartFrequency * 1.5f);
        }
        else
        {
            return heartFrequency;
        }
    }

    /// <summary>
    /// Set by fillPuzzle for a full board fill after floor 0 and cleared at the end of that call.
    /// </summary>
    private bool totally_fill = false;

    //Fill the puzzle up, taking into account the blocks in each
    public void fillPuzzle(List<int> _empty_spaces)
    {
        // Refills empty cells. _empty_spaces holds, per column, how many top rows are empty; null
        // means the whole board.
        int number_of_pieces_to_fill = 0;
        if(_empty_spaces == null)
        {
            _empty_spaces = new List<int>();
            _empty_spaces.AddRange(new int[width]);
            for (int x = 0; x < width; x++)
            {
                _empty_spaces[x] = height;
            }

            // Floor 0 lays out the tutorial arrangement directly and then zeroes every column's
            // count, so the later floor-0 branch places nothing on this path.
            if(app.model.characterSheet.currentFloor == 0)
            {
                number_of_pieces_to_fill = 0;
                totally_fill = false;

                Block.BlockType[,] tutorial_start = app.controller.tutorialController.GetPuzzleArrangement();

                for(short x = 0; x < width; x++)
                {
                    for (short y = 0; y < _empty_spaces[x]; y++)
                    {
                        setBlock(tutorial_start[x, y], x, y, true);
                    }
                    _empty_spaces[x] = 0;
                }
            }
            else
            {
                // Later floors fill every cell with the weighted generator below.
                number_of_pieces_to_fill = width*height;
                totally_fill = true;
            }
        }
        else
        {
            // In a partial refill, a column's held preview fills one gap itself and is not
            // counted. Example: gaps of 2, 0 and 3, with previews held in columns 0 and 2, give 1
            // + 0 + 2 = 3 blocks to draw.
            for(int x = 0; x < _empty_spaces.Count; x++)
            {
                int add_one = _empty_spaces[x];
                if(nextBlockViews[x].HasBlockType() && add_one > 0)
                {
                    add_one--;
                }
                number_of_pieces_to_fill += add_one;
            }
        }

        if(app.model.characterSheet.currentFloor > 0)
        {
            if(totally_fill)
            {
                // Weights for a full fill. Trinkets add starting blocks for six types plus wilds,
                // and the remaining cells are split evenly between five types: index 1 gets only
                // its trinket count and index 6 only the wilds. Example: 30 cells with no trinket
                // effects give a ratio of 6 and weights 6, 0, 6, 6, 6, 6, 0.
                int addWild = app.controller.trinketController.AddWildOnStart();
                int starting_tiles = 0;
                int[] starting = app.controller.trinketController.StartingBlocks();
                for(int p = 0; p < 6; p++)
                {
                    starting_tiles += starting[p];
                }
                float pieceRatio = width*height - (starting_tiles + addWild);
                int ratio = (int)Mathf.Floor(pieceRatio/5);
            
                float[] ratioTiles = new float[]
                {ratio + starting[0], starting[1], 
                    ratio + starting[2], ratio + starting[3], 
                    ratio + starting[4], ratio + starting[5], 
                    addWild};
                // pieceRatio now counts the cells still to place, and flooring can leave it above
                // the weight sum. With 32 cells the ratio is still 6, and the surplus 2 lets a
                // roll fall past all six weights.
                pieceRatio = width*height;
                for (int x = 0; x < width; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        int randomType = 0;
                        float randomBlock = 0.0f;
                        bool looped = false;
                        do
                        {
                            randomType = 0;
                            // Roulette pick: weights are subtracted until the roll lands inside
                            // one. A roll past all six selects index 6, which becomes 5 when there
                            // is no wild weight.
                            randomBlock = UnityEngine.Random.Range(0.0f, pieceRatio);
                            for(int i = 0; i < 6; i++)
                            {
                                if(randomBlock < ratioTiles[i])
                                {
                                    break;
                                }
                                randomType++;
                                randomBlock -= ratioTiles[i];
                            }
                            if(randomType == 6 && ratioTiles[6] == 0)
                            {
                                randomType = 5;
                            }

                            // A type is rejected if it would extend two equal blocks to the left
                            // or below into a run of three. Before retrying, each other type from
                            // index 1 to 5 gets a tiny weight increase, with the total kept in
                            // step, so the retry can reach types whose weight is exhausted.
                            if(Forbidden(x, y, -1, 0) == randomType || Forbidden(x, y, 0, -1) == randomType)
                            {
                                for(int z = 1; z < 6; z++)
                                {
                                    if(z != randomType)
                                    {
                                        ratioTiles[z] += 0.0001f;
                                        pieceRatio += 0.0001f;
                                    }
                                }
                            }
                            else
                            {
                                looped = true;
                            }
                        }
                        while(!looped);

                        // One cell and one unit of the chosen weight are consumed, with the weight
                        // floored at zero. Cells go column by column from row 0 up, so the left
                        // and lower neighbours Forbidden reads are already placed.
                        pieceRatio--;
                        ratioTiles[randomType]--;
                        if(ratioTiles[randomType] < 0)
                        {
                            ratioTiles[randomType] = 0;
                        }
                        setBlock((Block.BlockType)randomType, (short)x, (short)y, true);
                    }
                }
            }
            else
            {
                // Partial refill: up to that many stored wild tiles are queued first and only
                // those used are deducted from app.model.wildTiles. The queue is then topped up
                // from nextBlock with at most 50 draws.
                List<Block.BlockType> block_types = new List<Block.BlockType>();
                //Filling wild tiles first
                for(short x = 0; x < app.model.wildTiles; x++)
                {
                    if(x < number_of_pieces_to_fill){
                        block_types.Add(Block.BlockType.Wild);
                    }
                } 

                app.model.wildTiles -= block_types.Count;

                for(short x = 50; x > 0 && block_types.Count < number_of_pieces_to_fill ; x--)
                {           
                    Block.BlockType next_type = nextBlock();
                    block_types.Add(next_type);
                }
                // After consolidation the gaps sit at the top of each column, so rows height minus
                // gap through height minus 1 are filled. The lowest takes the column's preview
                // block when it holds one; the rest take random queue entries. Example with height
                // 5 and a gap of 2: row 3 gets the preview and row 4 a queued type.
                for(short x = 0; x < width; x++)
                { 
                    for(short y = 0; y < _empty_spaces[x]; y++)
                    {
                        if(y == 0 && nextBlockViews[x].HasBlockType())
                        {
                            setBlock(nextBlockViews[x].GetBlockType(), x, (short)(y + height-_empty_spaces[x]), true);
                        }
                        else if(block_types.Count > 0)
                        {
                            int random = 0;
                            random = UnityEngine.Random.Range(0, block_types.Count);
                            setBlock(block_types[random], x, (short)(y+height-_empty_spaces[x]), true);
                            block_types.RemoveAt(random);
                        }
                    }
                }
            }
        }
        else
        {
            // Floor 0 refills gaps with Tutorial blocks.
            for(short x = 0; x < width; x++)
            { 
                for(short y = 0; y < _empty_spaces[x]; y++)
                {
                    setBlock(Block.BlockType.Tutorial, x, (short)(y+height-_empty_spaces[x]), true);
                }
            }
        }

        if(testpoop)
        {
            testpoop = false;
        }

        // Reset so a later partial refill does not take the full-fill path.
        totally_fill = false;
    }
    //forbidden returns the type that the direction provided forbids
    private int Forbidden(int _x, int _y, int _xdir, int _ydir)
    {
        // Walks from the neighbour in the given direction while cells match; only lower bounds are
        // checked, and fillPuzzle passes negative directions. The run type is the first cell's, or
        // the first non-wild one's if that is wild, and wilds count as matches. It returns that
        // type when at least two cells match, otherwise -1, including for an off-board neighbour.
        // Example: two Bone blocks to the left return Bone's value; a Wild followed by a Poop
        // returns Poop's.
        int type = 0;
        int same_tiles = 0;
        _x += _xdir;
        _y += _ydir;
        if(_x >= 0 && _y >= 0)
        {
            type = (int)blocks[_x, _y].GetComponent<Block>().block_type;
        }
        for (;_x >= 0 && _y >= 0; _x+=_xdir, _y+=_ydir)
        {
            if(type == (int)Block.BlockType.Wild)
            {
                type = (int)blocks[_x, _y].GetComponent<Block>().block_type;
            }
            if (type == (int)blocks[_x, _y].GetComponent<Block>().block_type
                || blocks[_x, _y].GetComponent<Block>().block_type == Block.BlockType.Wild)
            {
                same_tiles++;
            }
            else
            {
                break;
            }
        }
        //Need at least two blocks in the last direction checked.
        if(same_tiles < 2)
        {
            return -1;
        }
        else
        {
            return type;
        }

    }

    public void SetNextBlock(Block.BlockType _block_type, short _x, bool _animate = true)
    {

    }

    /// <summary>
    /// Spawns a pooled block, ties it to this puzzle and cell, and stores it in blocks, replacing
    /// whatever reference the cell held; callers fill cells that are empty or already despawned.
    /// The rotation adds the board's own X tilt, so blocks lie along the board.
    /// </summary>
    public void setBlock(Block.BlockType _block_type, short _x, short _y, bool _animate = true)
    {
        float pos_x = newXPosition(_x);
        float pos_z = newZPosition(_y);
        Vector3 starting_climb_position = new Vector3(pos_x, 3, pos_z);
        Vector3 target_position = new Vector3(pos_x , 0.042f , pos_z);

        Block new_block = PathologicalGames.PoolManager.Pools["Blocks"].Spawn("Block", Vector3.zero, Quaternion.identity).GetComponent<Block>();
        new_block.Init(app);
        new_block.gameObject.transform.rotation = Quaternion.Euler(90f + transform.rotation.eulerAngles.x, 180, 0);
        new_block.gameObject.transform.parent = transform;

        if(app.model.iOS)
        {
            new_block.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            new_block.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0.03f);
            new_block.GetComponent<BoxCollider>().size = new Vector3(0.15f, 0.15f, 0.05f);
        }
        
        new_block.setPuzzle(GetComponent<Puzzle>());
        new_block.position = new Position(_x, _y);
        new_block.setBlockType(_block_type);
        if(_block_type == Block.BlockType.Wild)
        {
            app.view.soundsView.WildTileAppearing();
        }
        else if(_block_type == Block.BlockType.Curse)
        {
            app.view.soundsView.CurseTileAppearing();
        }
        // Animated blocks drop from height 3 onto the board over 0.25 seconds and raise dust on
        // landing; otherwise they appear in place with dust at once. In both cases the array entry
        // is written immediately, before any tween ends.
        if(_animate)
        {
            new_block.gameObject.transform.localPosition = starting_climb_position;
            new_block.gameObject.transform.DOLocalMove(target_position, 0.25f).OnComplete(delegate {
                    new_block.SpawnDust(true);
            });
        }
        else
        {
            new_block.gameObject.transform.localPosition = target_position;
            new_block.SpawnDust(true);
        }
            

        blocks[_x,_y] = new_block.gameObject; 
    }

    /// <summary>
    /// Tweens a block to a cell centre with linear easing under the id block_move and sets
    /// Block.position at once, before the tween finishes; updating the blocks array is left to the
    /// caller.
    /// </summary>
    private void moveBlock(GameObject block, short _to_x, short _to_y, float _time)
    {
        float pos_x = newXPosition(_to_x);
        float pos_z = newZPosition(_to_y);
        Vector3 target_position = new Vector3(pos_x, 0.042f, pos_z);

        int _from_x = block.GetComponent<Block>().position.x;
        int _from_y = block.GetComponent<Block>().position.y;

        block.transform.DOLocalMove(target_position, _time).SetEase(Ease.Linear).SetId("block_move");
        block.GetComponent<Block>().position = new Position(_to_x, _to_y);
    }

    /// <summary>
    /// Every cell not yet checked is used as a start. ReturnConnectedShape marks non-wild members
    /// as checked, so they are not used as starts again, while wilds stay free to join several
    /// shapes. Its results already hold at least four blocks or none.
    /// </summary>
    public void ClearMatches()
    {
        bool[,] checked_blocks = new bool[width, height];
        for (short y = 0; y < height; y++) {
            for (short x = 0; x < width; x++) {
                checked_blocks[x,y] = false;
            }
        }

        List<List<GameObject>> all_shapes = new List<List<GameObject>>();
        for (short y = 0; y < height; y++) 
        {
            for (short x = 0; x < width; x++)
            {
                if(!checked_blocks[x,y]) 
                {
                    List<GameObject> shape_connected = new List<GameObject>();
                    shape_connected = ReturnConnectedShape(blocks[x,y], ref checked_blocks);
                    if(shape_connected.Count > 1) 
                    {
                        all_shapes.Add(shape_connected);
                    }
                }
            }
        }

        // Counts distinct cleared blocks per column. This becomes emptySpaces, the number of cells
        // fillPuzzle must refill in each column.
        int[] reset_blocks_in_column = new int[width];
        for(short columns = 0; columns < width; columns++)
        { 
            reset_blocks_in_column[columns] = 0;
        }

        //These are the total number of blocks that will be cleared
        List<Block> blocks_in_combos = new List<Block>();
        for(short a = 0; a < all_shapes.Count; a++)
        {
            // A shape's type is its first non-wild block; blocks_in_combos removes duplicates
            // across shapes, and each shape is queued in shapesToClear as a copy of its list.
            Block.BlockType shape_type = Block.BlockType.Wild;
            for(short b = 0; b < all_shapes[a].Count; b++)
            {
                if(blocks_in_combos.IndexOf(all_shapes[a][b].GetComponent<Block>()) < 0)
                {
                    reset_blocks_in_column[all_shapes[a][b].GetComponent<Block>().position.x]++;
                    blocks_in_combos.Add(all_shapes[a][b].GetComponent<Block>());
                    if(shape_type == Block.BlockType.Wild && all_shapes[a][b].GetComponent<Block>().block_type != Block.BlockType.Wild)
                    {
                        shape_type = all_shapes[a][b].GetComponent<Block>().block_type;
                    }
                }

            }
            List<GameObject> cloned_list = new List<GameObject>();
            cloned_list.AddRange(all_shapes[a]);
            app.model.puzzleModel.shapesToClear.Add(new PuzzleShape(cloned_list, shape_type));
        }

        // The cleared tiles of the six mana colours go to this Bumbo's tile history.
        int[] tiles_broken = new int[6];
        foreach (Block block in blocks_in_combos)
        {
            if (block.block_type < Block.BlockType.Wild)
            {
                tiles_broken[(int)block.block_type]++;
            }
        }
        app.model.characterSheet.bumboBaseInfo.UpdateTileHistory(tiles_broken);

        // Mana per type is the whole shape size, wilds included, credited to the shape's first
        // non-wild type. Curse shapes give no mana but still reach AddCombo, and wilds are counted
        // once per shape they belong to.
        short[] matched_combos = new short[6];

        List<Block.BlockType> shape_types = new List<Block.BlockType>();

        int wildsUsed = 0;
        for(short a = 0; a < all_shapes.Count; a++)
        {
            bool MatchFound = false;
            for(short b = 0; b < all_shapes[a].Count; b++)
            {
                if(!MatchFound && all_shapes[a][b].GetComponent<Block>().block_type != Block.BlockType.Wild)
                {
                    shape_types.Add(all_shapes[a][b].GetComponent<Block>().block_type);

                    if(all_shapes[a][b].GetComponent<Block>().block_type != Block.BlockType.Curse)
                    {
                        matched_combos[((int)all_shapes[a][b].GetComponent<Block>().block_type)] += (short)all_shapes[a].Count;
                    }
                    AddCombo(all_shapes[a][b].GetComponent<Block>().block_type, all_shapes[a].Count);

                    MatchFound = true;
                }

                if(all_shapes[a][b].GetComponent<Block>().block_type == Block.BlockType.Wild)
                {
                    wildsUsed++;
                    all_shapes[a][b].GetComponent<Block>().wildUses++;
                }
            }
        }

        // Each shape earns a stored wild tile, except that one is withheld while numberOfMatches
        // is still zero. Example: a first clear of 3 shapes adds 2 wilds; a later clear of 2
        // shapes adds 2.
        if(app.model.numberOfMatches > 0)
        {
            app.model.wildTiles += all_shapes.Count;
        }
        else if(all_shapes.Count > 0)
        {
            app.model.wildTiles += (all_shapes.Count - 1);
        }

        app.model.numberOfMatches += all_shapes.Count;

        for(int x = 0; x < all_shapes.Count; x++)
        {
            app.controller.trinketController.RandomComboMana();
        }

        for(int x = 0; x < 6; x++)
        {
            // The bonus is half the mana, rounded down by integer division, times the trinket
            // multiplier. Example: 5 mana with multiplier 1 adds 2, for 7.
            short bonusGained = (short)(Mathf.Floor(matched_combos[x]/2)*app.controller.trinketController.ManaMultiplier());
            if(bonusGained > 0)
            {
                matched_combos[x] += bonusGained;
            }
        }

        if(wildsUsed > 0)
        {
            // Trinkets may add mana per wild used, returned as a six-entry array added type by
            // type.
            short[] manaFromWilds = app.controller.trinketController.ManaOnWild(wildsUsed);
            for(int x = 0; x < 6; x++)
            {
                matched_combos[x] += manaFromWilds[x];
            }
        }

        print("there are "+all_shapes.Count+" shapes.");
        app.controller.UpdateMana(matched_combos,false);
        // Compacts columns and replaces emptySpaces with this clear's per-column counts.
        consolidatePuzzle();
        
        app.model.puzzleModel.emptySpaces.Clear();
        app.model.puzzleModel.emptySpaces.AddRange(reset_blocks_in_column);
        // With nothing matched, CheckCombosEvent follows after 0.35 seconds; otherwise
        // ClearShapeEvent follows after 0.25 seconds. Both are scheduled with DOTween sequences.
        if(all_shapes.Count == 0)
        {
            Sequence my_seq2 = DOTween.Sequence();

            my_seq2.AppendInterval(0.35f);

            my_seq2.AppendCallback(()=>{
                app.controller.eventsController.SetEvent(new CheckCombosEvent());
            });
        }
        else
        {
            Sequence my_seq = DOTween.Sequence();

            my_seq.AppendInterval(0.25f);

            my_seq.AppendCallback(()=>{
                app.controller.eventsController.SetEvent(new ClearShapeEvent());
            });
        }
    }

    /// <summary>
    /// Turns one shape of _amount blocks into combos; shapes of three or fewer add nothing. For
    /// Bone the three-block base is subtracted, then one Large combo is added if at least four
    /// remain, else one Small per remaining block. Each carries puzzle damage plus trinket bone
    /// bonuses, truncated to short. Example: 5 Bone give 2 Small, 7 give 1 Large.
    /// </summary>
    public void AddCombo(Block.BlockType _type, int _amount)
    {
        

        if(_type == Block.BlockType.Bone && _amount > 3)
        {
            _amount -= 3;
            float boneBonus = app.model.characterSheet.getPuzzleDamage();
            for(short x = 0; x < app.model.characterSheet.trinkets.Count; x++)
            {
                boneBonus += app.controller.GetTrinket(x).AddToBoneDamage();
            }
            
            if(_amount >= 4)
            {
                app.model.combos.Add(new BoneCombo(Combo.Level.Large, (short)boneBonus));
            }
            else
            {
                for(int x = 0; x < _amount; x++)
                {
                    app.model.combos.Add(new BoneCombo(Combo.Level.Small, (short)boneBonus));
                }
            }
        
        }
        else if(_type == Block.BlockType.Booger && _amount > 3)
        {
            // Booger: 7 or more blocks give one Large of 4, otherwise one Small of 1 per block
            // beyond three.
            if(_amount >= 7)
            {
                app.model.combos.Add(new BoogerCombo(Combo.Level.Large, 4));
            }
            else
            {
                _amount -= 3;
                for(int x = 0; x < _amount; x++)
                {
                    app.model.combos.Add(new BoogerCombo(Combo.Level.Small, 1));
                }
            }   
        }
        else if(_type == Block.BlockType.Tooth && _amount > 3)
        {
            // Tooth strength is puzzle damage plus trinket tooth bonuses, truncated to short.
            // Sizes 5 and 6 add 2 and 4, and 7 or more become Large with 4 added.
            float toothBonus = app.model.characterSheet.getPuzzleDamage();
            for(short x = 0; x < app.model.characterSheet.trinkets.Count; x++)
            {
                toothBonus += app.controller.GetTrinket(x).AddToToothDamage();
            }

            switch(_amount)
            {
                case 4:
                    app.model.combos.Add(new ToothCombo(Combo.Level.Small, (short)(toothBonus)));
                    break;
                case 5:
                    app.model.combos.Add(new ToothCombo(Combo.Level.Small, (short)(2 + (short)toothBonus)));
                    break;
                case 6:
                    app.model.combos.Add(new ToothCombo(Combo.Level.Small, (short)(4 + (short)toothBonus)));
                    break;
                default:
                    app.model.combos.Add(new ToothCombo(Combo.Level.Large, (short)(4 + (short)toothBonus)));
                    break;
            }
        }
        else if(_type == Block.BlockType.Poop && _amount > 3)
        {
            // Poop, Heart and Pee share the size table 1, 2, 3 for 4 to 6 blocks; at 7 or more
            // Poop gives Large 3, while Heart and Pee give Large 4.
            switch(_amount)
            {
                case 4:
                    app.model.combos.Add(new PoopCombo(Combo.Level.Small, 1));
                    break;
                case 5:
                    app.model.combos.Add(new PoopCombo(Combo.Level.Small, 2));
                    break;
                case 6:
                    app.model.combos.Add(new PoopCombo(Combo.Level.Small, 3));
                    break;
                default:
                    app.model.combos.Add(new PoopCombo(Combo.Level.Large, 3));
                    break;
            }
        }
        else if(_type == Block.BlockType.Heart && _amount > 3)
        {
            switch(_amount)
            {
                case 4:
                    app.model.combos.Add(new HeartCombo(Combo.Level.Small, 1));
                    break;
                case 5:
                    app.model.combos.Add(new HeartCombo(Combo.Level.Small, 2));
                    break;
                case 6:
                    app.model.combos.Add(new HeartCombo(Combo.Level.Small, 3));
                    break;
                default:
                    app.model.combos.Add(new HeartCombo(Combo.Level.Large, 4));
                    break;
            }
        }
        else if(_type == Block.BlockType.Pee && _amount > 3)
        {
            switch(_amount)
            {
                case 4:
                    app.model.combos.Add(new PeeCombo(Combo.Level.Small, 1));
                    break;
                case 5:
                    app.model.combos.Add(new PeeCombo(Combo.Level.Small, 2));
                    break;
                case 6:
                    app.model.combos.Add(new PeeCombo(Combo.Level.Small, 3));
                    break;
                default:
                    app.model.combos.Add(new PeeCombo(Combo.Level.Large, 4));
                    break;
            }
        }
        else if(_type == Block.BlockType.Curse && _amount > 3)
        {
            // Curse always gives a Small combo sized by the blocks beyond three.
            Combo.Level level = Combo.Level.Small;
            app.model.combos.Add(new CurseCombo(level, _amount-3));
        }
    }

    /// <summary>
    /// Grows a shape breadth-first from the start block; Wild, Tutorial and already checked starts
    /// yield an empty list. For each queued block, cells in its row and column that are Wild or of
    /// the start's type are collected outward. Collection stops at a mismatch, the edge or a cell
    /// already in the shape.
    /// </summary>
    public List<GameObject> ReturnConnectedShape(GameObject _starting_block, ref bool[,] _checked_blocks)
    {
        List<GameObject> shape = new List<GameObject>{_starting_block};
        List<GameObject> check_next = new List<GameObject>{_starting_block};
        Block.BlockType starting_type = _starting_block.GetComponent<Block>().block_type;
        int start_x = _starting_block.GetComponent<Block>().position.x;
        int start_y = _starting_block.GetComponent<Block>().position.y;
        
        if(starting_type != Block.BlockType.Wild && starting_type != Block.BlockType.Tutorial && !_checked_blocks[start_x, start_y])
        {
            while(check_next.Count > 0)
            {
                List<GameObject> horiz_shape = new List<GameObject>();
                int x = check_next[0].GetComponent<Block>().position.x;
                int y = check_next[0].GetComponent<Block>().position.y;
                x = check_next[0].GetComponent<Block>().position.x-1;
                for(;x >= 0; x--)
                {
                    if(shape.IndexOf(blocks[x, y]) < 0)
                    {
                        if(blocks[x,y].GetComponent<Block>().block_type == Block.BlockType.Wild 
                           || blocks[x,y].GetComponent<Block>().block_type == starting_type)
                        {
                            horiz_shape.Add(blocks[x, y]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }       
                }

                x = check_next[0].GetComponent<Block>().position.x+1;
                for(;x < width; x++)
                {
                    if(shape.IndexOf(blocks[x, y]) < 0)
                    {
                        if(blocks[x,y].GetComponent<Block>().block_type == Block.BlockType.Wild 
                           || blocks[x,y].GetComponent<Block>().block_type == starting_type)
                        {
                            horiz_shape.Add(blocks[x, y]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }  
                }

                // A row run counts only with at least three cells besides the queued block, that
                // is, a straight line of four. Accepted cells are queued, so crossing lines join
                // into L, T or plus shapes. Example: four Bone in a row, started from the
                // leftmost, all join.
                if(horiz_shape.Count < 3){
                    horiz_shape.Clear();
                }
                else
                {
                    check_next.AddRange(horiz_shape.ToArray());
                    shape.AddRange(horiz_shape.ToArray());
                }

                List<GameObject> vert_shape = new List<GameObject>();

                x = check_next[0].GetComponent<Block>().position.x;
                y = check_next[0].GetComponent<Block>().position.y;
                y = check_next[0].GetComponent<Block>().position.y-1;
                for(;y >= 0; y--)
                {
                    if(shape.IndexOf(blocks[x, y]) < 0)
                    {
                        if(blocks[x,y].GetComponent<Block>().block_type == Block.BlockType.Wild 
                           || blocks[x,y].GetComponent<Block>().block_type == starting_type)
                        {
                            vert_shape.Add(blocks[x, y]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    } 
                }

                y = check_next[0].GetComponent<Block>().position.y+1;
                for(;y < height; y++)
                {
                    if(shape.IndexOf(blocks[x, y]) < 0)
                    {
                        if(blocks[x,y].GetComponent<Block>().block_type == Block.BlockType.Wild 
                           || blocks[x,y].GetComponent<Block>().block_type == starting_type)
                        {
                            vert_shape.Add(blocks[x, y]);
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    } 
                }

                if(vert_shape.Count < 3)
                {
                    vert_shape.Clear();
                }
                else
                {
                    check_next.AddRange(vert_shape.ToArray());
                    shape.AddRange(vert_shape.ToArray());
                }

                check_next.RemoveAt(0);
            }
        }


        // Non-wild members are marked checked so ClearMatches does not restart from them, while
        // wilds stay unmarked and can join other shapes. Shapes under four blocks are discarded
        // after marking.
        for(int x = 0; x < shape.Count; x++)
        {
            if(shape[x].GetComponent<Block>().block_type != Block.BlockType.Wild)
            {
                int x_cor = shape[x].GetComponent<Block>().position.x;
                int y_cor = shape[x].GetComponent<Block>().position.y;
                _checked_blocks[x_cor, y_cor] = true;
            }  
        }
        if(shape.Count < 4){
            shape.Clear();
        }
        return shape;
    }

    /// <summary>
    /// Keeps only members not yet marked in _checked_blocks and marks them, removing the rest from
    /// the same list it returns.
    /// </summary>
    public List<GameObject> CheckShape(List<GameObject> _shape, ref bool[,] _checked_blocks)
    {
        int x = 0;
        while(_shape.Count > 0 && x < _shape.Count)
        {
            if(!_checked_blocks[_shape[x].GetComponent<Block>().position.x, _shape[x].GetComponent<Block>().position.y])
            {
                _checked_blocks[_shape[x].GetComponent<Block>().position.x, _shape[x].GetComponent<Block>().position.y] = true;
                x++;
            }
            else
            {
                _shape.RemoveAt(x);
            }
        }
        return _shape;
    }

    /// <summary>
    /// Collects the cells to the left, then to the right, that match the original block's type or
    /// are wild, stopping at the first other cell or the edge. The original itself is excluded, and
    /// a wild original matches only wilds.
    /// </summary>
    public List<GameObject> CheckHorizontal(GameObject _original_block)
    {
        List<GameObject> horiz_list = new List<GameObject>();
        int x = _original_block.GetComponent<Block>().position.x;
        while (true)
        {
            x -= 1;
            if (x >= 0)
            {
                bool matched = blocks[x, _original_block.GetComponent<Block>().position.y].GetComponent<Block>().block_type == _original_block.GetComponent<Block>().block_type ||
                               blocks[x, _original_block.GetComponent<Block>().position.y].GetComponent<Block>().block_type == Block.BlockType.Wild;
                if (matched)
                {
                    horiz_list.Add(blocks[x, _original_block.GetComponent<Block>().position.y]);
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        x = _original_block.GetComponent<Block>().position.x;
        while (true)
        {
            x += 1;
            if (x < width)
            {
                bool matched = blocks[x, _original_block.GetComponent<Block>().position.y].GetComponent<Block>().block_type == _original_block.GetComponent<Block>().block_type ||
                               blocks[x, _original_block.GetComponent<Block>().position.y].GetComponent<Block>().block_type == Block.BlockType.Wild;
                if (matched)
                {
                    horiz_list.Add(blocks[x, _original_block.GetComponent<Block>().position.y]);
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        return horiz_list;
    }

    /// <summary>
    /// Column counterpart of CheckHorizontal, scanning toward row 0 first.
    /// </summary>
    public List<GameObject> CheckVertical(GameObject _original_block)
    {
        List<GameObject> vert_list = new List<GameObject>();
        int y = _original_block.GetComponent<Block>().position.y;
        while (true)
        {
            y -= 1;
            if (y >= 0)
            {
                bool matched = blocks[_original_block.GetComponent<Block>().position.x, y].GetComponent<Block>().block_type == _original_block.GetComponent<Block>().block_type ||
                               blocks[_original_block.GetComponent<Block>().position.x, y].GetComponent<Block>().block_type == Block.BlockType.Wild;
                if (matched)
                {
                    vert_list.Add(blocks[_original_block.GetComponent<Block>().position.x, y]);
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        y = _original_block.GetComponent<Block>().position.y;
        while (true)
        {
            y += 1;
            if (y < height)
            {
                bool matched = blocks[_original_block.GetComponent<Block>().position.x, y].GetComponent<Block>().block_type == _original_block.GetComponent<Block>().block_type ||
                               blocks[_original_block.GetComponent<Block>().position.x, y].GetComponent<Block>().block_type == Block.BlockType.Wild;
                if (matched)
                {
                    vert_list.Add(blocks[_original_block.GetComponent<Block>().position.x, y]);
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        return vert_list;
    }

    /// <summary>
    /// Maps a count of 4, 5, 6, or 7 and up to a bonus array for TileBonuses on the object named
    /// Global; smaller counts set nothing.
    /// </summary>
    private void bonusAttack(string _type, int combos)
    {
        if (combos == 4) 
        {
            GameObject.Find("Global").GetComponent<TileBonuses>().setBonus(_type, new int[]{1});
        }
        else if (combos == 5) 
        {
            GameObject.Find("Global").GetComponent<TileBonuses>().setBonus(_type, new int[]{2});
        }
        else if (combos == 6) 
        {
            GameObject.Find("Global").GetComponent<TileBonuses>().setBonus(_type, new int[]{2,1});
        }
        else if (combos >= 7) 
        {
            GameObject.Find("Global").GetComponent<TileBonuses>().setBonus(_type, new int[]{2,2});
        }
    }

    /// <summary>
    /// Example: 4 gives 0.5, 6 gives 2, and anything under 4 gives 0.
    /// </summary>
    private float heartBonus(int _mana_count) 
    {
        float new_heart_bonus = 0.0f;
        if(_mana_count == 4)
        {
            new_heart_bonus = 0.5f;
        }
        else if(_mana_count > 4)
        {
            new_heart_bonus = _mana_count - 4;
        }
        
        return new_heart_bonus;
    }

    /// <summary>
    /// A count of 4 sets a fart bonus, and none of the later checks match 4. Because 9 is taken by
    /// the 8-or-9 branch, the last branch applies only from 10.
    /// </summary>
    private void bonusPoop(int combos)
    {
        if (combos == 4) 
        {
            GameObject.Find("Global").GetComponent<TileBonuses>().setBonus("fart", new int[]{1});
        }
        if (combos == 5) 
        {
            GameObject.Find("Global").GetComponent<TileBonuses>().setBonus("poop", new int[]{1});
            return;
        }
        if (combos == 6) 
        {
            GameObject.Find("Global").GetComponent<TileBonuses>().setBonus("poop", new int[]{2});
            return;
        }
        if (combos == 7) 
        {
            GameObject.Find("Global").GetComponent<TileBonuses>().setBonus("poop", new int[]{2,1});
            return;
        }
        if (combos == 8 || combos == 9) 
        {
            GameObject.Find("Global").GetComponent<TileBonuses>().setBonus("poop", new int[]{2,2});
            return;
        }
        if (combos >= 9) 
        {
            GameObject.Find("Global").GetComponent<TileBonuses>().setBonus("poop", new int[]{3,3,3});
            return;
        }
    }

    /// <summary>
    /// Horizontal runs come first, then vertical runs; a block in both a row run and a column run
    /// appears in two lists.
    /// </summary>
    public List<List<GameObject>> MatchBlocks()
    {
        List<List<GameObject>> shapes = new List<List<GameObject>>();
        shapes.AddRange(MatchHorizontalBlocks());
        shapes.AddRange(MatchVerticalBlocks());
        return shapes;
    }

    public List<List<GameObject>> MatchHorizontalBlocks() {
        List<List<GameObject>> shapes = new List<List<GameObject>>();
        for (int y = 0; y < height; y++) {
            for (int x = 0; x < width; x++) {
                // x skips ahead by the run length, so cells already in a run are not used as
                // starts again; short runs return empty and the scan advances normally.
                List<GameObject> shape = BlocksSequential(x, y, 'x');
                x += shape.Count;
                if(shape.Count > 0) {
                    shapes.Add(shape);
                }
            }
        }
        return shapes;
    }

    public List<List<GameObject>> MatchVerticalBlocks() {
        List<List<GameObject>> shapes = new List<List<GameObject>>();
        for (int x = 0; x < width; x++) {
            for (int y = 0; y < height; y++) {
                List<GameObject> shape = BlocksSequential(x, y, 'y');
                y += shape.Count;
                if(shape.Count > 0) {
                    shapes.Add(shape);
                }
            }
        }
        return shapes;
    }

    /// <summary>
    /// Walks right or up from a cell, and the run type is the first non-wild block. Leading wilds
    /// are collected while no type is known, and the walk continues while the next cell matches the
    /// type or is wild. Runs under four are discarded. Example: Wild, Wild, Bone, Bone, Bone, Poop
    /// collects five blocks and stops at Poop.
    /// </summary>
    public List<GameObject> BlocksSequential(int blockxpos, int blockypos, char direction) 
    {
        List<GameObject> shape_blocks = new List<GameObject>();
        int xincrement = direction == 'x' ? 1 : 0;
        int yincrement = direction == 'y' ? 1 : 0;
        Block.BlockType type = Block.BlockType.Wild;
        do {
            if (blocks[blockxpos, blockypos].GetComponent<Block>().block_type == Block.BlockType.Wild) 
            {

            }
            else if (type == Block.BlockType.Wild) 
            {
                type = blocks[blockxpos, blockypos].GetComponent<Block>().block_type;
            }

            shape_blocks.Add(blocks[blockxpos, blockypos]);
            blockxpos += xincrement;
            blockypos += yincrement;
            // The bound check follows the step, so a run touching the far edge ends there without
            // reading outside the grid.
            if(blockxpos >= width || blockypos >= height)
            {
                break;
            }
        } while(blocks[blockxpos,blockypos].GetComponent<Block>().block_type == type ||
                blocks[blockxpos,blockypos].GetComponent<Block>().block_type == Block.BlockType.Wild ||
                type == Block.BlockType.Wild);

        if (shape_blocks.Count < 4) {
            shape_blocks.Clear();
        }
        return shape_blocks;
    }

    /// <summary>
    /// Returns each active block to the Blocks pool and clears its cell; null cells and inactive
    /// objects are left in place.
    /// </summary>
    public void Despawn()
    {
        for (short y = 0; y < height; y++) 
        {
            for (short x = 0; x < width; x++) 
            {
                if (blocks[x, y] != null && blocks[x,y].activeSelf)
                {
                    PathologicalGames.PoolManager.Pools["Blocks"].Despawn(blocks[x,y].transform);
                    blocks[x,y] = null;
                }
            }
        }
    }

    private enum MoveDirection {
        Horizontal,
        Vertical,
        None
    }

    /// <summary>
    /// Activates the object before setting the Animator's Show flag, so the animation can play.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetBool("Show", true);
    }
    /// <summary>
    /// Only clears the Animator flag and leaves the object active; PuzzleInactive is what
    /// deactivates it.
    /// </summary>
    public void Hide()
    {
        GetComponent<Animator>().SetBool("Show", false);
    }
    public void PuzzleInactive()
    {
        gameObject.SetActive(false);
    }
        
    /// <summary>
    /// Rebuilds the board with the same multiset of types. It counts each type by integer value
    /// into ten slots, despawns everything, then fills from row 0 upward, choosing for each cell
    /// among the types still available.
    /// </summary>
    public void Shuffle()
    {
        int[] types = new int[10];
        for(short y = 0; y < app.view.puzzle.height; y++)
        {
            for (short x = 0; x < app.view.puzzle.width; x++)
            {
                types[(int)app.view.puzzle.blocks[x,y].GetComponent<Block>().block_type]++;
            }
        }
        app.view.puzzle.Despawn();

        for(short y = 0; y < app.view.puzzle.height; y++)
        {
            for (short x = 0; x < app.view.puzzle.width; x++)
            {
                //Puts the available types into a pool
                List<Block.BlockType> local_type_pool = new List<Block.BlockType>();
                for(short type = 0; type < types.Length; type++)
                {
                    if(types[type] > 0)
                    {
                        local_type_pool.Add((Block.BlockType)type);
                    }
                }

                List<Block.BlockType> filtered_pool = new List<Block.BlockType>();
                filtered_pool.AddRange(local_type_pool);
                // The types of the left and lower neighbours are removed to avoid adjacent pairs;
                // if that empties the pool, every available type is allowed again.
                List<Block.BlockType> neighbors = Neighbors(x,y);

                for(short remove = 0; remove < neighbors.Count; remove++)
                {
                    filtered_pool.Remove(neighbors[remove]);
                }
                string im = string.Empty;
                for(short remove = 0; remove < filtered_pool.Count; remove++)
                {
                    im += filtered_pool.ToString()+" ";
                }

                if(filtered_pool.Count == 0)
                {
                    filtered_pool.AddRange(local_type_pool);
                }
                

                // Among the allowed types, those with the highest remaining count are kept and one
                // is picked at random, so abundant types are spent first. Example: with only Bone
                // 5 and Poop 3 left and a Bone on the left, Poop is placed.
                List<Block.BlockType> most_used_type = new List<Block.BlockType>();
                int most_used = 0;
                for(short pool_member = 0; pool_member < filtered_pool.Count; pool_member++)
                {
                    if(types[(int)filtered_pool[pool_member]] >= most_used)
                    {
                        if(types[(int)filtered_pool[pool_member]] > most_used)
                        {
                            most_used_type.Clear();
                        }
                        most_used_type.Add(filtered_pool[pool_member]);
                        most_used = types[(int)filtered_pool[pool_member]];
                    }
                }

                int type_chosen = UnityEngine.Random.Range(0, most_used_type.Count);
                // setBlock animates by default, and the count is reduced so a type drops out of
                // the pool once all its blocks are placed.
                app.view.puzzle.setBlock(most_used_type[type_chosen], x, y);
                types[(int)most_used_type[type_chosen]]--;
            }
        }
    }
    /// <summary>
    /// Returns the types of whichever of the left and lower cells exist, listing the lower one only
    /// when it differs from the first entry. Both are already placed, because Shuffle fills each
    /// row left to right from row 0 upward.
    /// </summary>
    public List<Block.BlockType> Neighbors(int _x, int _y)
    {
        List<Block.BlockType> neighbors = new List<Block.BlockType>();
        if(_x > 0)
        {
            neighbors.Add(app.view.puzzle.blocks[_x-1, _y].GetComponent<Block>().block_type);
        }
        if(_y > 0)
        {

            if(neighbors.Count == 0 || neighbors[0] != app.view.puzzle.blocks[_x, _y-1].GetComponent<Block>().block_type)
            {
                neighbors.Add(app.view.puzzle.blocks[_x, _y-1].GetComponent<Block>().block_type);
            }
        }
        return neighbors;
    }
}
