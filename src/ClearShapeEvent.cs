/*
 * Clears the first shape queued in app.model.puzzleModel.shapesToClear and plays its clear
 * animation. Execute finds the shape's centre tile and moves its tiles under a temporary parent.
 * It then applies the reward or penalty for the shape's type and builds one DOTween sequence. That
 * sequence flashes the tiles, scales the shape, plays sounds, shows the combo sign, calls
 * MadeCombo and DespawnTiles, and finally calls End. DespawnTiles takes the shape off the queue,
 * so NextEvent returns another ClearShapeEvent while shapes remain and a MovePuzzleEvent once the
 * queue is empty.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
public class ClearShapeEvent : BumboEvent {
    /// <summary>
    /// Created in Execute and placed on the centre tile; the shape's tiles become its children, so
    /// one scale tween on it resizes the whole shape.
    /// </summary>
    GameObject clearShapeParent;
    /// <summary>
    /// Pooled "Puzzle Lines" object, spawned only when every tile shares a row or column; it stays
    /// null otherwise, which is why DespawnTiles checks it before returning it to the pool.
    /// </summary>
    GameObject lines;
    /// <summary>
    /// Points at the shared app.view.comboGunkView object, which is repositioned for each clear and
    /// detached and hidden again in DespawnTiles.
    /// </summary>
    GameObject gunk;
    /// <summary>
    /// Target scales for clearShapeParent (y is always 1); Execute uses entry 4, which for a
    /// horizontal line widens x to 1.16 and flattens z to 0.5.
    /// </summary>
    Vector3[] scaleKeysHorizontal = new Vector3[] {
                new Vector3(0.98f, 1f, 0.75f),
                new Vector3(0.889f, 1f, 0.998f),
                new Vector3(1.094f, 1f, 0.66f),
                new Vector3(1.045f, 1f, 0.75f),
                new Vector3(1.16f, 1f, 0.5f)
            };
    /// <summary>
    /// Same keys as the horizontal set with x and z swapped, so a vertical shape is stretched along
    /// its own axis.
    /// </summary>
    Vector3[] scaleKeysVertical = new Vector3[] {
                new Vector3(0.75f, 1f, 0.98f),
                new Vector3(0.998f, 1f, 0.889f),
                new Vector3(0.66f, 1f, 1.094f),
                new Vector3(0.75f, 1f, 1.045f),
                new Vector3(0.5f, 1f, 1.16f)
            };
    /// <summary>
    /// Multiplier for every tween duration in this event; Execute multiplies it by
    /// puzzleAnimationSpeed, so a model speed of 2 turns 0.75 into 1.5 and doubles each timing.
    /// </summary>
    private float animationSpeed = 0.75f;

    public ClearShapeEvent()
        : base()
    {

    }

    public override void Execute() {
        app.controller.ResetRoomLight();
        app.view.GUICamera.GetComponent<GUISide>().cancelView.Hide();
        animationSpeed = animationSpeed * app.model.puzzleAnimationSpeed;
        if (app.model.puzzleModel.shapesToClear.Count > 0) {
            if (app.model.combos.Count > 0) {
                Vector3 position_average = Vector3.zero;
                // Passes in a zero vector; ChangeTileColors adds every tile position to it,
                // divides by the count, then replaces it with the position of the tile nearest
                // that average.
                ChangeTileColors(ref position_average);
                clearShapeParent = new GameObject("shape parent");
                clearShapeParent.transform.position = position_average;

                // Moves every tile of the shape under the temporary parent so the scale tween
                // appended later acts on all of them together.
                for (int i1 = 0; i1 < app.model.puzzleModel.shapesToClear[0].tiles.Count; i1++) {
                    app.model.puzzleModel.shapesToClear[0].tiles[i1].transform.parent = clearShapeParent.transform;
                }
                if (app.model.puzzleModel.shapesToClear[0].type == Block.BlockType.Heart) {
                    // Magnitude is tile count minus 3, so a 5-tile heart gives 2, which heals 1 at
                    // the Small level; 7 or more tiles reach magnitude 4 and the Large level.
                    int magnitude = app.model.puzzleModel.shapesToClear[0].tiles.Count - 3;
                    Combo.Level level = Combo.Level.Small;
                    if (magnitude >= 4) {
                        level = Combo.Level.Large;
                    }
                    float extra_health = (float)magnitude * 0.5f;
                    // Chooses a cell in the sign texture, four columns of 0.25 per row and rows
                    // 0.33 apart. Magnitude 2 gives (0.25, 0) and magnitude 5 gives (0, -0.33).
                    Vector2 pos = new Vector2(((float)magnitude - 1) % 4 * 0.25f, Mathf.Floor(((float)magnitude - 1) / 4) * (-0.33f));
                    app.view.signView.ComboHeart.GetComponent<MeshRenderer>().materials[1].SetTextureOffset("_MainTex", pos);
                    if (level == Combo.Level.Small) {
                        app.view.hearts.GetComponent<HealthController>().modifyHealth(extra_health);
                        app.Notify("puzzle.heal", app.controller.eventsController, new object[0]);

                    } else if (level == Combo.Level.Medium) {
                        app.view.hearts.GetComponent<HealthController>().modifyHealth(16f);
                        app.view.comboHeartMegaView.FullHeart();
                    } else if (level == Combo.Level.Large) {
                        // The Large branch calls modifyHealth with 16 and a second argument of 1,
                        // then shows the SoulHeart view instead of the small sign heal.
                        app.view.hearts.GetComponent<HealthController>().modifyHealth(16f, 1f);
                        app.view.comboHeartMegaView.SoulHeart();
                    }
                    // Removes only the first Heart entry from combos; the break stops the loop
                    // right after RemoveAt, so later indices never shift under it.
                    for (int i2 = 0; i2 < app.model.combos.Count; i2++) {
                        if (app.model.combos[i2].Type == Block.BlockType.Heart) {
                            app.model.combos.RemoveAt(i2);
                            break;
                        }
                    }
                }
                else if (app.model.puzzleModel.shapesToClear[0].type == Block.BlockType.Pee) {
                    // Moves equal tile count minus 3, capped at 4. A 6-tile shape gives 3 moves
                    // shown on the sign, and 7 or more tiles give 4 moves plus the item charge.
                    int moves = app.model.puzzleModel.shapesToClear[0].tiles.Count - 3;
                    if (moves > 4) moves = 4;
                    
                    app.controller.ModifyActionPoint(moves);
                    if (moves <= 3) app.view.signView.ComboPee.SetMoves(moves);
                    else {
                        app.view.comboPeeMegaView.ItemCharge();
                        // Charges each spell twice, but only on the capped 4-move branch.
                        for (int i = 0; i < app.model.characterSheet.spells.Count; i++) {
                            app.model.characterSheet.spells[i].ChargeSpell();
                            app.model.characterSheet.spells[i].ChargeSpell();
                        }
                    }
                    app.view.soundsView.MovementPointGained();
                    for (int i = 0; i < app.model.combos.Count; i++) {
                        if (app.model.combos[i].Type == Block.BlockType.Pee) {
                            app.model.combos.RemoveAt(i);
                            break;
                        }
                    }
                }
                // Uses the first tile's grid cell as a reference; the loop below clears same_x or
                // same_y as soon as any tile differs and stops once both are false.
                int x_pos = app.model.puzzleModel.shapesToClear[0].tiles[0].GetComponent<Block>().position.x;
                bool same_x = true;
                int y_pos = app.model.puzzleModel.shapesToClear[0].tiles[0].GetComponent<Block>().position.y;
                bool same_y = true;
                for (int i = 1; i < app.model.puzzleModel.shapesToClear[0].tiles.Count; i++) {
                    if (same_x && app.model.puzzleModel.shapesToClear[0].tiles[i].GetComponent<Block>().position.x != x_pos) same_x = false;
                    if (same_y && app.model.puzzleModel.shapesToClear[0].tiles[i].GetComponent<Block>().position.y != y_pos) same_y = false;
                    if (!same_x && !same_y) break;
                }
                bool vertical = false;
                if (same_x || same_y) {
                    vertical = app.model.puzzleModel.shapesToClear[0].tiles[0].GetComponent<Block>().position.x == app.model.puzzleModel.shapesToClear[0].tiles[1].GetComponent<Block>().position.x;
                    lines = PoolManager.Pools["PuzzleLines"].Spawn("Puzzle Lines").gameObject;
                    lines.transform.position = position_average;
                    lines.transform.rotation = Quaternion.Euler(-90, 180 + (vertical ? 90 : 0), 0);
                    // Starts with zero y and z scale so the DOScale to (1,1,1) at the start of the
                    // sequence grows the lines in.
                    lines.transform.localScale = new Vector3(0.1179f, 0f, 0f);
                    // The line variant index is tile count minus 4, so a 5-tile shape selects 1.
                    lines.GetComponent<PuzzleLinesView>().SetLine(app.model.puzzleModel.shapesToClear[0].tiles.Count - 4, app.model.puzzleModel.shapesToClear[0].type);

                    (lines.GetComponent<PuzzleLinesView>().currentLine.GetComponent<MeshRenderer>()).material.color = new Color(1, 1, 1, 1);
                }

                gunk = app.view.comboGunkView;
                // Each listed type picks a different horizontal texture offset on the gunk child;
                // types not listed, such as Curse, keep whatever offset was set last.
                switch (app.model.puzzleModel.shapesToClear[0].type) {
                    case Block.BlockType.Bone:
                        gunk.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.1666f, 0f));
                        break;
                    case Block.BlockType.Tooth:
                        gunk.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.3333f, 0f));
                        break;
                    case Block.BlockType.Poop:
                        gunk.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.4999f, 0f));
                        break;
                    case Block.BlockType.Booger:
                        gunk.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
                        break;
                    case Block.BlockType.Pee:
                        gunk.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.6666f, 0f));
                        break;
                    case Block.BlockType.Heart:
                        gunk.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", new Vector2(0.8333f, 0f));
                        break;
                }
                // Sits 0.02 above the centre tile and turns 90 degrees for vertical lines,
                // matching the lines object.
                gunk.transform.position = position_average + new Vector3(0f, .02f, 0);
                gunk.transform.rotation = Quaternion.Euler(new Vector3(0, vertical ? 90 : 0, 0));
                gunk.transform.localScale = new Vector3(1, 1, .1f);
                app.view.tileManaCountView.color = Color.black;
                // worldPositionStays is false, so the scale, position and rotation set next are
                // relative to the gunk object.
                app.view.tileManaCountView.transform.SetParent(gunk.transform, false);
                app.view.tileManaCountView.transform.localScale = new Vector3(.1f, .1f, .1f);
                app.view.tileManaCountView.transform.localPosition = new Vector3(0f, 0.042f, 0f);
                app.view.tileManaCountView.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
                int power_bonus = 0;
                // power_bonus is 0, so the label shows the tile count clamped to 1..100; a 5-tile
                // shape shows "+5".
                int gunk_count = (Mathf.Clamp(app.model.puzzleModel.shapesToClear[0].tiles.Count - power_bonus, 1, 100));
                app.view.tileManaCountView.text = "+" + gunk_count;
                app.view.tileManaCountView.gameObject.SetActive(true);
                app.view.tileManaCountView.enabled = true;
                gunk.SetActive(false);
                Vector3[] scaleKeys = vertical ? scaleKeysVertical : scaleKeysHorizontal;
                // The sequence opens with 0.15 of scaled time, either a plain pause or the lines
                // growing, followed by the sound for the shape's type.
                Sequence tile_sequence = DOTween.Sequence();
                if (!same_x && !same_y) {
                    tile_sequence.AppendInterval(.15f * animationSpeed);
                }
                else {
                    tile_sequence.Append(lines.transform.DOScale(new Vector3(1f, 1f, 1f), .15f * animationSpeed));
                }
                switch (app.model.puzzleModel.shapesToClear[0].type) {
                    case Block.BlockType.Bone:
                        tile_sequence.AppendCallback(delegate() {
                            app.view.soundsView.BonePuzzleComplete();
                        });
                        break;
                    case Block.BlockType.Tooth:
                        tile_sequence.AppendCallback(delegate() {
                            app.view.soundsView.TeethPuzzleComplete();
                        });
                        break;
                    case Block.BlockType.Poop:
                        tile_sequence.AppendCallback(delegate() {
                            app.view.soundsView.PoopPuzzleComplete();
                        });
                        break;
                    case Block.BlockType.Booger:
                        tile_sequence.AppendCallback(delegate() {
                            app.view.soundsView.BoogerPuzzleComplete();
                        });
                        break;
                    case Block.BlockType.Pee:
                        tile_sequence.AppendCallback(delegate() {
                            app.view.soundsView.PeePuzzleComplete();
                        });
                        break;
                    case Block.BlockType.Heart:
                        tile_sequence.AppendCallback(delegate() {
                            app.view.soundsView.HeartPuzzleComplete();
                        });
                        break;
                }
                // Measured before the flash tweens are inserted, so every flash starts where the
                // opening pause or line growth and the sound callback end.
                float wait_time = tile_sequence.Duration(true);
                for (int i = 0; i < app.model.puzzleModel.shapesToClear[0].tiles.Count; i++) {
                    // Non-Wild tiles get a 0.05 flash to an overbright colour of 2 and a 0.05
                    // return to 1, on the material of child index 2.
                    app.model.puzzleModel.shapesToClear[0].tiles[i].GetComponent<Block>().Goo(false, false);
                    if (app.model.puzzleModel.shapesToClear[0].tiles[i].GetComponent<Block>().block_type != Block.BlockType.Wild)
                        tile_sequence.Insert(wait_time, app.model.puzzleModel.shapesToClear[0].tiles[i].transform.GetChild(2)
                            .GetComponent<MeshRenderer>().material.DOColor(new Color(2.0f, 2.0f, 2.0f), .05f * animationSpeed)
                            .SetEase(Ease.OutQuad));
                    if (app.model.puzzleModel.shapesToClear[0].tiles[i].GetComponent<Block>().block_type != Block.BlockType.Wild)
                        tile_sequence.Insert(wait_time + .05f * animationSpeed, app.model.puzzleModel.shapesToClear[0].tiles[i].transform.GetChild(2)
                            .GetComponent<MeshRenderer>().material.DOColor(new Color(1f, 1f, 1f), .05f * animationSpeed)
                            .SetEase(Ease.InQuad));
                }
                // Adds a short pause, flashes the gunk material the same way, then scales the
                // whole shape to scaleKeys[4] over 0.2 of scaled time.
                tile_sequence.AppendInterval(.05f * animationSpeed).Insert(wait_time, gunk.transform.GetChild(0).GetComponent<MeshRenderer>().material.DOColor(new Color(2f, 2f, 2f), .05f * animationSpeed).SetEase(Ease.OutQuad))
                    .Insert(wait_time + .05f, gunk.transform.GetChild(0).GetComponent<MeshRenderer>().material.DOColor(new Color(1f, 1f, 1f), .05f * animationSpeed).SetEase(Ease.InQuad))
                    .Append(clearShapeParent.transform.DOScale(scaleKeys[4], 0.2f * animationSpeed).SetEase(Ease.InQuad));
                tile_sequence.AppendCallback(delegate() {
                    app.view.soundsView.PlaySound(SoundsView.SoundName.ComboExplode);
                });
                // Copied into locals so later callbacks use this shape's type and size without
                // reading the queue, whose first entry DespawnTiles removes.
                Block.BlockType block_type = app.model.puzzleModel.shapesToClear[0].type; int tile_count = app.model.puzzleModel.shapesToClear[0].tiles.Count;
                if (app.model.puzzleModel.shapesToClear[0].type == Block.BlockType.Curse) {
                    // Damage is -0.5 per tile beyond three, so a 5-tile curse deals -1. NurfCurse
                    // is checked now, while the sequence is built, not when the callback runs.
                    float damage = -.5f * (app.model.puzzleModel.shapesToClear[0].tiles.Count - 3);
                    if (!app.controller.trinketController.NurfCurse())
                    {
                        tile_sequence.AppendCallback(delegate ()
                        {
                            app.controller.TakeDamage(damage);
                        });
                    }

                    // Queued for every curse clear, whether or not the damage callback was added.
                    tile_sequence.AppendCallback(delegate ()
                    {
                        app.controller.trinketController.HurtAllOnCurseMatch();
                    });
                    
                    for (int i = 0; i < app.model.combos.Count; i++) {
                        if (app.model.combos[i].Type == Block.BlockType.Curse) {
                            app.model.combos.RemoveAt(i);
                            break;
                        }
                    }
                }
                else if (app.model.puzzleModel.shapesToClear[0].tiles.Count - 3 < 4) {
                    
                    tile_sequence.AppendCallback(delegate() {
                        app.controller.signController.ShowCombo(new ComboSignElement(block_type, tile_count), position_average);
                    });
                }
                // MadeCombo runs before DespawnTiles. Because DespawnTiles removes the shape from
                // the queue before End, NextEvent sees the updated count.
                tile_sequence.AppendCallback(delegate() {
                    app.controller.MadeCombo(block_type);
                }).AppendCallback(delegate() {
                    DespawnTiles();
                });
					
					// Straight shapes stretch and fade their lines; other shapes wait the same
					// 0.15 so the remaining timing stays equal.
					if (same_x || same_y)
              tile_sequence.Append(lines.transform.DOScale(new Vector3(1.5f, 1f, 0.666f), .15f * animationSpeed)).Join((lines.GetComponent<PuzzleLinesView>().currentLine.GetComponent<MeshRenderer>()).material.DOColor(new Color(1, 1, 1, 0), .125f * animationSpeed));
					else
              tile_sequence.AppendInterval(.15f * animationSpeed);
				

                // The mana-count colour tween runs alongside that last step, then a 1-unit scaled
                // pause precedes End.
                tile_sequence.Join(app.view.tileManaCountView.DOColor(new Color(0, 0, 0, 1), .125f * animationSpeed).SetEase(Ease.InQuad)).AppendInterval(1f * animationSpeed).AppendCallback(delegate() { End(); });
            }
            else {
                // With no combos recorded, the shape is removed at once with no animation or
                // reward.
                DespawnTiles();
                End();
            }
        }
    }

    /// <summary>
    /// Counts combos and raises bumboHappy. The second combo takes 0 to 1, and a later combo at
    /// level 1 raises it to 2. A match of 7 or more raises it and plays the bigger sound whatever
    /// the current level.
    /// </summary>
    private void BumboWoo(int _match_size) {
        app.model.combosMade++;
        if (_match_size >= 7 || (app.model.combosMade > 2 && app.model.bumboHappy == 1)) {
            app.model.bumboHappy++;
            app.view.soundsView.BumboMoreHappy();
        }
        else if (app.model.combosMade > 1 && app.model.bumboHappy == 0) {
            app.model.bumboHappy++;
            app.view.soundsView.BumboHappy();
        }
    }

	/// <summary>
	/// Shows the gunk, then squashes it through four scale steps on x and z, each lasting 0.05 of
	/// scaled time.
	/// </summary>
	private void AnimateGunk(){
		Sequence par = DOTween.Sequence();
		par.AppendCallback (delegate(){
			gunk.SetActive (true);
		
		}).Append (gunk.transform.DOScale (new Vector3 (1.5f, 1f, 1.5f), .05f*animationSpeed)).AppendInterval (.05f*animationSpeed).Append (gunk.transform.DOScale (new Vector3 (1f, 1f, 1.5f), .05f * animationSpeed).SetEase (Ease.Linear)).Append (gunk.transform.DOScale (new Vector3 (1.5f, 1f, 1f), .05f * animationSpeed).SetEase (Ease.Linear)).Append (gunk.transform.DOScale (new Vector3 (1.5f, 1f, 1.5f), .05f * animationSpeed));
		
	}
	/// <summary>
	/// Scatters each debris piece along the shape, pops it toward the camera, then flies it to the
	/// mana icon for the type. For curses it instead sinks it in local z.
	/// </summary>
	private void AnimateManaConfetti(Block.BlockType _type){
		app.view.manaDebrisView.SetColor (_type);
		Vector3 start_pos = app.model.puzzleModel.shapesToClear [0].tiles [0].transform.position;
		Vector3 end_pos = app.model.puzzleModel.shapesToClear [0].tiles[app.model.puzzleModel.shapesToClear[0].tiles.Count-1].transform.position;

		for (int iter = 0; iter < app.view.manaDebrisView.debris.Count; iter++) {
			// A random angle in the camera plane gives cVec, a 0.01-long sideways jitter that is
			// multiplied by 10 in the outward move.
			float char_out_angle = UnityEngine.Random.value * Mathf.PI * 2.0f;
			Vector3 cVec = app.view.mainCameraView.transform.rotation * new Vector3 (Mathf.Sin (char_out_angle), Mathf.Cos (char_out_angle), 0) * .01f;
			// Spreads pieces evenly from the first tile toward the last; with 10 pieces, piece 0
			// sits on the first tile and piece 9 at 90% of the way.
			app.view.manaDebrisView.debris [iter].transform.position = start_pos + (end_pos-start_pos)*(((float)iter)/((float)app.view.manaDebrisView.debris.Count));
			// Projects the point to the screen and back onto the near clip plane, giving a
			// direction from the piece toward the camera along its view ray.
			Vector3 screen_pos = app.view.mainCamera.GetComponent<Camera> ().WorldToScreenPoint (app.view.manaDebrisView.debris [iter].transform.position);
			Vector3 new_pos = app.view.mainCamera.GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (screen_pos.x, screen_pos.y, app.view.mainCamera.GetComponent<Camera> ().nearClipPlane));
			Vector3 offset_pos = new_pos - app.view.manaDebrisView.debris [iter].transform.position;
			offset_pos.Normalize ();
			app.view.manaDebrisView.debris [iter].transform.position = app.view.manaDebrisView.debris [iter].transform.position+.25f*offset_pos + cVec;
			app.view.manaDebrisView.debris [iter].transform.rotation = Quaternion.Euler (app.view.mainCamera.transform.rotation.eulerAngles+new Vector3 (0, -90, 90));
			float scale_value = UnityEngine.Random.Range(.5f, 1f);
			app.view.manaDebrisView.debris [iter].SetActive (true);
			Sequence debris_sequence = DOTween.Sequence();
			// Curse and Wild map to mana slot 4, and other types use the enum's integer value as
			// the index into mana_objects.
			int mana_index = (_type == Block.BlockType.Curse || _type == Block.BlockType.Wild) ? 4 : (int)_type;
			debris_sequence.Append (app.view.manaDebrisView.debris [iter].transform.DOMove (new_pos + cVec*10f + new Vector3(0, 0, .1f), .25f).SetEase (Ease.OutQuad)).Join(app.view.manaDebrisView.debris [iter].transform.DOScale (new Vector3(scale_value, scale_value, scale_value), .25f).SetEase (Ease.OutQuad)).AppendInterval(.25f);
			if (_type == Block.BlockType.Curse) {
				debris_sequence.Append (app.view.manaDebrisView.debris [iter].transform.DOLocalMoveZ (-5f, .25f + iter * .01f).SetEase (Ease.InQuad));
			}
			else {
				// Each piece's flight to the mana icon is 0.01 longer than the previous one, so
				// the pieces arrive staggered.
				debris_sequence.Append (app.view.manaDebrisView.debris [iter].transform.DOMove (app.view.manaView.mana_objects [mana_index].transform.position, .25f + iter * .01f).SetEase (Ease.InQuad));
			}
			// Inserted 0.01 before the sequence ends so the piece shrinks to almost nothing just
			// as it reaches its target.
			debris_sequence.Insert (debris_sequence.Duration(true)-.01f, app.view.manaDebrisView.debris [iter].transform.DOScale (new Vector3 (.005f, .005f, .005f), .02f).SetEase (Ease.InQuad));
		}
	}

	private void ParentGunk(){
		// Makes the gunk a child of the shape parent so it would follow the shape's scale tween.
		gunk.transform.parent = clearShapeParent.transform;
	}

	/// <summary>
	/// For a row of 4 tiles at x 0..3 the average is 1.5, and tiles 1 and 2 tie at 0.5. The strict
	/// "&lt;" keeps whichever comes first in the list, so the result is always a real tile
	/// position.
	/// </summary>
	private void ChangeTileColors(ref Vector3 _average_position){
		for (int i = 0; i < app.model.puzzleModel.shapesToClear [0].tiles.Count;i++) {
            _average_position += app.model.puzzleModel.shapesToClear[0].tiles[i].transform.position;
		}
        _average_position /= app.model.puzzleModel.shapesToClear[0].tiles.Count;
		// The sentinel assumes every tile lies within 1000 units of the average.
		float close_dist = 1000f;
		Vector3 actual_tile_pos = Vector3.zero;
		int c_x;
		int c_y;
		for (int i = 0; i < app.model.puzzleModel.shapesToClear [0].tiles.Count; i++) {
			float tile_dist = Vector3.Distance (_average_position, app.model.puzzleModel.shapesToClear [0].tiles [i].transform.position);
			if (tile_dist < close_dist) {
				close_dist = tile_dist;
				actual_tile_pos = app.model.puzzleModel.shapesToClear [0].tiles [i].transform.position;
			}
			c_x = app.model.puzzleModel.shapesToClear [0].tiles [i].GetComponent<Block>().position.x;
			c_y = app.model.puzzleModel.shapesToClear [0].tiles [i].GetComponent<Block>().position.y;
            // Sets _Blend1 to 1 on non-Wild tiles; ResetTile sets it back to 0.
            if (app.model.puzzleModel.shapesToClear[0].tiles[i].GetComponent<Block>().block_type != Block.BlockType.Wild)
                app.model.puzzleModel.shapesToClear[0].tiles[i].transform.GetChild(2).GetComponent<MeshRenderer>().materials[0].SetFloat("_Blend1", 1F);
            // Empties the tile's cell in the board grid now, before any animation, so the board
            // treats the cell as cleared.
            app.view.puzzle.blocks[c_x, c_y] = null;
		}
		_average_position = actual_tile_pos;
	}

	public void DespawnTiles(){
        // Called from the sequence callback or directly from Execute, so it must run while the
        // shape is still at index 0 of the queue.
        BumboWoo(app.model.puzzleModel.shapesToClear[0].tiles.Count);
		if (app.model.showTileParticles)
            AnimateManaConfetti(app.model.puzzleModel.shapesToClear[0].type);
        for (int i = 0; i < app.model.puzzleModel.shapesToClear[0].tiles.Count; i++)
        {
            // A Wild tile with more than one use left survives with one use fewer; other tiles are
            // reset and told to despawn.
            if (app.model.puzzleModel.shapesToClear[0].tiles[i].GetComponent<Block>().block_type == Block.BlockType.Wild && app.model.puzzleModel.shapesToClear[0].tiles[i].GetComponent<Block>().wildUses > 1)
                app.model.puzzleModel.shapesToClear[0].tiles[i].GetComponent<Block>().wildUses--;
            else
            {
                ResetTile(app.model.puzzleModel.shapesToClear[0].tiles[i]);
                app.model.puzzleModel.shapesToClear[0].tiles[i].SendMessage("Despawn");
            }
        }			
        // Dequeues the shape; NextEvent then uses the remaining count to choose the next event.
        app.model.puzzleModel.shapesToClear.RemoveAt(0);
		if (lines != null)
			PoolManager.Pools["PuzzleLines"].Despawn (lines.transform);
		if (gunk != null) {
			// Detaches and hides the shared gunk and mana label so the next clear starts from an
			// inactive, unparented object.
			gunk.transform.parent = null;
			gunk.SetActive (false);
			app.view.tileManaCountView.transform.SetParent (null);
			app.view.tileManaCountView.gameObject.SetActive (false);
		}
        // Restores the particle flag, so any suppression of tile particles lasts for a single
        // clear.
        app.model.showTileParticles = true;
	}

	/// <summary>
	/// Undoes what Execute did to a tile: detaches it from the shape parent, restores unit scale,
	/// clears its Wild uses, reactivates it and resets _Blend1 on non-Wild tiles.
	/// </summary>
	public void ResetTile(GameObject _tile){
		_tile.transform.parent = null;
		_tile.transform.localScale = Vector3.one;
        _tile.GetComponent<Block>().wildUses = 0;
        _tile.GetComponent<Block>().SetBlockActive(true);
        if (_tile.GetComponent<Block>().block_type != Block.BlockType.Wild)
            _tile.transform.GetChild(2).GetComponent<MeshRenderer>().materials[0].SetFloat("_Blend1", 0F);
	}

    public override BumboEvent NextEvent()
    {
        // DespawnTiles has already removed the finished shape, so any shape still queued gets its
        // own ClearShapeEvent.
        if(app.model.puzzleModel.shapesToClear.Count>0)
            return new ClearShapeEvent();

        return new MovePuzzleEvent();
    }
}
