/*
 * Moves the camera and the Bumbo prop beside an attacking enemy's column, scoots the other enemies
 * aside, then asks for the attack. prepareForDamage saves the camera and prop transforms on its
 * first call after damage is done and tweens both into place. After the move finishes, or at once
 * if the prop is already in that column, it calls clearAwayFrom. clearAwayFrom triggers scoot
 * animations on the battlefield's enemies and then sends "enemyAttack". doneDoingEnemyDamage
 * tweens everything back and scoots every enemy back, using the saved transforms and the prepared
 * flag.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

// Handles Phase3 Preperation for Attack and performing of attack(bumbo getting hurt)
public class Hurt : BumboElement {

    public GameObject bumboHurt;  // Game Object of the Bumbo-doll-prop which becomes visible in a certain situation in attack phase 3

    /// <summary>
    /// Prop position captured when preparation starts; restored in y and z when damage is done.
    /// </summary>
    private Vector3 bumboPosition;  // Saved bumboHurtPosition
    /// <summary>
    /// Prop position last tweened to. Vector3.zero forces a move, since a real target always has y
    /// 0.101.
    /// </summary>
    private Vector3 lastBumboPosition;  // (if last one is the current one skip making new BumboPosition)
    /// <summary>
    /// Camera transform captured when preparation starts, so repeated prepares keep the first view
    /// to return to.
    /// </summary>
    public Vector3 cameraPosition;
    public Vector3 cameraRotation;

    /// <summary>
    /// True from prepareForDamage until doneDoingEnemyDamage; guards both the save and the restore.
    /// </summary>
    private bool prepared;
    /// <summary>
    /// Count of sideways scoots from the previous clearAwayFrom call.
    /// </summary>
    private int scooted;
    private int[] scoot_trigger = new int[3];


    // Use this for initialization
    void Start () {

        prepared = false;

    }
	
	// Update is called once per frame
	void Update () {
		
	}


    // --------------------------------------- functions ---------------------------------------
    public void resetBumboHurtPosition()
    {

        lastBumboPosition = Vector3.zero;

    }

    public bool isPreparedForDamage()
    {

        return prepared;

    }

    private void doneDoingEnemyDamage()
    {

        if (prepared)
        {

            prepared = false;

            // Returns the camera to its saved view and the prop to its saved height and depth,
            // keeping its current x.
            GetComponent<GodController>().mainCamera.transform.DOMove(cameraPosition, 1.0f);
            GetComponent<GodController>().mainCamera.transform.DORotate(cameraRotation, 1.0f, RotateMode.Fast);
            bumboHurt.transform.DOMove(new Vector3(bumboHurt.transform.position.x, bumboPosition.y, bumboPosition.z), 0.5f);
            bumboHurt.transform.DORotate(Vector3.zero, 1.0f, RotateMode.Fast);

            // Back triggers only fire for enemies in a scooted state, so enemies that never moved
            // are unaffected.
            scootBack(ref app.model.enemies); // Calling all (Babies) back into original position

        }
    }


    public void prepareForDamage(Enemy _enemy, List<BattlefieldPosition> _battlefield)
    {

        int enemyX = _enemy.position.x;

        if (!prepared)
        {

            // Saved only when not already prepared, so a second attacker in the same phase does
            // not overwrite the original view.
            cameraPosition = GetComponent<GodController>().mainCamera.transform.position;
            cameraRotation = GetComponent<GodController>().mainCamera.transform.rotation.eulerAngles;

            bumboPosition = bumboHurt.transform.position;

        }

        prepared = true;

        float waitTime = 0.0f;

        int mapWidth = app.model.mapModel.currentRoom.width;
        // Columns are 1.25 apart and centred on 0. For a width of 5, startX is -2.5, and enemy
        // column 2 gives bumboX 0.
        float startX = (mapWidth - 1) * -0.625f; // Bumbo Position Left from Map
        float bumboX = startX + (enemyX * 1.25f);

        Vector3 bumboPos = new Vector3(bumboX, 0.101f, -4.5f);
        float offset = 1.0f;

        // Integer division: for width 5 the limit is 2, so columns 3 and 4 put the camera on the
        // prop's left and turn it the other way.
        if(enemyX > mapWidth / 2)
        {

            offset = -1.0f;

        }

        // Same column as last time skips the tween and leaves waitTime 0, so clearing starts at
        // once.
        if (lastBumboPosition != bumboPos) // New Bumbo Position ---> Do Move
        {

            GetComponent<GodController>().mainCamera.transform.DOMove(new Vector3(bumboX + offset, 0.65f, -5.15f), 1.0f).SetEase(Ease.InOutQuad);
            GetComponent<GodController>().mainCamera.transform.DORotate(new Vector3(-10.0f, 30.0f * -offset, 0.0f), 1.0f, RotateMode.Fast);

            bumboHurt.transform.DOMove(bumboPos, 1.0f).SetEase(Ease.InOutQuart);
            bumboHurt.transform.DORotate(new Vector3(0.0f, 5.0f * -offset, -4.5f), 1.0f, RotateMode.Fast);

            lastBumboPosition = new Vector3(bumboX, 0.101f, -4.5f);
            // Slightly longer than the 1-second tweens, so clearing starts after they finish.
            waitTime = 1.1f;

        }

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(waitTime);
        seq.AppendCallback(() =>
        {

            clearAwayFrom(_enemy, _battlefield);

        });

    }


    public void clearAwayFrom(Enemy _enemy, List<BattlefieldPosition> _battlefield)
    {

        int enemyX = _enemy.position.x;
        int enemyY = _enemy.position.y;

        int cleared = 0;
        int scootDirectionTriggered = 0;

        ScootDirection dir;

        // Enemies at or right of the map's middle column are scooted left, the rest right.
        if(_enemy.position.x >= app.model.mapModel.mapSize.x / 2)
        {

            dir = ScootDirection.Left;

        }
        else
        {

            dir = ScootDirection.Right;

        }

        // Ground occupants in the attacker's column with a greater y scoot sideways. Air occupants
        // do so at the same y too. Every other animated occupant, including the attacker, gets a
        // Back scoot.
        foreach (BattlefieldPosition position in _battlefield)
        {

            //ground first
            if (position.owner_ground != null && position.owner_ground.transform.GetChild(0).GetComponent<Animator>() != null)
            {

                if (position.owner_ground != _enemy.gameObject)
                {

                    if (position.x == enemyX && position.y > enemyY)
                    {

                        Scoot(position.owner_ground.GetComponent<Enemy>(), dir.ToString());
                        cleared++;

                    }
                    else
                    {

                        Scoot(position.owner_ground.GetComponent<Enemy>(), "Back");
                        scootDirectionTriggered++;

                    }

                }
                else
                {

                    Scoot(position.owner_ground.GetComponent<Enemy>(), "Back");
                    scootDirectionTriggered++;

                }

            }

            //flying next
            if (position.owner_air != null && position.owner_air.transform.GetChild(0).GetComponent<Animator>() != null)
            {

                if (position.owner_air != _enemy.gameObject)
                {

                    if (position.x == enemyX && position.y >= enemyY)
                    {

                        Scoot(position.owner_air.GetComponent<Enemy>(), dir.ToString());
                        cleared++;

                    }
                    else
                    {

                        Scoot(position.owner_air.GetComponent<Enemy>(), "Back");
                        scootDirectionTriggered++;

                    }

                }
                else
                {

                    Scoot(position.owner_air.GetComponent<Enemy>(), "Back");
                    scootDirectionTriggered++;

                }

            }

        }

        float waitTime = 0.0f;
        // Waits if anything scoots sideways now or scooted on the previous call, giving either
        // movement 0.4 s to play before the attack.
        if (cleared > 0 || scooted > 0)
        {

            waitTime = 0.4f;

        }

        scooted = cleared;

        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(waitTime);
        seq.AppendCallback(() =>
        {

            // Unity calls a method named enemyAttack on this GameObject's components.
            SendMessage("enemyAttack");

        });

    }

    public enum ScootDirection
    {

        Left,
        Right,
        Back

    }

    public void Scoot(Enemy _enemy, string _direction)
    {

        // Enemies without an Animator on their first child are skipped.
        if (_enemy.transform.GetChild(0).GetComponent<Animator>() != null)
        {

            bool animTriggerAllowed = false;

            // Sideways scoots start only from Idle or Primed. Back starts only from one of the
            // four scooted states, so repeat or stray requests do nothing.
            if (_direction == "Right" || _direction == "Left")
            {

                animTriggerAllowed = _enemy.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle") || _enemy.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Primed");

            }
            else
            {

                animTriggerAllowed = _enemy.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Scoot Right Idle") || _enemy.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Scoot Left Idle") ||
                    _enemy.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Scoot Right Primed") || _enemy.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Scoot Left Primed");

            }

            if (animTriggerAllowed)
            {

                Sequence seq = DOTween.Sequence();
                seq.AppendCallback(() =>
                {

                    _enemy.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Scoot " + _direction);

                })
                .AppendInterval(0.1f)
                .AppendCallback(() =>
                {

                    // Clearing the trigger after 0.1 s stops an unconsumed trigger from firing
                    // later.
                    _enemy.transform.GetChild(0).GetComponent<Animator>().ResetTrigger("Scoot " + _direction);

                });

            }


        }

    }

    public void scootBack(ref List<Enemy> _enemies)
    {

        for(short i = 0; i < _enemies.Count; i++)
        {

            // Indexes app.model.enemies itself, which is the list passed in from
            // doneDoingEnemyDamage.
            Scoot(app.model.enemies[i], "Back");

        }

    }


}
