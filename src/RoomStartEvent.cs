/*
 * Prepares the current room on entry and picks what runs next. Execute clears battlefield effects
 * and per-room state and resets modifiers, action points and spells. It then branches on room
 * type: uncleared fight rooms spawn enemies and apply trinket health, treasure and shop rooms
 * toggle their occupied marker, an uncleared bone-game room opens its game, and coin rooms show
 * one random coin decoration. Finally it marks the room and each neighbour behind an open door as
 * seen, refreshes the map, and calls End. NextEvent reads the same room type and cleared flag to
 * choose the follow-up event.
 */
using UnityEngine;
using DG.Tweening;

public class RoomStartEvent : BumboEvent {
    
    /// <summary>
    /// Set by the constructor and again by the treasure, shop and bone-game branches of Execute.
    /// </summary>
    private bool goIdle;

    public RoomStartEvent(bool _go_idle = false) : base() { goIdle = _go_idle; }

    public override void Execute()
    {
        app.model.waitTilAttackIsFinished = false;
        // Each slot gets TimeToDie and is then replaced by an EmptyBFEffect, so the list keeps its
        // length but holds no live effects.
        for(short i = 0; i < app.model.aiModel.battlefieldEffects.Count; i++)
        {
            app.model.aiModel.battlefieldEffects[i].TimeToDie();
            app.model.aiModel.battlefieldEffects[i] = new EmptyBFEffect();
        }
        app.controller.ResetSpellReadyAlerts();
        if(app.model.characterSheet != null) { 
        app.model.characterSheet.bumboRoomModifiers.Reset();
        app.model.characterSheet.bumboRoundModifiers.Reset();
        }
        app.controller.ResetRoundModifierObjects();
        app.controller.ResetRoomModifierObjects();
        app.model.didntTakeDamage = true;
        // True when hit points end in a half. For example, 2.5 % 1 is 0.5, so this is true; 3 % 1
        // is 0, so it is false.
        app.model.startWithHalfHeart = app.model.characterSheet.hitPoints % 1 == 0.5f;
        app.model.needleSpellUses = 0;
        app.model.firstTurn = true;
        app.model.isFogCountering = false;
        app.model.isEnemyCountering = false;
        app.model.counteringFog.Clear();
        // Existing enemies are removed whatever the room type; only uncleared fight rooms create
        // new ones below.
        app.controller.RemoveEnemies();
        app.controller.PrestartRoom();
        app.controller.UpdateStats();
        app.controller.ResetActionPoints();
        app.controller.ResetSpellModifiers();
        app.controller.UpdateSpellDamage();
        for (short i = 0; i < (short)app.model.characterSheet.spells.Count; i++)
        {
            app.view.spells[i].EnableSpell();
        }
        // Every coin decoration is hidden first, so at most one shows, and only in a coin room.
        for (int i = 0; i < app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().coinDecoration.Length; i++)
        {
            app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().coinDecoration[i].gameObject.SetActive(false);
        }
        if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter || app.model.mapModel.currentRoom.roomType==MapRoom.RoomType.Boss || app.model.mapModel.currentRoom.roomType==MapRoom.RoomType.Start)
        {
            if (!app.model.mapModel.currentRoom.cleared)
            {
                app.view.mainCamera.GetComponent<CameraUnsteady>().SetSteady(true,0.25f);
                // enemyEncounters counts first visits only, so re-entering an uncleared room
                // spawns enemies again without raising it.
                if (!app.model.mapModel.currentRoom.visited)
                {
                    app.model.mapModel.enemyEncounters++;
                }
                app.controller.CreateEnemies();
                app.controller.MakeAChampion();
                app.model.aiModel.roomWidth = (short)app.model.mapModel.currentRoom.width;
                app.model.aiModel.roomHeight = (short)app.model.mapModel.currentRoom.depth;
                for (short i = 0; i < app.model.characterSheet.trinkets.Count; i++)
                {
                    // AddToHealth is called twice per trinket, once to test and once for the
                    // amount; only positive amounts change health.
                    if (app.controller.GetTrinket(i).AddToHealth() > 0)
                    {
                        app.view.hearts.GetComponent<HealthController>().modifyHealth(app.controller.GetTrinket(i).AddToHealth());
                    }
                }
            }
        }
        else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Treasure)
        {
            // Non-fight rooms pass false to SetSteady, where fight rooms pass true.
            app.view.mainCamera.GetComponent<CameraUnsteady>().SetSteady(false,0.5f);
            if (!app.model.mapModel.currentRoom.cleared)
            {
                goIdle = true;
                app.view.boxes.treasureRoom.GetComponent<TreasureRoom>().occupied.SetActive(true);
            }
            else
            {
                goIdle = true;
                app.view.boxes.treasureRoom.GetComponent<TreasureRoom>().occupied.SetActive(false);
            }
        }
        else if(app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Shop)
        {
            app.view.mainCamera.GetComponent<CameraUnsteady>().SetSteady(false,0.5f);
            if (!app.model.mapModel.currentRoom.cleared)
            {
                goIdle = true;
                app.view.boxes.shopRoom.GetComponent<ShopRoomView>().occupied.SetActive(true);
            }
            else
            {
                goIdle = true;
                app.view.boxes.shopRoom.GetComponent<ShopRoomView>().occupied.SetActive(false);
            }
        }
        else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.BoneGame)
        {
            app.view.mainCamera.GetComponent<CameraUnsteady>().SetSteady(false,0.5f);
            if (!app.model.mapModel.currentRoom.cleared)
            {
                goIdle = true;
                app.controller.boneGameController.ShowBoneGame();
                app.view.boneGameExitButton.gameObject.SetActive(true);
            }
            else
            {
                goIdle = true;
            }
        }
        else if(app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Coin)
        {
            app.view.mainCamera.GetComponent<CameraUnsteady>().SetSteady(false, 0.5f);
            // The integer Random.Range excludes its upper bound, so n is always a valid index when
            // the array has at least one entry.
            int n = UnityEngine.Random.Range(0,app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().coinDecoration.Length);
            app.view.boxes.enemyRoom3x3.GetComponent<EnemyRoomView>().coinDecoration[n].gameObject.SetActive(true);
        }
        app.controller.StartRoom();
        // visited is set after the branches, so the first-visit test above still sees the old
        // value.
        app.model.mapModel.currentRoom.visited = true;
        app.model.mapModel.currentRoom.seen = true;
        // Each open door reveals its neighbour on the map, using the same x and y offsets as
        // MoveToRoomEvent.
        if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.N])
        {
            app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y + 1].seen = true;
        }
        if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.S])
        {
            app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y - 1].seen = true;
        }
        if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.E])
        {
            app.model.mapModel.rooms[app.model.mapModel.currentRoom.x + 1, app.model.mapModel.currentRoom.y].seen = true;
        }
        if (app.model.mapModel.currentRoom.doors[MapRoom.Direction.W])
        {
            app.model.mapModel.rooms[app.model.mapModel.currentRoom.x - 1, app.model.mapModel.currentRoom.y].seen = true;
        }
        app.view.mapView.UpdateMap();
        // Only uncleared encounter and start rooms wait 0.5 s before End. Boss rooms, and cleared
        // encounter or start rooms, call End at once.
        if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Start)
        {
            if (!app.model.mapModel.currentRoom.cleared)
            {
                Sequence s = DOTween.Sequence();
                s.AppendInterval(0.5f).AppendCallback(() =>
                {
                    End();
                });
            }
            else
            {
                End();
            }
        }
        else
        {
            End();
        }
    }

    public override BumboEvent NextEvent()
    {
        // Treasure rooms pick the start or the chosen event by cleared. Shop and bone-game rooms
        // always start their events, even when cleared.
        if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Treasure)
        {
            if (!app.model.mapModel.currentRoom.cleared)
            {
                return new TreasureStartEvent();
            }
            else
            {
                return new TreasureChosenEvent();
            }
        }
        else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Shop)
        {
            return new ShopStartEvent();
        }
        else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.BoneGame)
        {
            return new BoneGameEvent();
        }
        else if (app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.EnemyEncounter || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Boss || app.model.mapModel.currentRoom.roomType == MapRoom.RoomType.Start)
        {
            if (!app.model.mapModel.currentRoom.cleared)
            {
                // Spells get RoomStart only on the way into an uncleared fight, and this happens
                // here in NextEvent rather than in Execute.
                for(int i = 0; i < app.model.characterSheet.spells.Count; i++)
                {
                    app.model.characterSheet.spells[i].RoomStart();
                }
                return new BoneAtStartEvent();
            }
        }
        // Cleared fight rooms, coin rooms and any other type fall through to idle.
        return new IdleEvent();
    }
}
