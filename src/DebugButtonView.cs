/*
 * Buttons of the debug menu. Each method only posts a message through app.Notify with this view as
 * sender, and the handlers for those messages do all the work. The strings must match the handler
 * keys exactly.
 */
using UnityEngine;

public class DebugButtonView : BumboElement {

	public void Apply() {
		app.Notify("debug.apply", this);
	}

	public void Done() {
		app.Notify("debug.done", this);
	}

	public void Exit() {
		app.Notify("debug.exit", this);
	}

	public void EditRoom() {
		app.Notify("debug.edit.room", this);
	}

	public void LoadRoom() {
		app.Notify("debug.load.room", this);
	}

	/// <summary>
	/// The message uses the singular "spell" although the method edits spells.
	/// </summary>
	public void EditCurrentSpells() {
		app.Notify("debug.edit.spell", this);
	}

	public void EditCurrentTrinkets() {
		app.Notify("debug.edit.trinkets", this);
	}

	public void SaveRoom() {
		app.Notify("debug.save.room", this);
	}

	/// <summary>
	/// SaveNewRoom sends "debug.new.room", not a message with "save" in it.
	/// </summary>
	public void SaveNewRoom() {
		app.Notify("debug.new.room", this);
	}

	public void DeleteCurrentRoom() {
		app.Notify("debug.delete.current.room", this);
	}

	public void DeleteRoom() {
		app.Notify("debug.delete.room", this);
	}

	/// <summary>
	/// Finishing the floor goes to the casino message.
	/// </summary>
	public void FinishFloor() {
		app.Notify("debug.go.to.casino", this);
	}

	public void GoToBoss() {
		app.Notify("debug.go.to.boss", this);
	}

	public void GoToTreasure() {
		app.Notify("debug.go.to.treasure", this);
	}

	public void GoToShop() {
		app.Notify("debug.go.to.shop", this);
	}

	public void GoToBoneGame() {
		app.Notify("debug.go.to.bonegame", this);
	}

	public void CommitSuicide() {
		app.Notify("debug.commit.suicide", this);
	}

	public void ClearRoom() {
		app.Notify("debug.clear.room", this);
	}

	public void AddRandomSpell() {
		app.Notify("debug.add.random.spell", this);
	}

	public void AddRandomStat() {
		app.Notify("debug.add.random.stat", this);
	}

	public void MaxOutMana() {
		app.Notify("debug.max.out.mana", this);
	}

	/// <summary>
	/// This key is "debug.max.coins", without the "out" used by the mana message.
	/// </summary>
	public void MaxOutCoins() {
		app.Notify("debug.max.coins", this);
	}

	public void MakeAChampion() {
		app.Notify("debug.make.a.champion", this);
	}

	public void MakeBoneCombo() {
		app.Notify("debug.bone.combo", this);
	}

	public void MakeBoogerCombo() {
		app.Notify("debug.booger.combo", this);
	}

	public void MakeHeartCombo() {
		app.Notify("debug.heart.combo", this);
	}

	public void MakePeeCombo() {
		app.Notify("debug.pee.combo", this);
	}

	/// <summary>
	/// The key says "poo", not "poop".
	/// </summary>
	public void MakePooCombo() {
		app.Notify("debug.poo.combo", this);
	}

	public void MakeToothCombo() {
		app.Notify("debug.tooth.combo", this);
	}
}
