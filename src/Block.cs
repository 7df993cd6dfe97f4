/*
 * Block is one puzzle tile: it owns a pooled mesh kept at child index 2 and sets its type, tint,
 * active material and goo cover. A drag begins in OnMouseDown, which sets puzzle.selected_block,
 * turns on the puzzle's BoxCollider and sends startDrag and highlightRowsAndColumns to the puzzle.
 * It ends in OnMouseUp, or in Update if the button is already up, which sends
 * normalizeRowsAndColumns then setPositions and turns the collider off. setPuzzle must run before
 * any click, since the mouse handlers use puzzle. setBlockType must run before the colour methods,
 * because they scale the original_color it saves.
 */
using System;
using UnityEngine;
using Sirenix.OdinInspector;
using PathologicalGames;

public class Block : BumboElement
{
    public enum BlockType 
    {
        Bone,
	    Heart,
        Poop,
        Booger,
        Tooth,
        Pee,
        Wild,
        Curse,
        Tutorial,
        Flick
    }

    public enum BlockStatus
    {
        Normal,
        Goo
    }

    /// <summary>
    /// Set through setBlockType, which also swaps the mesh; assigning the field alone leaves the
    /// old mesh in place.
    /// </summary>
    public BlockType block_type;

    [Header("Animation")]
    public Vector3 position_before_move;

    [Header("References")]
    public Position position;

    [Space(10)]
    public int wildUses;

    private Puzzle puzzle;
    /// <summary>
    /// True only between an accepted OnMouseDown and the end of that drag.
    /// </summary>
    private bool dragging;

    /// <summary>
    /// Base colour saved by setBlockType; the tint methods always scale from it, so calling
    /// LightenColor twice still gives 1.15 times, not 1.3225 times.
    /// </summary>
    private Color original_color;

    public BlockStatus status;
    public SplatView goo;
    public SplatView darkness;
    /// <summary>
    /// The spawned tile mesh, which is also the child at index 2.
    /// </summary>
    public GameObject blockObject;

    public Material activeMaterial;
    public Material inactiveMaterial;

    void Start()
    {
        dragging = false;
        wildUses = 0;
    }

    void OnMouseUp()
    {
        // A release with no drag in progress sends nothing to the puzzle.
        if (dragging)
        {
            dragging = false;   
            
            puzzle.SendMessage("normalizeRowsAndColumns");
            puzzle.SendMessage("setPositions");

            //Disable the collider.
            puzzle.GetComponent<BoxCollider>().enabled = false;
        }
    }
    void Update(){
        // Runs the same end-of-drag steps as OnMouseUp when dragging is still set but the button
        // is up; whichever runs first clears dragging, so the other does nothing.
        if(dragging && Input.GetMouseButton(0) == false){
            //If the puzzle's not supposed to be dragging, but the mouse isn't down something has gone wrong!
            dragging = false;

            puzzle.SendMessage("normalizeRowsAndColumns");
            puzzle.SendMessage("setPositions");

            //Disable the collider.
            puzzle.GetComponent<BoxCollider>().enabled = false;
        }
    }

    void OnMouseDown()
    {
        // The GetType comparison matches IdleEvent exactly, so a subclass of IdleEvent does not
        // allow a drag.
        if(dragging == false && puzzle.selected_block == null 
            && app.model.bumboEvent.GetType() == typeof(IdleEvent)
            ){
            // On floor 0 a drag also needs tutorialController.noAction to be false.
            if(app.model.characterSheet.currentFloor > 0 || !app.controller.tutorialController.noAction)
            {
                puzzle.selected_block = gameObject;

                //Enable the collider.
                puzzle.GetComponent<BoxCollider>().enabled = true;

                //Save the block's position in case a reset is necessary later.
                position_before_move = transform.position;

                dragging = true;

				puzzle.SendMessage("startDrag");
                puzzle.SendMessage("highlightRowsAndColumns");
            }
        }
        else if(app.model.bumboEvent.GetType() == typeof(PuzzleSpellEvent)){
            app.model.spellModel.currentSpell.AlterTile(this);
        }
    }

    public void Init(BumboApplication _app)
    {
        app = _app;    
    }

    public void SetBlockActive(bool _active){
        if(blockObject != null){
            // Wild tiles spread their mesh over several renderers in TileWildView.wild, each
            // swapped; Curse tiles handle it themselves; Tutorial tiles keep their material.
            if(block_type == BlockType.Wild){
                for(short i = 0; i < blockObject.GetComponent<TileWildView>().wild.Length; i++){
                    blockObject.GetComponent<TileWildView>().wild[i].GetComponent<MeshRenderer>().material = _active ? activeMaterial : inactiveMaterial;
                }
            }
            else if(block_type == BlockType.Curse){
                blockObject.GetComponent<TileCurseView>().SetTileActive(_active);
            }
            else {
                if (block_type != BlockType.Tutorial) {
                    blockObject.GetComponent<MeshRenderer>().material = _active ? activeMaterial : inactiveMaterial;
                }
            }
        }
    }

    public void setPuzzle(Puzzle _puzzle)
    {
        puzzle = _puzzle;
        dragging = false;
    }

    public void Goo( bool _goo = true, bool _darkness = false){
        if(_goo && status != BlockStatus.Goo){
            status = BlockStatus.Goo;
        } else if(!_goo && status == BlockStatus.Goo){
            status = BlockStatus.Normal;
        }

        // Goo and darkness never show together, and the tile mesh hides whenever either shows; for
        // example Goo(true, true) shows darkness and hides both goo and the mesh.
        goo.gameObject.SetActive(_goo && !_darkness);
        darkness.gameObject.SetActive(_goo && _darkness);
        blockObject.SetActive(!_goo);

        // Shows one random splat: the int Random.Range excludes its maximum, so with 3 splats the
        // index is 0 to 2 and exactly one is active.
        if(status == BlockStatus.Goo){
            if(_darkness){
                int _value = UnityEngine.Random.Range(0, darkness.GetComponent<SplatView>().splatObjects.Length);
                for(short i = 0; i < darkness.GetComponent<SplatView>().splatObjects.Length; i++){
                    darkness.GetComponent<SplatView>().splatObjects[i].SetActive(i == _value);
                }
            } else {
                int _value = UnityEngine.Random.Range(0, goo.GetComponent<SplatView>().splatObjects.Length);
                for(short i = 0; i < goo.GetComponent<SplatView>().splatObjects.Length; i++){
                    goo.GetComponent<SplatView>().splatObjects[i].SetActive(i == _value);
                }
            }
        }
    }

    public void setBlockType( BlockType _type )
    {
        status = BlockStatus.Normal;

        block_type = _type;

        // Children 0 and 1 stay; each child from index 2 up goes back to the pool under blockPool,
        // which lowers childCount until only two remain.
        while(transform.childCount > 2){
            PoolManager.Pools["Blocks"].Despawn(transform.GetChild(2), app.view.blockPool.transform);
        }

        GameObject tmp;

        if(_type == BlockType.Wild){
            tmp = PoolManager.Pools["Blocks"].Spawn("Tile " + _type.ToString()).gameObject;
            wildUses = 0;
        } else if (_type == BlockType.Curse){
            tmp = PoolManager.Pools["Blocks"].Spawn("Tile " + _type.ToString()).gameObject;
        } else {
            // Other types pick one of four variants, since the int Random.Range(1, 5) gives 1 to
            // 4, for example "Tile Bone 3".
            tmp = PoolManager.Pools["Blocks"].Spawn("Tile "  + _type.ToString() + " " + UnityEngine.Random.Range(1, 5)).gameObject;
        }
		tmp.transform.parent = transform;
		tmp.transform.localPosition = Vector3.zero;
		// Flipped 180 degrees on X and tilted at random up to 27.5 degrees either way on Z.
		tmp.transform.localRotation = Quaternion.Euler( new Vector3(180, 0, UnityEngine.Random.Range(-27.5f, 27.5f)));
        tmp.transform.localScale = new Vector3(125f, 125f, 125f);

        if(app.model.iOS){
            tmp.transform.localScale = new Vector3(80f, 80f, 80f);
        }

        if(_type == BlockType.Tutorial){
            // Tutorial meshes shrink to 125 × 0.008 = 1, or 80 × 0.008 = 0.64 on iOS.
            tmp.transform.localScale = tmp.transform.localScale * 0.008f;
        }

        //Save the original color.
        if(_type != BlockType.Wild){
            original_color = tmp.GetComponent<MeshRenderer>().materials[0].color;
        } else {
            original_color = Color.white;
        }

        blockObject = tmp;

        goo.gameObject.SetActive(false);
    }

    public void SpawnDust( bool _parent = true )
    {
        string _dustName = "Block Dust";
        if(block_type == BlockType.Curse)
        {
            _dustName = "Curse Dust";
        }
		BlockDustView tmp = PoolManager.Pools["Blocks"].Spawn(_dustName).GetComponent<BlockDustView>();
        // Despawn passes false so the dust stays in the scene while the block itself goes back to
        // the pool.
        if(_parent) tmp.transform.SetParent( transform, true );
        tmp.transform.position = transform.position;
        tmp.Play();
    }

    public void LightenColor()
    {
        if(transform.childCount > 2 && block_type != BlockType.Wild){
            // Color times a float scales all four channels, alpha included.
            transform.GetChild(2).GetComponent<MeshRenderer>().materials[0].color = (original_color * 1.15f);
        }else if (block_type == BlockType.Wild){
            for(short i = 0; i < transform.GetChild(2).GetComponent<TileWildView>().wild.Length; i++){
                transform.GetChild(2).GetComponent<TileWildView>().wild[i].GetComponent<MeshRenderer>().materials[0].color = (original_color * 1.15f);
            }
        }
    }

    public void DarkenColor()
    {
        if(transform.childCount > 2 && block_type != BlockType.Wild){
            transform.GetChild(2).GetComponent<MeshRenderer>().materials[0].color = original_color * 0.75f;
        } else if (block_type == BlockType.Wild){
            for(short i = 0; i < transform.GetChild(2).GetComponent<TileWildView>().wild.Length; i++){
                transform.GetChild(2).GetComponent<TileWildView>().wild[i].GetComponent<MeshRenderer>().materials[0].color = original_color * 0.75f;
            }
        }
    }

    public void NormalizeColor(){
        if(transform.childCount > 2 && block_type != BlockType.Wild){
            transform.GetChild(2).GetComponent<MeshRenderer>().materials[0].color = original_color;
        } else if (block_type == BlockType.Wild){
            for(short i = 0; i < transform.GetChild(2).GetComponent<TileWildView>().wild.Length; i++){
                transform.GetChild(2).GetComponent<TileWildView>().wild[i].GetComponent<MeshRenderer>().materials[0].color = original_color;
            }
        }
    }

    public void Despawn()
    {
        SpawnDust( false );
        // The mesh is detached and returned to the pool on its own before the block is.
        if(transform.childCount > 2){
            Transform child = transform.GetChild(2);
            child.parent = null;
            PoolManager.Pools["Blocks"].Despawn(child);
        }
        
       PoolManager.Pools["Blocks"].Despawn(transform);
    }
}
