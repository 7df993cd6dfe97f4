/*
 * Deals spell damage to a whole column. The constructor sets it up as an XL-mana attack on a full
 * selected column. AttackAnimation moves and fires a particle over the model's attack column and
 * schedules HurtLine on a DOTween sequence. HurtLine hurts every flying and ground enemy in that
 * column for 3 plus the shared spell modifier.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Executes brimstone spell
/// </summary>
public class BrimstoneSpell : AttackSpell {

	public BrimstoneSpell () {
        Name = "穿透攻击";
        Category = SpellElement.SpellCategory.Attack;
		Target = SpellElement.TargetType.FullSelectedColumn;
        IconPosition = new Vector2(0, 5);
		manaSize = SpellElement.ManaSize.XL;
        spellName = SpellName.Brimstone;

        statusEffects = new StatusEffect();
        AnimationType = SpellElement.AttackAnimationType.Poke;

		baseDamage = 0;

        hasAnimation = true;
    }

    public override int Damage() {
        return 3 + SpellDamageModifier();
    }

	/// <summary>
	/// Pokes a column of enemies with brimstone
	/// </summary>
	public override Sequence AttackAnimation() {
		
		// Centres on column 1 with 1.25 spacing, so column 0 gives x = -1.25, column 1 gives 0 and
		// column 2 gives 1.25.
		float j = (app.model.attackColumn - 1f) * 1.25f;

		Sequence s = DOTween.Sequence();

		//position particles
		app.view.spellAttackView.brimstoneParticle.gameObject.SetActive(true);
		app.view.spellAttackView.brimstoneParticle.Squirt();
		app.view.spellAttackView.brimstoneParticle.transform.position = new Vector3(j, app.view.spellAttackView.brimstoneParticle.transform.position.y, app.view.spellAttackView.brimstoneParticle.transform.position.z);
        app.controller.ShakeCamera(.5f, 2.25f);

        //damage enemies
		Sequence p = DOTween.Sequence();
		// Damage lands 0.5 s in and the particle is switched off 1.5 s later, so the returned
		// sequence lasts 2 s.
		p.AppendInterval(.5f)
		.AppendCallback(() => HurtLine(app.model.attackColumn))
		.AppendInterval(1.5f)
		.AppendCallback(() => app.view.spellAttackView.brimstoneParticle.gameObject.SetActive(false));

		return p;
    }

	/// <summary>
	/// Hurts a vertical line of enemies
	/// </summary>
	private void HurtLine(int column) {

		// Visits the column's three rows through battlefieldPositionIndex and hurts the air and
		// ground occupant of each slot when present.
		for(int i = 0; i < 3; i++) {

			//flying enemies
			GameObject air_enemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[column, i]].owner_air;
			if(air_enemy != null) {
				air_enemy.GetComponent<Enemy>().Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, column);
			}

			//ground enemies
			GameObject ground_enemy = app.model.aiModel.battlefieldPositions[app.model.aiModel.battlefieldPositionIndex[column, i]].owner_ground;
			if(ground_enemy != null) {
				ground_enemy.GetComponent<Enemy>().Hurt(Damage(), Enemy.AttackImmunity.ReduceSpellDamage, statusEffects, column);
			}
		}
	}
}
