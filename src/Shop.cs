/*
 * Stocks a four-slot shop. Most characters get up to three different needles drawn from a pool of
 * those that fit their spells. The Eden type gets three random trinkets instead, and the fourth
 * slot always sells a heart. After stocking, Init tags the first three pickups with their slot
 * index and saves the shop state. UpdatePrices then pushes a trinket-based discount to each filled
 * slot.
 */
using UnityEngine;

public class Shop : BumboElement
{
	/// <summary>
	/// Each of the four slots pairs a shown holder, a private pickup object and a price tag. Slot n
	/// maps to index n - 1 in SetPickup, GetPickup and shopIndex.
	/// </summary>
	public GameObject item1;
	GameObject item1Pickup;
	public ItemPriceView item1Price;
	public GameObject item2;
	GameObject item2Pickup;
	public ItemPriceView item2Price;
	public GameObject item3;
	GameObject item3Pickup;
	public ItemPriceView item3Price;
	public GameObject item4;
	GameObject item4Pickup;
	public ItemPriceView item4Price;

	/// <summary>
	/// Filled fresh by each Init and drained by AddNeedle, so each needle appears at most once per
	/// stocking.
	/// </summary>
	System.Collections.Generic.List<TrinketName> needles;
	System.Collections.Generic.List<TrinketName> notTrinket = new System.Collections.Generic.List<TrinketName>();
	TrinketModel trinketModel;

	// Use this for initialization
	void Start()
	{

		Init();

	}

	public void SetPickup( GameObject _pickup, int _index )
	{
		// An index outside 0 to 3 leaves every slot unchanged.
		switch( _index )
		{
			case 0:
				item1Pickup = _pickup;
				break;
			case 1:
				item2Pickup = _pickup;
				break;
			case 2:
				item3Pickup = _pickup;
				break;
			case 3:
				item4Pickup = _pickup;
				break;
		}
	}

	public GameObject GetPickup( int _index )
	{
		switch( _index )
		{
			case 0:
				return item1Pickup;
			case 1:
				return item2Pickup;
			case 2:
				return item3Pickup;
			case 3:
				return item4Pickup;
		}

		// Also reached for any index outside 0 to 3. A slot that was never stocked returns null
		// too.
		return null;
	}

	public void Init()
	{
		needles = new System.Collections.Generic.List<TrinketName>();

		if( app.model.characterSheet.bumboType != CharacterSheet.BumboType.Eden )
		{
			// Add needles to a list
			AddManaPrick();
			AddDamagePrick();
			AddChargePrick();
			AddRandomPrick();
			AddShufflePrick( );

			// Add items at random!
			if( needles.Count > 0 )
			{
				item1Pickup = AddNeedle( item1, item1Price );
			}
			if( needles.Count > 0 )
			{
				item2Pickup = AddNeedle( item2, item2Price );
			}
			if( needles.Count > 0 )
			{
				item3Pickup = AddNeedle( item3, item3Price );
			}
		}
		else
		{
			trinketModel = gameObject.AddComponent<TrinketModel>();
			// Each slot draws independently from validTrinkets and does not remove its pick,
			// unlike the needle pool.
			item1Pickup = AddTrinket( item1, item1Price );
			item2Pickup = AddTrinket( item2, item2Price );
			item3Pickup = AddTrinket( item3, item3Price );
		}

		item4Pickup = AddHeart( item4, item4Price );

		// The heart slot gets no shopIndex, and a slot left empty when the pool ran out is
		// skipped.
		if( null != item1Pickup ) item1Pickup.GetComponent<TrinketPickupView>().shopIndex = 0;
		if( null != item2Pickup ) item2Pickup.GetComponent<TrinketPickupView>().shopIndex = 1;
		if( null != item3Pickup ) item3Pickup.GetComponent<TrinketPickupView>().shopIndex = 2;

		// This is called last so the saved state includes every pickup just placed.
		FindObjectOfType<GamblingController>().SaveShopState();
	}

	// Add various needles
	void AddManaPrick()
	{
		// Check to see if any spells are more than 2 mana - can't heal out of combat!
		for( short i = 0; i < app.model.characterSheet.spells.Count; ++i )
		{
			// The method stops at the first spell with an entry above 2, so it adds at most one
			// ManaPrick.
			for( int j = 0; j < 6; ++j )
			{
				if( app.model.characterSheet.spells[i].Cost[j] > 2 )
				{
					needles.Add( TrinketName.ManaPrick );
					return;
				}
			}
		}
	}

	void AddDamagePrick()
	{
		// Don't even bother if no damage spells
		for( short i = 0; i < app.model.characterSheet.spells.Count; ++i )
		{
			if( app.model.characterSheet.spells[i].Category == SpellElement.SpellCategory.Attack )
			{
				needles.Add( TrinketName.DamagePrick );
				return;
			}
		}
	}

	void AddChargePrick()
	{
		for( short i = 0; i < app.model.characterSheet.spells.Count; ++i )
		{
			// A use spell with no charge left to reduce does not count.
			if( app.model.characterSheet.spells[i].Category == SpellElement.SpellCategory.Use && app.model.characterSheet.spells[i].requiredCharge > 0 )
			{
				needles.Add( TrinketName.ChargePrick );
				return;
			}
		}
	}


	void AddRandomPrick()
	{
		needles.Add( TrinketName.RandomPrick );
	}

	void AddShufflePrick( )
	{
		for( short i = 0; i < app.model.characterSheet.spells.Count; ++i )
		{
			// A single spell that is not a use spell is enough to offer a cost reroll.
			if( app.model.characterSheet.spells[i].Category != SpellElement.SpellCategory.Use )
			{
				needles.Add( TrinketName.ShufflePrick );
				return;
			}
		}
	}

	GameObject AddTrinket( GameObject _item, ItemPriceView _price )
	{
		// Spawn trinket to sell (adjust icon)
		int rand = Random.Range( 0, app.model.trinketModel.validTrinkets.Count );

		TrinketName randTrinket = app.model.trinketModel.validTrinkets[rand];

		notTrinket.Add( randTrinket );

		_item.SetActive( true );

		// The new pickup is parented to the slot holder at zero local position and rotation, then
		// scaled to 1.05.
		GameObject temp = (GameObject)GameObject.Instantiate( Resources.Load( "Pickups/Trinket Pickup" ) );

		temp.transform.parent = _item.transform;
		temp.transform.localPosition = Vector3.zero;

		temp.transform.localRotation = Quaternion.Euler( Vector3.zero );

		temp.transform.localScale = new Vector3( 1.05f, 1.05f, 1.05f );

		TrinketPickupView tView = temp.GetComponent<TrinketPickupView>();
		tView.SetLocation( PickupLocation.Store );

		// Every trinket is priced at a flat 7, and the same value goes to the pickup and the price
		// tag.
		int cost = 7;

		tView.SetTrinket( randTrinket, cost );

		_price.SetPrice( cost );

		tView.removePickup = true;
		tView.clickable = true;

		return temp;
	}

	GameObject AddNeedle( GameObject _item, ItemPriceView _price )
	{

		// Spawn trinket to sell (adjust icon)
		int rand = Random.Range( 0, needles.Count );

		TrinketName randTrinket = needles[rand];
		// Removing the drawn entry keeps the next slots from offering the same needle.
		needles.RemoveAt( rand );

		_item.SetActive( true );

		GameObject temp = (GameObject)GameObject.Instantiate( Resources.Load( "Pickups/Trinket Pickup" ) );

		temp.transform.parent = _item.transform;
		temp.transform.localPosition = Vector3.zero;

		temp.transform.localRotation = Quaternion.Euler( Vector3.zero );

		temp.transform.localScale = new Vector3( 1.05f, 1.05f, 1.05f );

		TrinketPickupView tView = temp.GetComponent<TrinketPickupView>();
		tView.SetLocation( PickupLocation.Store );

		// Add needle
		int cost = 5;

		switch( randTrinket )
		{
			case TrinketName.ManaPrick:
				cost = 5;
				break;
			case TrinketName.DamagePrick:
				cost = 4;
				break;
			case TrinketName.ChargePrick:
				cost = 4;
				break;
			case TrinketName.ShufflePrick:
				cost = 2; // Lowest cost since it's least useful
				break;
		}
		tView.SetTrinket( randTrinket, cost );

		_price.SetPrice( cost );

		tView.removePickup = true;
		tView.clickable = true;

		return temp;
	}

	GameObject AddHeart( GameObject _item, ItemPriceView _price )
	{
		// Spawn heart to sell (adjust icon)
		_item.SetActive( true );

		GameObject temp = (GameObject)GameObject.Instantiate( Resources.Load( "Pickups/Heart Pickup" ) );

		temp.transform.parent = _item.transform;
		temp.transform.localPosition = Vector3.zero;

		temp.transform.localRotation = Quaternion.Euler( Vector3.zero );

		// Progression is loaded on each heart stocking. The heart costs 3 once UpgradedHearts is
		// unlocked, and 1 otherwise.
		Progression progression = ProgressionController.LoadProgression();
		int cost = 1;
		if( progression.unlocks[(int)UnlockName.UpgradedHearts] )
		{
			cost = 3;
		}
		else
		{
			cost = 1;
		}
		HeartPickupView tView = temp.GetComponent<HeartPickupView>();
		tView.Init( cost );

		_price.SetPrice( cost );

		tView.clickable = true;

		return temp;
	}

	public void UpdatePrices()
	{

		// Each SteamSale trinket owned adds 2, so owning two gives a discount of 4. The full total
		// is sent on every call.
		int discount = 0;
		for( int i = 0; i < app.model.characterSheet.trinkets.Count; ++i )
		{
			if( app.model.characterSheet.trinkets[i].trinketName == TrinketName.SteamSale )
			{
				discount += 2;
			}
		}

		if( item1Pickup != null )
		{
			// SendMessage uses its default of requiring a receiver, so each pickup needs
			// ReducePrice and UpdatePriceTag handlers. Otherwise Unity logs an error.
			item1Pickup.SendMessage( "ReducePrice", discount );
			item1Pickup.SendMessage( "UpdatePriceTag", item1Price );
		}
		if( item2Pickup != null )
		{
			item2Pickup.SendMessage( "ReducePrice", discount );
			item2Pickup.SendMessage( "UpdatePriceTag", item2Price );
		}
		if( item3Pickup != null )
		{
			item3Pickup.SendMessage( "ReducePrice", discount );
			item3Pickup.SendMessage( "UpdatePriceTag", item3Price );
		}
		if( item4Pickup != null )
		{
			item4Pickup.SendMessage( "ReducePrice", discount );
			item4Pickup.SendMessage( "UpdatePriceTag", item4Price );
		}
	}
}
