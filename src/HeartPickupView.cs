/*
 * A shop pickup that sells health. Init stores the price, clears the discount and shows one random
 * heart model. A permitted click pays the discounted price, deducts coins, calls the health
 * controller with 1, and plays a shrink-away and regrow animation that re-runs Init with the same
 * price before re-enabling clicks. The clickable flag blocks further purchases while that
 * animation runs.
 */
#region

using DG.Tweening;
using TMPro;
using UnityEngine;

#endregion

public class HeartPickupView : GamblingElement
{
    public GameObject[] hearts;
    /// <summary>
    /// False from a purchase until the regrow animation calls Init again.
    /// </summary>
    private bool available;
    public int price;
    /// <summary>
    /// Subtracted from price both at purchase and on the price tag; Init resets it to 0.
    /// </summary>
    public int discount;
    public bool clickable = true;
    public GameObject anchor;

    public void Init(int _price)
    {
        price = _price;
        discount = 0;
        available = true;

        // Unity's integer Random.Range excludes the upper bound, so this is a valid index, and
        // only that heart is shown.
        var selectedHeart = Random.Range(0, hearts.Length);

        for (var i = 0; i < hearts.Length; i++)
        {
            hearts[i].SetActive(i == selectedHeart);
        }
    }

    private void OnMouseDown()
    {
        if (clickable)
        {
            var our_price = price - discount;

            // A priced item never becomes free: price 5 with discount 7 gives -2, which is raised
            // to 1.
            if (price > 0 && our_price <= 0)
            {
                our_price = 1;
            }

            // Clicks are ignored while the current event is a SpellModifyEvent in the gambling
            // scene; the check compares the type's name as a string.
            if (app.view.gamblingView != null &&
                (app.model.bumboEvent.GetType()).ToString() == "SpellModifyEvent")
            {
                return;
            }

            // Buying needs the pickup to be available, hitPoints to differ from
            // bumboBaseInfo.hitPoints, and enough coins for the discounted price.
            if (available && model.characterSheet.hitPoints != model.characterSheet.bumboBaseInfo.hitPoints &&
                model.characterSheet.CanAfford(our_price))
            {
                // In the gambling scene the camera must be at position 2, otherwise the click does
                // nothing.
                if (app.view.gamblingView != null && app.model.gamblingModel.cameraAt != 2)
                {
                    return;
                }

                // Cleared before the animation so repeat clicks are ignored until MakeClickable
                // runs at its end.
                clickable = false;

                app.view.gamblingView.shop.SetPickup(null, 3);

                view.shopRegisterView.Pay(our_price);
                ModifyCoins(-our_price);
                view.healthController.modifyHealth(1f, 0f);
                available = false;

                // Squash, stretch, flatten to zero depth, hide for half a second, then reshow,
                // re-roll the heart through Init and scale back to 1 over 0.25 s.
                var tween = DOTween.Sequence();
                tween.Append(anchor.transform.DOScale(new Vector3(1.25f, 1.25f, 0.8f), 0.15f).SetEase(Ease.InOutQuad))
                    .Append(anchor.transform.DOScale(new Vector3(0.9f, 0.9f, 1.11f), 0.15f).SetEase(Ease.InOutQuad))
                    .Append(anchor.transform.DOScale(new Vector3(1.5f, 1.5f, 0f), 0.15f).SetEase(Ease.InOutQuad))
                    .AppendCallback(
                        () => { gameObject.SetActive(false); })
                    .AppendInterval(0.5f)
                    .AppendCallback(
                        () => { gameObject.SetActive(true); })
                    .AppendCallback(
                        () => { Init(price); })
                    .Append(anchor.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutQuad))
                    .AppendCallback(
                        () => { MakeClickable(); });

                view.shopClerkView.TipHat();
            }
        }
    }

    private void MakeClickable()
    {
        clickable = true;
    }

    /// <summary>
    /// Applies a signed coin change and refreshes the coin counter text; a purchase passes a
    /// negative amount.
    /// </summary>
    public void ModifyCoins(int _coins)
    {
        model.characterSheet.coins += _coins;
        view.coinCount.GetComponent<TextMeshPro>().text = model.characterSheet.coins.ToString();
    }

    public void ReducePrice(int _sale)
    {
        // Replaces any earlier discount rather than adding to it.
        discount = _sale;
    }

    public void UpdatePriceTag(ItemPriceView _price_tag)
    {
        var our_price = price - discount;

        if (price > 0 && our_price <= 0)
        {
            our_price = 1;
        }

        _price_tag.SetPrice(our_price);
    }
}
