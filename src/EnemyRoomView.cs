/*
 * Drives the room's lighting by tweening three groups of lights (room, enemy and choose) to the
 * intensities a scheme asks for. ChangeLight does the work: it records the scheme, captures each
 * light's starting intensity on first use, and builds one DOTween sequence whose tweens all start
 * at time zero. That sequence is kept in animationSequence so a later call can complete it.
 * EnemyLight, CurseLight and DarknessLight wrap ChangeLight. The last two switch instantly to a
 * temporary scheme and, through effectSequence, fade back to the scheme that was active before.
 * The current map room in app.model and the decoration view also shape the result.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class EnemyRoomView : BumboElement
{
    public Light[] roomLight;
    public Light[] enemyLight;
    public FlashlightLightView spencersLight;
    public Light[] chooseLight;

    /// <summary>
    /// Baseline intensities filled by Init, index-aligned with roomLight; ChangeLight scales these
    /// stored values, not the lights' live ones, because it overwrites the live values.
    /// </summary>
    [HideInInspector]
    public List<float> roomLightIntensity;
    [HideInInspector]
    public List<float> enemyLightIntensity;
    [HideInInspector]
    public List<float> chooseLightIntensity;

    public DoorView doorNorth;
    public DoorView doorEast;
    public DoorView doorWest;

    public CoinDecorationView[] coinDecoration;

    public DecorationView decorationView;

    private Sequence animationSequence;
    private Sequence effectSequence;

    /// <summary>
    /// Last scheme passed to ChangeLight; CurseLight and DarknessLight read it to know which scheme
    /// to return to.
    /// </summary>
    private RoomLightScheme currentScheme;

    public enum RoomLightScheme
    {
        Default,
        Enemy,
        Choose,
        DisableSpell,
        Effect,
        EndTurn,
        None
    }

  

    void Start()
    {

    }

    /// <summary>
    /// Captures each light's intensity as authored, before any tween touches it, then switches
    /// enemy and choose lights off so only room lights start lit. ChangeLight calls this while
    /// roomLightIntensity is empty, so the capture happens once provided roomLight has at least one
    /// light.
    /// </summary>
    void Init()
    {
        for (short i = 0; i < roomLight.Length; i++)
        {
            roomLightIntensity.Add(roomLight[i].intensity);
        }
        for (short i = 0; i < enemyLight.Length; i++)
        {
            enemyLightIntensity.Add(enemyLight[i].intensity);
            enemyLight[i].intensity = 0;
        }
        for (short i = 0; i < chooseLight.Length; i++)
        {
            chooseLightIntensity.Add(chooseLight[i].intensity);
            chooseLight[i].intensity = 0;
        }
    }

    public void EnemyLight(float _transition_time)
    {
        spencersLight.SetColor(app.model.spencersEnemyColor);
        ChangeLight(RoomLightScheme.Enemy, _transition_time);
    }

    public void CurseLight()
    {
        // Kill(true) completes the running light tween at once, so the lights sit at that scheme's
        // final values before the curse look is applied.
        animationSequence.Kill(true);
        spencersLight.SetColor(app.model.spencersCurseColor);
        // Read before ChangeLight overwrites currentScheme, so the callback below can restore it.
        RoomLightScheme go_back_to = currentScheme;
        // Time 0 makes the switch instant, and the kill flag is false because animationSequence
        // was already completed above.
        ChangeLight(RoomLightScheme.Effect, 0, false);

        effectSequence = DOTween.Sequence();
        // Holds the curse look for 1.25 times enemyAnimationSpeed, then fades back over half of
        // it; with a speed of 0.4 that is 0.5 s held and a 0.2 s fade.
        effectSequence.AppendInterval(app.model.enemyAnimationSpeed * 1.25f).OnComplete(() =>
        {
            ChangeLight(go_back_to, 0.5f * app.model.enemyAnimationSpeed);
        });
    }

    /// <summary>
    /// Same pattern as CurseLight, but with no colour change, the None scheme, and a hold of
    /// exactly one enemyAnimationSpeed.
    /// </summary>
    public void DarknessLight()
    {
        animationSequence.Kill(true);
        RoomLightScheme go_back_to = currentScheme;
        ChangeLight(RoomLightScheme.None, 0, false);

        effectSequence = DOTween.Sequence();
        effectSequence.AppendInterval(app.model.enemyAnimationSpeed * 1f).OnComplete(() =>
        {
            ChangeLight(go_back_to, 0.5f * app.model.enemyAnimationSpeed);
        });
    }

    public void ChangeLight(RoomLightScheme _scheme, float _transition_time, bool _kill_animation = true)
    {
        // Only the Default scheme reports the default light as on to the model.
        app.model.defaultLightOn = _scheme == RoomLightScheme.Default ? true : false;
        currentScheme = _scheme;

        // Each group is either fully on or off. The default multiplier is 1 only for Default, the
        // enemy one for Enemy and Effect, and the choose one only for Choose. DisableSpell,
        // EndTurn and None therefore fade both the enemy and choose lights to zero.
        float defaultMultiplier = _scheme == RoomLightScheme.Default ? 1f : 0;
        float enemyMultiplier = (_scheme == RoomLightScheme.Enemy || _scheme == RoomLightScheme.Effect) && _scheme != RoomLightScheme.DisableSpell ? 1f : 0;
        float chooseMultiplier = _scheme == RoomLightScheme.Choose ? 1f : 0;

        // Completing the previous tweens jumps the lights to their old targets first, so the new
        // tweens start from settled values.
        if (_kill_animation)
        {
            effectSequence.Kill(true);
            animationSequence.Kill(true);
        }
        
        var sequence = DOTween.Sequence();

        // The baselines are taken the first time the lighting changes, not in Start.
        if (roomLightIntensity.Count == 0)
        {
            Init();
        }

        // EndTurn sets fixed intensities, 1.3 and 0.2, on the first two room lights only, so it
        // needs at least two; any further room lights keep their current values.
        if (_scheme == RoomLightScheme.EndTurn)
        {
            roomLight[0].gameObject.SetActive(true);
            roomLight[1].gameObject.SetActive(true);
            sequence.Insert(0f, roomLight[0].DOIntensity(1.3f, _transition_time));
            sequence.Insert(0f, roomLight[1].DOIntensity(0.2f, _transition_time));

        }
        else
        {
            for (short i = 0; i < roomLight.Length; i++)
            {
                // Lights are re-enabled before tweening, so a light switched off elsewhere still
                // shows the new intensity.
                roomLight[i].gameObject.SetActive(true);
                // The room is looked up in mapModel.rooms at currentRoom; only enemy, start, boss,
                // bone game, reward and coin rooms count.
                var show_light = app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y].roomType == MapRoom.RoomType.EnemyEncounter
                || app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y].roomType == MapRoom.RoomType.Start
                || app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y].roomType == MapRoom.RoomType.Boss
                || app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y].roomType == MapRoom.RoomType.BoneGame
                || app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y].roomType == MapRoom.RoomType.Reward 
                || app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y].roomType == MapRoom.RoomType.Coin;

                // Light 0 fades out in a cleared room or in any room of another type, whatever the
                // scheme. Otherwise it follows the multiplier: with a stored 1.5 in an uncleared
                // enemy room it goes to 1.5 under Default and to 0 under Enemy.
                if (i == 0 && (app.model.mapModel.rooms[app.model.mapModel.currentRoom.x, app.model.mapModel.currentRoom.y].cleared || !show_light))
                {
                    sequence.Insert(0f, roomLight[i].DOIntensity(0f, _transition_time));
                }
                else
                {
                    sequence.Insert(0f, roomLight[i].DOIntensity(roomLightIntensity[i] * defaultMultiplier, _transition_time));
                }
            }

        }

        // Effect dims the decorations and brings enemy lights to 75% of their baseline, except the
        // Light on spencersLight, which gets its full baseline; a baseline of 2 gives 1.5 versus
        // 2.
        if (_scheme == RoomLightScheme.Effect)
        {
            decorationView.DimLights(_transition_time);
            for (short i = 0; i < enemyLight.Length; i++)
            {
                enemyLight[i].gameObject.SetActive(true);
                if (enemyLight[i] != spencersLight.GetComponent<Light>())
                {
                    sequence.Insert(0, enemyLight[i].DOIntensity(enemyLightIntensity[i] * enemyMultiplier * 0.75f, _transition_time));
                }
                else
                {
                    sequence.Insert(0, enemyLight[i].DOIntensity(enemyLightIntensity[i] * enemyMultiplier, _transition_time));
                }
            }
        }
        else
        {
            // The decoration lights are told whether the scheme is None, the one DarknessLight
            // uses.
            decorationView.ShowLights(_scheme == RoomLightScheme.None, _transition_time);
            for (short i = 0; i < enemyLight.Length; i++)
            {
                enemyLight[i].gameObject.SetActive(true);
                sequence.Insert(0, enemyLight[i].DOIntensity(enemyLightIntensity[i] * enemyMultiplier, _transition_time));
            }
        }

        for (short i = 0; i < chooseLight.Length; i++)
        {
            chooseLight[i].gameObject.SetActive(true);
            sequence.Insert(0, chooseLight[i].DOIntensity(chooseLightIntensity[i] * chooseMultiplier, _transition_time));
        }

        // Kept so the next ChangeLight with the kill flag, CurseLight or DarknessLight can
        // complete it.
        animationSequence = sequence;


    }

    public void InitiateRoom()
    {
       
    }
}
