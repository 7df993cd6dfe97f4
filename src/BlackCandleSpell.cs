/*
 * Pulls every Curse block out of the puzzle grid and counts, per column, how many cells were
 * emptied. The removed blocks then go to a clear-shape event, or the flow returns to idle when
 * none were found.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlackCandleSpell : SpecialSpell {

	public BlackCandleSpell() {
		Name = "移除所有诅咒图案";
		Category = SpellCategory.Other;
		IconPosition = new Vector2( 1f, 2f );
		spellName = SpellName.BlackCandle;
		manaSize = ManaSize.M;
	}

	public override bool CastSpell() {
		if( !base.CastSpell() )
			return false;

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		
		List<GameObject> shape = new List<GameObject>();
		// emptySpaces is rebuilt with one zero per column, so the counts below start fresh on each
		// cast.
		app.model.puzzleModel.emptySpaces.Clear( );
		
		for( int i = 0; i < app.view.puzzle.width; i++ ) 
			app.model.puzzleModel.emptySpaces.Add( 0 );
		
		int count = 0;
		for( short y = 0; y < app.view.puzzle.height; y++ ) {
			for( short x = 0; x < app.view.puzzle.width; x++ ) {
				// Assumes every cell holds a block, because GetComponent is called on each one.
				if( app.view.puzzle.blocks[x, y].GetComponent< Block >( ) .block_type == Block.BlockType.Curse) {
					shape.Add( app.view.puzzle.blocks[x, y] );
					app.view.puzzle.blocks[x, y] = null;
					// Example: two curse blocks in column 3 leave emptySpaces[3] at 2.
					app.model.puzzleModel.emptySpaces[ x ]++;
					count++;
				}
			}
		}
		app.view.soundsView.TileDestroyed();

		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;
		// count decides only which event follows; the sound and the notice play either way.
		if( count > 0 ) {
			app.model.puzzleModel.shapesToClear.Add( new PuzzleShape( shape, Block.BlockType.Curse ) );
			app.controller.eventsController.SetEvent( new ClearShapeEvent() );
		} else {
			app.controller.eventsController.SetEvent( new IdleEvent( ) );
		}
		app.controller.GUINotification("祛除诅咒！", GUINotificationView.NotifyType.Puzzle, this);
		return true;
	}

}
