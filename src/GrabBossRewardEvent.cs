/*
 * Ends a floor after the boss reward is taken. Execute makes every trinket pickup in the scene hop
 * away, resets spell, room and round modifiers, refreshes stats, and then calls EndFloor after a
 * one-second DOTween delay. EndFloor closes the chapter, makes sure a loading controller exists,
 * and picks the next scene: an ending on floor 5, a one-time unlock cutscene on floors 2 to 4, or
 * otherwise the gambling scene. Before any scene other than gambling loads, the character sheet
 * and app objects are destroyed.
 */
using DG.Tweening;
using UnityEngine;

public class GrabBossRewardEvent : BumboEvent
{

    public GrabBossRewardEvent() : base() { }

    public override void Execute()
    {
        TrinketPickupView[] pieces = Object.FindObjectsOfType<TrinketPickupView>();
        foreach(TrinketPickupView piece in pieces)
        {
            piece.HopAndDisappear();
        }
        app.controller.ResetSpellModifiers();
        app.model.characterSheet.bumboRoomModifiers.Reset();
        app.model.characterSheet.bumboRoundModifiers.Reset();
        app.controller.ResetRoundModifierObjects();
        app.controller.ResetRoomModifierObjects();
        app.controller.UpdateStats();
        // EndFloor runs one second later, after the pickups have started hopping away.
        Sequence s = DOTween.Sequence();
        s.AppendInterval(1).AppendCallback(() =>
        {
            EndFloor();
        });
    }

    public void EndFloor()
    {
        app.controller.trinketController.EndChapter();
        if(app.controller.loadingController == null)
        {
            // Built from the Resources prefab only when no loading controller exists yet;
            // otherwise the existing one is reused.
            app.controller.loadingController = GameObject.Instantiate(Resources.Load("Loading") as GameObject).GetComponent<LoadingController>();
        }
        Progression p = app.model.progression;

        //End chapter
        app.controller.FinishFloor();
        app.controller.loadingController.gameObject.SetActive(true);
        LoadingController l = app.controller.loadingController;
        // Moved to the scene root so that destroying the app object below cannot take the loading
        // controller with it, whatever it was parented to.
        l.transform.parent = null;
        string scene = "cutscene_mini_credits";

        //Final Floor is a special case
        if (app.model.characterSheet.currentFloor == 5)
        {
            p.wins++;
            scene = "cutscene_ending_mom";

            //Increment the count of normal runs
            if(app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheBrave)
            {
                p.braveWins++;
            }
            else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble)
            {
                p.nimbleWins++;
            }
            else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout)
            {
                p.stoutWins++;
            }
            else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird)
            {
                p.weirdWins++;
            }
            else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead)
            {
                p.deadWins++;
            }
            else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
            {
                p.emptyWins++;
            }

            //check for the end true ending
            bool end = true;
            // The final ending needs every unlock from index 0 to 30 set. For example, if
            // unlocks[12] is false, the loop breaks with end false and the mom ending stays.
            for(int i = 0; i < 31;i++)
            {
                if (!p.unlocks[i])
                {
                    scene = "cutscene_ending_mom";
                    end = false;
                    break;
                }
            }
            if (end)
            {
                scene = "cutscene_ending_final";
            }

            ProgressionController.SaveProgression(p);
            Object.Destroy(app.model.characterSheet.gameObject);
            Object.Destroy(app.gameObject);
            l.loadScene(scene);
            return;
        }
        else if (app.model.characterSheet.currentFloor == 2 && p.unlocks[0] == false)
        {
            // The first clear of floor 2 sets two unlock flags together and saves them.
            p.unlocks[0] = true;
            p.unlocks[3] = true;
            ProgressionController.SaveProgression(p);
            scene = "cutscene_ending_nimble_unlock";
        }
        else if (app.model.characterSheet.currentFloor == 3 && p.unlocks[1] == false)
        {
            if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble)
            {
                p.unlocks[1] = true;
                p.unlocks[4] = true;
                ProgressionController.SaveProgression(p);
                scene = "cutscene_ending_stout_unlock";
            }
        }
        else if (app.model.characterSheet.currentFloor == 4 && p.unlocks[2] == false)
        {
            if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout)
            {
                p.unlocks[2] = true;
                ProgressionController.SaveProgression(p);
                scene = "cutscene_ending_weird_unlock";
            }
        }
        else if (app.model.characterSheet.currentFloor == 4 && p.unlocks[5] == false)
        {
            if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird)
            {
                p.unlocks[5] = true;
                ProgressionController.SaveProgression(p);
                scene = "cutscene_ending_basement";
            }
        }
        else
        {
            // Gambling loads without saving, and without destroying the character sheet and app
            // objects, so they stay alive.
            l.loadScene("gambling");
            return;
        }
        Object.Destroy(app.model.characterSheet.gameObject);
        Object.Destroy(app.gameObject);
        l.loadScene(scene);
    }
}
