/*
 * Keeps six heart slots on the HeartsView in step with the character sheet: normal hearts fill the
 * first slots up to the base hit points, and soul hearts follow them. modifyHealth is the path for
 * damage and healing; it edits the sheet, then redraws through UpdateHearts and refreshes stats.
 * Init reads maxHealth from the sheet and draws the hearts, and addHeart and addSoulHeart rely on
 * that maxHealth.
 */
using UnityEngine;
using System.Collections.Generic;

public class HealthController : BumboElement {
    
    public float maxHealth = 6f;
	public List<GameObject> soulHearts = new List<GameObject>();

	void Start(){

	}

	public void Init(){
		soulHearts.Clear();
		maxHealth = app.model.characterSheet.getHitPoints();
		SetHearts((int)maxHealth);
	}

	public void SetHearts(int _hearts){
		print ("setting hearts " + _hearts);
		// Only the first _hearts of the six slots are switched on here; UpdateHearts then sets
		// each slot again from the model.
		for(int i = 0; i < 6; i++){
			GetComponent<HeartsView>().heart[i].SetActive(i < _hearts);
		}
		UpdateHearts();
	}

	void Update(){
		
	}

    //Updates the UI based on bumbo's health status.
    public void UpdateHearts()
    {
        float bumboHits = app.model.characterSheet.bumboBaseInfo.hitPoints; //Bumbo's base hits.
        // Fractional health gives a partly filled heart: with 2.5 current health, slot 2 gets 0.5
        // and slot 3 gets 0.
        float bumboCurrHealth = app.model.characterSheet.hitPoints; //Bumbo's current health.
        float bumboSoulHearts = app.model.characterSheet.soulHearts; //Total soul hearts bumbo will have.
        print("I am updating hearts, Morgan.  Things are gonna be fine.");
        //Loop through regular hearts
        for (int i = 0; i < 6; i++)
        {
            //If i is less than how many regular hearts bumbo has
            if(i < bumboHits)
            {
                //Decide how full this individual heart will be
                float remainder = Mathf.Clamp(bumboCurrHealth - i, 0, 1);
                print("The remainder is " + remainder + ".  You are doing great!");

                GetComponent<HeartsView>().heart[i].SetActive(true);
                GetComponent<HeartsView>().heart[i].GetComponent<HeartController>().setHeart();

                gameObject.GetComponent<HeartsView>().heart[i].GetComponent<HeartController>().updateHealth(remainder);
            }
            //Next, do the same for soul hearts (soul hearts come imediately after the normal hearts)
            else if (i < bumboHits + bumboSoulHearts)
            {
                // Counts down from the top of the soul range: with 3 base hits and 1.5 soul
                // hearts, slot 3 gets 1 and slot 4 gets 0.5.
                float remainder = Mathf.Clamp((bumboHits + bumboSoulHearts - i), 0, 1);
                print("The soul remainder is " + remainder + ".  You are doing fantastic!");

                GetComponent<HeartsView>().heart[i].SetActive(true);
                GetComponent<HeartsView>().heart[i].GetComponent<HeartController>().setSoul();

                gameObject.GetComponent<HeartsView>().heart[i].GetComponent<HeartController>().updateHealth(remainder);
            } else
            {
                GetComponent<HeartsView>().heart[i].SetActive(false);
            }

        }
    }
    public void shakeHearts()
    {
        for(int i = 0; i < 16; i++)
        {
            GetComponent<HeartsView>().heart[i].GetComponent<HeartController>().addToSwing();
        }
    }

    // Update health API
    public void modifyHealth(float _health_modifier, float _soul_modifier = 0f)
    {
        // Trinkets see the raw modifier before any of the clamping below.
        app.controller.trinketController.HealthChange(_health_modifier);
        app.model.characterSheet.soulHearts += _soul_modifier;
        // Caps soul hearts so that base hearts plus soul hearts fit the six slots.
        if(app.model.characterSheet.bumboBaseInfo.hitPoints + app.model.characterSheet.soulHearts > 6)
        {
            app.model.characterSheet.soulHearts = 6 - app.model.characterSheet.bumboBaseInfo.hitPoints;
        }

        // Damage drains soul hearts first, and any excess flows into hit points below. For
        // example, 3 hit points, 1 soul heart and a modifier of -2 leave soul at -1, so hit points
        // drop to 2 and soul resets to 0.
        if (_health_modifier < 0)
        {
            app.model.characterSheet.soulHearts += _health_modifier;
            _health_modifier = 0;
        } else
        {
            app.model.characterSheet.hitPoints += _health_modifier;
        }
        if (app.model.characterSheet.soulHearts < 0)
        {
            app.model.characterSheet.hitPoints += app.model.characterSheet.soulHearts;
            app.model.characterSheet.soulHearts = 0;
        }

        // Healing never raises hit points past the base maximum.
        if (app.model.characterSheet.hitPoints > app.model.characterSheet.bumboBaseInfo.hitPoints)
            app.model.characterSheet.hitPoints = app.model.characterSheet.bumboBaseInfo.hitPoints;

        if (app.model.characterSheet.hitPoints < 0)
            app.model.characterSheet.hitPoints = 0;

        UpdateHearts();
        app.controller.UpdateStats();
    }

    public void addHeart()
    {
        //If Bumbo not at max health
        if (maxHealth + app.model.characterSheet.soulHearts < 5.5)
        {
            // Adds a normal heart in the slot after the last filled one, then raises both
            // maxHealth and current hit points by one.
            GetComponent<HeartsView>().heart[Mathf.CeilToInt(maxHealth + app.model.characterSheet.soulHearts - 1)].SetActive(true);
            GetComponent<HeartsView>().heart[Mathf.CeilToInt(maxHealth + app.model.characterSheet.soulHearts - 1)].GetComponent<HeartController>().setHeart();
            maxHealth += 1;
            app.model.characterSheet.hitPoints += 1;
        }

        UpdateHearts();
    }

    public void addSoulHeart()
    {
		soulHearts.Clear();
        // Rebuilds the soul heart list from the slot after the normal hearts up to slot six at
        // most. A fractional total such as 3.5 with maxHealth 3 still includes slot 3.
        for (int i = (int)maxHealth; i < Mathf.Clamp(maxHealth + app.model.characterSheet.soulHearts, 0, 6); i++)
        {
            GetComponent<HeartsView>().heart[i].SetActive(true);
            GetComponent<HeartsView>().heart[i].GetComponent<HeartController>().setSoul();
			soulHearts.Add(GetComponent<HeartsView>().heart[i]);
        }
    }
}
