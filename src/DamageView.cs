/*
 * Shows a floating damage number in either the normal or the critical style. After 1.25 s it moves
 * the number to height 2.25 over 0.75 s, then destroys the object.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class DamageView : BumboElement {
    public GameObject normalDamage;
    public GameObject criticalDamage;

    public TextMeshPro damageAmount;
    public TextMeshPro critDamageAmount;

    public void SetDamage(bool _critical, int _damage_amount){
        normalDamage.SetActive(!_critical);
        criticalDamage.SetActive( _critical );

        damageAmount.gameObject.SetActive(!_critical);
        critDamageAmount.gameObject.SetActive(_critical);

        // Both labels get the value, but only the active one is visible.
        damageAmount.text = _damage_amount.ToString();
        critDamageAmount.text = _damage_amount.ToString();

        transform.DOMove( new Vector3(transform.position.x, 2.25f, transform.position.z), 0.75f ).SetDelay( 1.25f ).SetEase(Ease.InCubic).OnComplete( delegate{Destroy( gameObject );} );
    }
}
