/*
 * Adds a modifier object with damageOnHit 6 to the character sheet and activates this spell's
 * defense sticker, unless a modifier for this spell already exists. A repeat cast while one exists
 * only shows the notification.
 */
using UnityEngine;

public class EuthanasiaSpell : DefenseSpell {
	public EuthanasiaSpell () {
		Name = "Hurts an Enemy that Hits You";
		Category = SpellElement.SpellCategory.Defense;
		IconPosition = new Vector2(1,4);
		spellName = SpellName.Euthanasia;
		manaSize = SpellElement.ManaSize.M;
	}

	public override bool CastSpell () {
		if (!base.CastSpell()) {
			return false;
		}
		app.model.spellModel.currentSpell = null;
		app.model.spellModel.spellQueued = false;

		// The existence check stops a second cast from adding a duplicate modifier object.
		if (!app.controller.ModifierObjectExists(spellName)) {
			CharacterSheet.BumboModifierObject modifier = new CharacterSheet.BumboModifierObject(spellName);
			modifier.modifierObject = app.controller.GetDefenseSticker(spellName);
			modifier.modifierObject.SetActive(true);
			modifier.damageOnHit = 6;
			app.model.characterSheet.bumboModifierObjects.Add(modifier);
		}
		app.controller.GUINotification("Hurt\nNext Enemy!", GUINotificationView.NotifyType.General, this);

		app.controller.eventsController.SetEvent(new IdleEvent());
		return true;
	}
}
