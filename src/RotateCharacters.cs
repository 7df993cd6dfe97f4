/*
 * On a click on this object's collider, steps the character select one place in direction and
 * refreshes the description and win sign at once. It then turns the characters transform by 90
 * degrees times direction around Y over half a second.
 */
using UnityEngine;
using DG.Tweening;

public class RotateCharacters : MonoBehaviour
{
    public Transform characters;
    public int direction;
    public Transform hitBox;
    public SelectCharacterView selectCharacterView;
    public CharDescView charDescView;
    public WinSignView winSignView;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnMouseDown()
    {
        Sequence _seq;
        _seq = DOTween.Sequence();
        hitBox.SendMessage("changeBumbo", direction);
        selectCharacterView.UpdateCarousel(direction);
        charDescView.ChangeText(selectCharacterView.CurrentBumbo());
        winSignView.ChangeSign(selectCharacterView.BumboWins(selectCharacterView.CurrentBumbo()));
        // The BoxCollider stays off for the whole turn, so clicks during it are ignored.
        _seq.AppendCallback(() =>
        { setClick(false); })
            .Append(characters.DOLocalRotate(characters.rotation.eulerAngles + new Vector3(0, 90*direction, 0), 0.5f, RotateMode.Fast).SetEase(Ease.InOutQuad))
            .AppendCallback(() =>
            { setClick(true); });
    }

    private void setClick(bool _enabled)
    {
        GetComponent<BoxCollider>().enabled = _enabled;
    }
}
