/*
 * Shows a trinket pickup in the world and handles clicks on it after a boss, in a treasure room or
 * in the gambling shop. A SetTrinket overload fills in the trinket, its text and the holder's
 * materials. OnMouseDown then picks a branch from the current event's type name and charges price
 * minus discount in the shop. It either calls Acquire when a slot is free, or stores the trinket
 * name as a reward and switches to TrinketReplaceEvent. Acquire adds the trinket to the character
 * sheet, except that a Prick bought in the shop starts a SpellModifyEvent instead, and removal
 * plays a DOTween squash sequence that destroys the object.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class TrinketPickupView : BumboElement {

    public GameObject trinketHolderObject;
    public GameObject trinketUsesObject;
    public TMPro.TextMeshPro trinketName;
    public TMPro.TextMeshPro trinketDescription;
    public TMPro.TextMeshPro trinketUses;

    public TrinketElement trinket;

    /// <summary>
    /// Set by SetTrinket or SetPrice; the amount actually charged is price minus discount, worked
    /// out in OnMouseDown and UpdatePriceTag.
    /// </summary>
    public int price
    {
      set; get;
    }

    /// <summary>
    /// ReducePrice replaces this value rather than adding to it.
    /// </summary>
    public int discount = 0;

    private PickupLocation room;

    /// <summary>
    /// When true, Acquire also plays HopAndDisappear; every SetTrinket overload resets it to false.
    /// </summary>
    public bool removePickup = false;
    private void Start()
    {

    }

    public void OnMouseDown() {

      // Events are matched by the string of their runtime type name; the boss branch does not
      // check clickable.
      if (app.model.bumboEvent.GetType().ToString() == "BossDyingEvent") {

        // Four is the trinket slot limit used in every branch; with a free slot the trinket is
        // taken and the boss event ends.
        if (app.model.characterSheet.trinkets.Count < 4)
        {

          Acquire();
          app.controller.eventsController.EndEvent();
      }
        else
        {
          // With all slots full, the name is kept in trinketReward for TrinketReplaceEvent to
          // offer, and this pickup leaves.
          app.model.trinketReward = trinket.trinketName;
          HopAndDisappear();
          app.controller.eventsController.SetEvent(new TrinketReplaceEvent());
        }

      }
      else if (clickable) {

        // A discount may lower a priced item but never make it free, e.g. price 3 and discount 5
        // give -2, which is raised to 1.
        int rp = price - discount;

        if (price > 0 && rp <= 0)
        {
          rp = 1;
        }

        // A treasure trinket is taken while a slot is free, else it replaces a held one.
        if (app.model.bumboEvent.GetType().ToString() == "TreasureStartEvent" && app.model.characterSheet.trinkets.Count < 4) {
          Acquire();
        }
        else if (app.model.bumboEvent.GetType().ToString() == "TreasureStartEvent") {
          app.model.trinketReward = trinket.trinketName;
          app.controller.eventsController.SetEvent (new TrinketReplaceEvent ());

        }
        else if (app.view.gamblingView != null && app.model.bumboEvent.GetType().ToString() == "GamblingEvent") {
          // A purchase needs enough coins plus either a free slot or a Prick, since Acquire sends
          // a Prick to spell modification instead of a slot.
          if (app.model.characterSheet.coins >= rp && (app.model.characterSheet.trinkets.Count < 4 || trinket.Category == TrinketElement.TrinketCategory.Prick) && (app.model.bumboEvent.GetType().ToString() != "SpellModifyEvent")) {
            if (app.view.gamblingView != null && app.model.bumboEvent.GetType().ToString() == "GamblingEvent") {

              // Shop clicks only count while gamblingModel.cameraAt is 2; otherwise nothing is
              // charged or taken.
              if (app.model.gamblingModel.cameraAt != 2)
              {
                return;
              }

              // The shop slot is emptied before Acquire runs, so the shop state that Acquire saves
              // no longer holds this pickup.
              app.view.gamblingView.shopRegisterView.Pay(rp);
              app.view.gamblingView.shop.SetPickup(null, shopIndex);
              app.controller.ModifyCoins(-rp);
              Acquire();
            }
          }
          else if (app.model.bumboEvent.GetType().ToString() != "SpellModifyEvent" && app.model.characterSheet.coins >= rp && app.model.characterSheet.trinkets.Count >= 4) {

            // With all four slots full, the coins are still taken, but the trinket becomes the
            // reward for TrinketReplaceEvent instead of being added.
            if (app.view.gamblingView != null && app.model.bumboEvent.GetType().ToString() != "TreasureStartEvent") {

              if (app.model.gamblingModel.cameraAt != 2)
              {
                return;
              }

              app.view.gamblingView.shopRegisterView.Pay(rp);
              app.model.gamblingModel.trinketReward = trinket.trinketName;
              HopAndDisappear();
            }

              app.controller.ModifyCoins(-rp);

            if (app.view.gamblingView == null) {
              app.model.trinketReward = trinket.trinketName;
            } else if (app.model.gamblingModel.cameraAt == 2) {
              app.view.gamblingView.shop.SetPickup(null, shopIndex);
            }
            app.controller.eventsController.SetEvent (new TrinketReplaceEvent ());
          }
        }
      }
    }

  public bool clickable = false;

  public void SetClickable(bool _clickable) {
    clickable = _clickable;
  }


  public void Acquire() {

    // The collider is turned off first so a second click cannot acquire the same pickup again.
    GetComponent<BoxCollider>().enabled = false;
		print("Acquiring");
		if (app.model.bumboEvent.GetType().ToString() != "GamblingEvent") {
			app.model.characterSheet.trinkets.Add(trinket);
			app.controller.UpdateTrinkets();
			print("not gambling event");
		} else {
			print("is gambling event");
			if(trinket.Category != TrinketElement.TrinketCategory.Prick) {
				app.model.characterSheet.trinkets.Add(trinket);
				app.controller.UpdateTrinkets();
        app.controller.gamblingController.SaveShopState();
				print(trinket.trinketName + " is not prick");
			}else{
				// A Prick is parked in gamblingModel for the SpellModifyEvent and never enters the
				// trinket list, so it uses no slot.
				app.model.gamblingModel.prick = (PrickTrinket)trinket;
				app.controller.eventsController.SetEvent(new SpellModifyEvent());
				print("is prick");
			}
			app.view.gamblingView.shopClerkView.Wave();
		}

		if (removePickup) {
			HopAndDisappear();
		}
        app.Notify("acquire.spell", this);
    }

    public void Disappear() {
      // Squash, stretch, then flatten to zero height over 0.375 s in total before destroying the
      // object.
      Sequence s = DOTween.Sequence();
      s.Append(transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 0.15f).SetEase(Ease.InOutQuad));
      s.Append(transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 0.15f).SetEase(Ease.InOutQuad));
      s.Append(transform.DOScale(new Vector3(1.5f, 0, 1.5f), 0.075f).SetEase(Ease.OutQuad));
      s.AppendCallback(() => {
        Destroy(gameObject);

      });
    }

    public void HopAndDisappear() {
      Sequence s = DOTween.Sequence();
      s.Append(transform.DOScale(new Vector3(1.25f, 0.8f, 1.25f), 0.15f).SetEase(Ease.InOutQuad));
      s.Append(transform.DOScale(new Vector3(0.8f, 1.25f, 0.8f), 0.15f).SetEase(Ease.InOutQuad));

      // Inserted at 0.225 s, so the 0.5 unit lift overlaps the second half of the stretch.
      s.Insert(0.225f, transform.DOMove(transform.position + new Vector3(0, 0.5f, 0), 0.15f).SetEase(Ease.OutQuad));
      s.Append(transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.InOutQuad));
      // The target is computed when the sequence is built, so this brings the pickup back down to
      // where it started.
      s.Append(transform.DOMove(transform.position + new Vector3(0, 0.0f, 0), 0.15f).SetEase(Ease.InQuad));

      s.Append(transform.DOScale(new Vector3(1.5f, 0, 1.5f), 0.075f).SetEase(Ease.OutQuad));
      // Destruction comes at the end of the 0.675 s sequence, after the final flatten.
      s.AppendCallback(() => {
        Destroy(gameObject);

      });
    }

    public TrinketName SetTrinket(int _price = 0) {
      // Picks any entry of validTrinkets at random; the int overload of Random.Range excludes its
      // upper bound, so every index is valid.
      TrinketName t = SetTrinket(RandomTrinket(), _price);
      return t;
    }

    private void SetMaterials() {
		Material trinketIcon = new Material(app.model.trinketModel.Icon(trinket.Category, true)[trinket.texturePage]);
		trinketIcon.SetTextureOffset("_MainTex", trinket.IconPosition);
		Material[] mats = trinketHolderObject.GetComponent<MeshRenderer>().materials;
		// Slot 2 gets a new material showing the trinket's icon tile. Slot 3 shifts along x by
		// (category value - 1) * 0.2, e.g. a value of 3 gives 0.4. Renderer.materials hands back a
		// copy, so the edited array must be assigned back.
		mats[2] = trinketIcon;
		mats[3].SetTextureOffset("_MainTex", new Vector2(((int)trinket.Category - 1) * 0.2f, 0));
		trinketHolderObject.GetComponent<MeshRenderer>().materials = mats;
    }

    /// <summary>
    /// Shows a trinket from the given model without making it buyable: the collider is off and
    /// price is left as it was. The name text still comes from app.model.trinketModel.
    /// </summary>
    public TrinketName SetTrinket(TrinketName _trinket_name, TrinketModel _trinket_model) {
      removePickup = false;
    	GetComponent<BoxCollider> ().enabled = false;
      trinket = _trinket_model.trinkets[_trinket_name];
      trinketName.text = app.model.trinketModel.trinketKA[_trinket_name];
      trinketDescription.text = trinket.Name;
	  Material trinketIcon = new Material(_trinket_model.Icon(trinket.Category, true)[trinket.texturePage]);
	  trinketIcon.SetTextureOffset("_MainTex", trinket.IconPosition);
	  Material[] mats = trinketHolderObject.GetComponent<MeshRenderer>().materials;
	  mats[2] = trinketIcon;
	  mats[3].SetTextureOffset("_MainTex", new Vector2(((int)trinket.Category - 1) * 0.2f, 0));
	  trinketHolderObject.GetComponent<MeshRenderer>().materials = mats;
      // The uses counter stays visible only for Use trinkets; nothing here turns it back on.
      if (trinket.Category != TrinketElement.TrinketCategory.Use) {
        trinketUses.gameObject.SetActive(false);

        trinketUsesObject.SetActive(false);
      }

      return trinket.trinketName;
    }

    /// <summary>
    /// The buyable form: it stores the price and enables the collider that OnMouseDown needs.
    /// </summary>
    public TrinketName SetTrinket(TrinketName _trinket_name, int _price = 0) {
      removePickup = false;
      price = _price;
      GetComponent<BoxCollider> ().enabled = true;
      trinket = app.model.trinketModel.trinkets [_trinket_name];
      trinketName.text = app.model.trinketModel.trinketKA[_trinket_name];
      trinketDescription.text = trinket.Name;

      SetMaterials();

      if (trinket.Category != TrinketElement.TrinketCategory.Use) {
        trinketUses.gameObject.SetActive(false);
        trinketUsesObject.SetActive(false);
      }

      return trinket.trinketName;
    }

    public TrinketName SetTrinket(List<TrinketName> _not_trinket, int _price = 0) {
      removePickup = false;
      TrinketName t = SetTrinket(RandomTrinket(_not_trinket), _price);
      return t;
    }

    private TrinketName RandomTrinket() {
      return app.model.trinketModel.validTrinkets[Random.Range(0, app.model.trinketModel.validTrinkets.Count)];
    }

    private TrinketName RandomTrinket(List<TrinketName> _not_trinket) {

      // Candidates are the validTrinkets entries from index 1 onward that are not in _not_trinket,
      // found by a linear scan of that list for each one.
      List<TrinketName> vt = new List<TrinketName>();

      for (int j = 1; j < app.model.trinketModel.validTrinkets.Count; j++) {
        bool contains = false;
        for (int i = 0; i < _not_trinket.Count; i++) {
          if (_not_trinket[i] == app.model.trinketModel.validTrinkets[j]) {
            contains = true;
            break;
          }
        }

        if (!contains) {
          vt.Add(app.model.trinketModel.validTrinkets[j]);
        }
      }

      if (vt.Count > 0) {
        int index = UnityEngine.Random.Range(0, vt.Count);
        return vt[index];
      }

      // When every candidate is excluded, it falls back to the whole valid list, so an excluded
      // trinket can still be returned.
      return app.model.trinketModel.validTrinkets[Random.Range(0, app.model.trinketModel.validTrinkets.Count)];
    }

    public void SetLocation(PickupLocation _location) {
      room = _location;
    }

    public void SetPrice(int _price) {
      price = _price;
    }

    public void ReducePrice(int _sale) {
      discount = _sale;
    }

    public void UpdatePriceTag(ItemPriceView _price_tag) {

      // The same rule as OnMouseDown, so the tag shows exactly what a click will charge.
      int rp = price - discount;

      if (price > 0 && rp <= 0) {
        rp = 1;
      }

      _price_tag.SetPrice(rp);
    }

    /// <summary>
    /// The slot in the gambling shop that is cleared with SetPickup(null, shopIndex) once this
    /// trinket is bought.
    /// </summary>
    public int shopIndex;
}
