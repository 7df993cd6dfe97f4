/*
 * Plays this enemy's death: the pooled Boom effect is hidden first, a short hurt wobble runs, then
 * gibs, the explosion and a heal of nearby enemies follow. It ends with app.controller.TakeDamage,
 * or damage to the shield when that column is shielding. Unlike the base class it checks no row,
 * so this hit happens from any row.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;
using UnityEngine.UI;

public class MegaPooferEnemy : PooferEnemy
{
    public new virtual float speedOffset() { return 1; }
    /// <summary>
    /// HealSurrounding adds this to each living enemy in the 3x3 box, so this variant heals 2
    /// instead of 1.
    /// </summary>
    public override float healAmount() { return 2; }

    public override void timeToDie()
    {
        AnimTween.Kill(true);
        GameObject explosion = PoolManager.Pools["Status Effects"].Spawn("Boom", enemySprites.transform.position - new Vector3(0, 0, .2f), Quaternion.Euler(new Vector3(-90, 0, 0))).gameObject;
        BoomView boomView = explosion.GetComponent<BoomView>();
        boomView.gameObject.SetActive(false);
        Sequence dieAnim = DOTween.Sequence()
            .AppendCallback(() => TurnOnSprite(Sprite.hurt))
            .Append(enemySprites.transform.DOScale(new Vector3(1.05f, 0.95f, 1), 0.1f))
            .Append(enemySprites.transform.DOScale(new Vector3(0.95f, 1.05f, 1), 0.07f))
            .AppendCallback(() => app.view.gibsView.Gibs(transform.position, gibsDeadSize, gibsDeadTypes))
            .AppendCallback(() => boomView.Explode(0, false))
            .AppendCallback(() => HealSurrounding());
        if(!app.view.shitView.availableShit[battlefield_position.x].shielding)
        {
            dieAnim.AppendCallback(() => app.controller.TakeDamage(-0.5f, this));
        }
        else
        {
            dieAnim.AppendCallback(() => app.view.shitView.availableShit[battlefield_position.x].shieldDamage(1));
        }
        dieAnim.SetId(tweenID).OnComplete(() => base.timeToDie());

        AnimTween = dieAnim;
    }
}
