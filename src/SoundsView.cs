/*
 * Plays the game's sound effects and character voice lines through two AudioSources on this
 * GameObject. Init must run before any play call. It takes the existing source for effects and
 * adds a second one for voice. It then fills a dictionary of clip lists keyed by SoundName from
 * the inspector lists and calls ImportSounds. ImportSounds looks for numbered .ogg files in a
 * folder under Application.dataPath and starts one coroutine per file, and each coroutine adds its
 * loaded clip to the dictionary. PlaySound picks a random clip from that dictionary. The Bumbo
 * voice methods choose a clip set and a pitch from the character type in app.model.characterSheet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class SoundsView : BumboElement
{

    //SFX

    public enum SoundName
    {
        /// <summary>
        /// ImportSounds casts each number from 0 up to the member count back to SoundName, so
        /// members must keep consecutive default values from zero. Each new member also needs a
        /// file-name entry in ImportSounds, or that lookup throws KeyNotFoundException.
        /// </summary>
        MovePiece, //Moving a puzzle piece
        ComboExplode, //A chain reaction occurring
        ProjectileHit,
        BumboHurt, //Bumbo is hurt
        BumboThrow, //throwing a Bumbo
        Poop, //spawning poop
        PoopHurt, //a monster is hurt by poop
        EnemiesHurt, //an enemy or enemies have been hurt
        EnemiesPriming,
        ClearRoom, //the room is clear and we are moving to the next room
        DoorOpen, //Door at the end of the room opens
        ManaTally, //the puzzle is over and we are tallying up mana
        EnemiesTurn, //the enemies are about to attack
        RoomChange, //The bumbo is moving to another room

        SpellReady,
        SpellSelected,
        TrinketSelected
    }

    /// <summary>
    /// Init stores these List objects themselves in clips, not copies. When ImportSounds clears a
    /// name's entry, it empties the inspector list for that name, and imported clips are appended
    /// to that same list.
    /// </summary>
    [Header("Old Sounds")]
    public List<AudioClip> movePiece;
    public List<AudioClip> comboExplode;
    public List<AudioClip> projectileHit;
    public List<AudioClip> bumboHurt, bumboThrow, poop, poopHurt, enemiesHurt, enemiesPriming;

    /// <summary>
    /// Maps each SoundName to the clips PlaySound chooses from. Init fills the first nine entries,
    /// and LoadAudio adds clips, or new entries, as imported files finish loading.
    /// </summary>
    private Dictionary<SoundName, List<AudioClip>> clips = new Dictionary<SoundName, List<AudioClip>>();

    [Space(10)]
    [Header("Robin SFX")]
    public AudioClip attackSpellReady;
    /// <summary>
    /// Each of these single clips is played by a one-line method of matching name further down.
    /// </summary>
    public AudioClip attackSpellCasting, defenseSpellReady, defenseSpellCasting, puzzleSpellReady, puzzleSpellCasting, movementPointGained, movementPointLost, wildTileAppearing, curseTileAppearing, cursePuzzleComplete, heartPuzzleComplete, poopPuzzleComplete, boogerPuzzleComplete, peePuzzleComplete, teethPuzzleComplete, bonePuzzleComplete, enemyPriming, spellDisabled, tileDestroyed, itemPurchased, itemUpgraded, enemyDoesManaDrain, stoutDoesManaDrain, usableItemCharged, usableItemReady, usableItemUsed;
    public AudioClip[] coinSound, manaGained;
    public AudioClip woosh;
    public AudioClip[] bumboSelect, coinsFall;

    [Space(10)]
    [Header("Stock SFX")]


    public AudioClip[] blip;
    public AudioClip pop;

    public AudioClip[] bip;

    public AudioClip[] tadoAttack;
    public AudioClip[] spitAttack;
    public AudioClip steam;

    public AudioClip[] bite;
    public AudioClip hurl;

    public AudioClip gulp;
    public AudioClip enemyGulp;

    public AudioClip[] gurgle;
    public AudioClip[] impact;
    public AudioClip[] boom;

    public AudioClip hiss;

    public AudioClip[] button;

    public AudioClip kidRoar;

    public AudioClip [] deathBurst;

    public AudioClip [] bossDeath;

    public AudioClip fireOn;
    public AudioClip flyBuzz;

    public AudioClip itemsCharged;
    public AudioClip unlocked;

    public AudioClip doorOpen, doorClose;
    public AudioClip bagPop;

    public AudioClip[] booger, smallImpact;

    [Header("Brave VO")]
    [Space(10)]
    [Header("Bumbo VO")]
    [Space(5)]
    public AudioClip[] braveDies;
    /// <summary>
    /// The brave set is the default voice. The weird set is used for TheWeird and Eden, and the
    /// dead set for TheDead.
    /// </summary>
    public AudioClip[] braveHurt, braveThrow, braveHappy, braveMoreHappy, braveVeryHappy, braveLaugh, braveCelebrate;

    [Space(5)]
    [Header("Weird VO")]
    public AudioClip[] weirdDies;
    public AudioClip[] weirdHurt, weirdThrow, weirdHappy, weirdMoreHappy, weirdVeryHappy, weirdLaugh, weirdCelebrate;

    [Space(5)]
    [Header("Dead VO")]
    public AudioClip[] deadDies;
    public AudioClip[] deadHurt, deadThrow, deadHappy, deadMoreHappy, deadVeryHappy, deadLaugh, deadCelebrate;

    /// <summary>
    /// Effects source, taken from the AudioSource already on this GameObject. PlaySound changes its
    /// pitch, and the named effect methods leave the pitch alone.
    /// </summary>
    AudioSource source;
    /// <summary>
    /// Voice source, created in Init. Each voice method sets its pitch before playing, so voice
    /// pitch never mixes with effect pitch.
    /// </summary>
    AudioSource bumboSource;

    public void Init()
    {
        // This needs an AudioSource already on the GameObject, or every later play call on source
        // fails.
        source = GetComponent<AudioSource>();
        // Each call to Init adds another AudioSource. A second call would also make the clips.Add
        // lines throw ArgumentException, because those keys already exist.
        bumboSource = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        // Only these nine names get an entry here. The others, ClearRoom through TrinketSelected,
        // gain one only when an imported file for them finishes loading, and until then PlaySound
        // plays nothing for them.
        clips.Add(SoundName.MovePiece, movePiece);
        clips.Add(SoundName.ProjectileHit, projectileHit);
        clips.Add(SoundName.ComboExplode, comboExplode);
        clips.Add(SoundName.BumboHurt, bumboHurt);
        clips.Add(SoundName.BumboThrow, bumboThrow);
        clips.Add(SoundName.Poop, poop);
        clips.Add(SoundName.PoopHurt, poopHurt);
        clips.Add(SoundName.EnemiesHurt, enemiesHurt);
        clips.Add(SoundName.EnemiesPriming, enemiesPriming);

        // This runs after the dictionary is filled, so ImportSounds can find and clear the
        // inspector lists that imported files replace.
        ImportSounds();
    }

    /// <summary>
    /// Plays a random clip registered for the name. Random.Range with ints excludes the upper
    /// bound, so a list of 3 clips gives an index of 0, 1 or 2.
    /// </summary>
    public void PlaySound(SoundName _sound_name)
    {
        // A missing, null or empty list plays nothing, yet the pitch below is still re-rolled.
        if (clips.ContainsKey(_sound_name) && clips[_sound_name] != null && clips[_sound_name].Count > 0)
        {
            source.PlayOneShot(clips[_sound_name][Random.Range(0, clips[_sound_name].Count)]);
        }

        // The pitch is rolled after playing, somewhere from 0.9 to 1.1. It stays on source for
        // whatever plays there next, including the named effect methods.
        source.pitch = Random.Range(.9f, 1.1f);
        print("playing sound");

    }

    /// <summary>
    /// Files must be named after the table entry with a 1-based number, for example
    /// puzzle_slide_1.ogg, then puzzle_slide_2.ogg. Counting stops at the first missing number:
    /// with _1, _2 and _4 present, only _1 and _2 load.
    /// </summary>
    public void ImportSounds()
    {
        Dictionary<SoundName, string> soundNameString = new Dictionary<SoundName, string>
        {
            {SoundName.MovePiece, "puzzle_slide"},
            {SoundName.ComboExplode, "puzzle_chain"},
            {SoundName.ProjectileHit, "projectile_hit"},
            {SoundName.BumboHurt, "bumbo_hurt"},
            {SoundName.BumboThrow, "bumbo_throw"},
            {SoundName.Poop, "poop_create"},
            {SoundName.PoopHurt, "poop_damage"},
            {SoundName.EnemiesHurt, "monsters_hurt"},
            {SoundName.EnemiesPriming, "monsters_priming"},
            {SoundName.ClearRoom, "clear_room"},
            {SoundName.DoorOpen, "door_open"},
            {SoundName.ManaTally, "mana_tally"},
            {SoundName.EnemiesTurn, "monsters_turn"},
            {SoundName.RoomChange, "room_change"},
            {SoundName.SpellReady, "spell_ready"},
            {SoundName.SpellSelected, "spell_selected"},
            {SoundName.TrinketSelected, "trinket_selected"}
        };

        // This walks every SoundName by its numeric value, which works because the members run
        // consecutively from zero.
        for (short i = 0; i < (short)System.Enum.GetValues(typeof(SoundName)).Length; i++)
        {
            int j = 1;
            while (File.Exists(Application.dataPath + "/ImportSounds/" + soundNameString[(SoundName)i] + "_" + j + ".ogg"))
            {
                // The list is cleared only when file 1 exists and only for names that Init
                // registered. One imported file therefore replaces that name's whole inspector
                // set. The clear happens at once, but loads finish later, so PlaySound plays
                // nothing for that name until the first load completes.
                if (j == 1 && clips.ContainsKey((SoundName)i))
                {
                    clips[(SoundName)i].Clear();
                }
                // The coroutine is started without waiting for it. Loads may complete in any
                // order, which only affects list order, and PlaySound picks at random anyway.
                StartCoroutine(LoadAudio(@"file:///" + Application.dataPath + "/ImportSounds/" + soundNameString[(SoundName)i] + "_" + j + ".ogg", (SoundName)i));
                j++;
            }
        }
    }

    /// <summary>
    /// Loads one file as a non-3D clip through the legacy WWW request. It then adds the clip under
    /// the given name, or logs the path if the load ends in any state other than Loaded.
    /// </summary>
    private IEnumerator LoadAudio(string _path, SoundName _name)
    {
        WWW www = new WWW(_path);
        AudioClip clip = www.GetAudioClip(false);
        // This yields the request until the clip leaves the Loading and Unloaded states. The state
        // is checked again after each resume.
        while (clip.loadState == AudioDataLoadState.Loading || clip.loadState == AudioDataLoadState.Unloaded)
        {
            yield return www;
        }
        if (clip.loadState == AudioDataLoadState.Loaded)
        {
            // Each imported clip is named after its SoundName, so all files for one name share the
            // same clip name.
            clip.name = _name.ToString();
            if (clips.ContainsKey(_name))
            {
                clips[_name].Add(clip);
            }
            else
            {
                // This handles names Init never registered, such as ClearRoom. The first finished
                // file creates the entry, and later files for that name take the branch above and
                // append.
                clips.Add(_name, new List<AudioClip> { clip });
            }
        }
        else
        {
            print("Error loading " + _path);
        }
    }

    /// <summary>
    /// These single-clip methods play on source at whatever pitch PlaySound last set, or 1 if
    /// PlaySound has not run yet.
    /// </summary>
    public void AttackSpellReady()
    {
        source.PlayOneShot(attackSpellReady);
    }

    public void AttackSpellCasting()
    {
        source.PlayOneShot(attackSpellCasting);
    }

    public void DefenseSpellReady()
    {
        source.PlayOneShot(defenseSpellReady);
    }

    public void DefenseSpellCasting()
    {
        source.PlayOneShot(defenseSpellCasting);
    }

    public void PuzzleSpellReady()
    {
        source.PlayOneShot(puzzleSpellReady);
    }

    public void PuzzleSpellCasting()
    {
        source.PlayOneShot(puzzleSpellCasting);
    }

    public void MovementPointGained()
    {
        source.PlayOneShot(movementPointGained);
    }

    public void MovementPointLost()
    {
        source.PlayOneShot(movementPointLost);
    }

    public void WildTileAppearing()
    {
        source.PlayOneShot(wildTileAppearing);
    }

    public void CurseTileAppearing()
    {
        source.PlayOneShot(curseTileAppearing);
    }

    public void CursePuzzleComplete()
    {
        source.PlayOneShot(cursePuzzleComplete);
    }

    public void HeartPuzzleComplete()
    {
        source.PlayOneShot(heartPuzzleComplete);
    }

    public void PoopPuzzleComplete()
    {
        source.PlayOneShot(poopPuzzleComplete);
    }

    public void BoogerPuzzleComplete()
    {
        source.PlayOneShot(boogerPuzzleComplete);
    }

    public void PeePuzzleComplete()
    {
        source.PlayOneShot(peePuzzleComplete);
    }

    public void TeethPuzzleComplete()
    {
        source.PlayOneShot(teethPuzzleComplete);
    }

    public void BonePuzzleComplete()
    {
        source.PlayOneShot(bonePuzzleComplete);
    }

    public void EnemyPriming()
    {
        source.PlayOneShot(enemyPriming);
    }

    public void SpellDisabled()
    {
        source.PlayOneShot(spellDisabled);
    }

    public void TileDestroyed()
    {
        source.PlayOneShot(tileDestroyed);
    }

    /// <summary>
    /// This picks one of the blip clips at random. An empty array skips playback, and the pitch on
    /// source is left unchanged.
    /// </summary>
    public void Blip()
    {
        if (blip.Length > 0)
        {
            source.PlayOneShot(blip[Random.Range(0, blip.Length)]);
        }
    }

    public void Pop()
    {
        source.PlayOneShot(pop);
    }

    public void Bip()
    {
        if (bip.Length > 0)
        {
            source.PlayOneShot(bip[Random.Range(0, bip.Length)]);
        }
    }

    public void TadoAttack()
    {
        if (tadoAttack.Length > 0)
        {
            source.PlayOneShot(tadoAttack[Random.Range(0, tadoAttack.Length)]);
        }
    }

    public void SpitAttack()
    {
        if (spitAttack.Length > 0)
        {
            source.PlayOneShot(spitAttack[Random.Range(0, spitAttack.Length)]);
        }
    }

    public void Steam()
    {
        source.PlayOneShot(steam);
    }

    public void BagPop()
    {
        source.PlayOneShot(bagPop);
    }

    public void Booger()
    {
        if (booger.Length > 0)
        {
            source.PlayOneShot(booger[Random.Range(0, booger.Length)]);
        }
    }

    public void SmallImpact()
    {
        if (smallImpact.Length > 0)
        {
            source.PlayOneShot(smallImpact[Random.Range(0, smallImpact.Length)]);

        }
    }

    /// <summary>
    /// This plays the inspector doorOpen clip directly. It is separate from SoundName.DoorOpen,
    /// which only plays through PlaySound from imported files.
    /// </summary>
    public void DoorOpen()
    {
        source.PlayOneShot(doorOpen);
    }

    public void DoorClose()
    {
        source.PlayOneShot(doorClose);
    }

    /// <summary>
    /// The character type picks the clip set: TheWeird or Eden use weird, TheDead uses dead, and
    /// every other type uses brave. Pitch is 1.15 for TheNimble, 0.91 for TheStout or Eden, and 1
    /// otherwise. For example, TheStout gets a brave clip at 0.91, and Eden gets a weird clip at
    /// 0.91.
    /// </summary>
    public void BumboDies()
    {
        AudioClip theClip = null;
        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            if (weirdDies.Length > 0)
            {
                theClip = weirdDies[Random.Range(0, weirdDies.Length)];
            }
        }
        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead)
        {
            if (deadDies.Length > 0)
            {
                theClip = deadDies[Random.Range(0, deadDies.Length)];
            }
        }
        else
        {
            if (braveDies.Length > 0)
            {
                theClip = braveDies[Random.Range(0, braveDies.Length)];
            }
        }

        // The reset is needed because bumboSource keeps its last pitch. Without it, a TheBrave
        // line after a TheNimble line would still play at 1.15.
        bumboSource.pitch = 1;

        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble)
        {
            bumboSource.pitch = 1.15f;
        }


        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            bumboSource.pitch = .91f;
        }

        // If the chosen set is empty, theClip is still null when it reaches PlayOneShot.
        bumboSource.PlayOneShot(theClip);
    }

    /// <summary>
    /// This uses the same set and pitch choice as BumboDies, drawing from the hurt arrays.
    /// </summary>
    public void BumboHurt()
    {
        AudioClip theClip = null;
        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            if (weirdHurt.Length > 0)
            {
                theClip = weirdHurt[Random.Range(0, weirdHurt.Length)];
            }
        }
        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead)
        {
            if (deadHurt.Length > 0)
            {
                theClip = deadHurt[Random.Range(0, deadHurt.Length)];
            }
        }
        else
        {
            if (braveHurt.Length > 0)
            {
                theClip = braveHurt[Random.Range(0, braveHurt.Length)];
            }
        }

        bumboSource.pitch = 1;

        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble)
        {
            bumboSource.pitch = 1.15f;
        }


        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            bumboSource.pitch = .91f;
        }

        bumboSource.PlayOneShot(theClip);
    }

    /// <summary>
    /// This uses the same selection as BumboDies, drawing from the throw arrays.
    /// </summary>
    public void BumboThrow()
    {
        AudioClip theClip = null;
        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            if (weirdThrow.Length > 0)
            {
                theClip = weirdThrow[Random.Range(0, weirdThrow.Length)];
            }
        }
        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead)
        {
            if (deadThrow.Length > 0)
            {
                theClip = deadThrow[Random.Range(0, deadThrow.Length)];
            }
        }
        else
        {
            if (braveThrow.Length > 0)
            {
                theClip = braveThrow[Random.Range(0, braveThrow.Length)];
            }
        }

        bumboSource.pitch = 1;

        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble)
        {
            bumboSource.pitch = 1.15f;
        }


        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            bumboSource.pitch = .91f;
        }

        bumboSource.PlayOneShot(theClip);
    }


    /// <summary>
    /// This uses the same set and pitch rules as the other voice methods, with the happy arrays.
    /// </summary>
    public void BumboHappy()
    {
        AudioClip theClip = null;
        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            if (weirdHappy.Length > 0)
            {
                theClip = weirdHappy[Random.Range(0, weirdHappy.Length)];
            }
        }
        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead)
        {
            if (deadHappy.Length > 0)
            {
                theClip = deadHappy[Random.Range(0, deadHappy.Length)];
            }
        }
        else
        {
            if (braveHappy.Length > 0)
            {
                theClip = braveHappy[Random.Range(0, braveHappy.Length)];
            }
        }

        bumboSource.pitch = 1;

        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble)
        {
            bumboSource.pitch = 1.15f;
        }


        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            bumboSource.pitch = .91f;
        }

        bumboSource.PlayOneShot(theClip);
    }

    /// <summary>
    /// This uses the same set and pitch rules, with the more-happy arrays.
    /// </summary>
    public void BumboMoreHappy()
    {
        AudioClip theClip = null;
        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            if (weirdMoreHappy.Length > 0)
            {
                theClip = weirdMoreHappy[Random.Range(0, weirdMoreHappy.Length)];
            }
        }
        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead)
        {
            if (deadMoreHappy.Length > 0)
            {
                theClip = deadMoreHappy[Random.Range(0, deadMoreHappy.Length)];
            }
        }
        else
        {
            if (braveMoreHappy.Length > 0)
            {
                theClip = braveMoreHappy[Random.Range(0, braveMoreHappy.Length)];
            }
        }

        bumboSource.pitch = 1;

        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble)
        {
            bumboSource.pitch = 1.15f;
        }


        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            bumboSource.pitch = .91f;
        }

        bumboSource.PlayOneShot(theClip);
    }

    /// <summary>
    /// This uses the same set and pitch rules, with the very-happy arrays.
    /// </summary>
    public void BumboVeryHappy()
    {
        AudioClip theClip = null;
        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            if (weirdVeryHappy.Length > 0)
            {
                theClip = weirdVeryHappy[Random.Range(0, weirdVeryHappy.Length)];
            }
        }
        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead)
        {
            if (deadVeryHappy.Length > 0)
            {
                theClip = deadVeryHappy[Random.Range(0, deadVeryHappy.Length)];
            }
        }
        else
        {
            if (braveVeryHappy.Length > 0)
            {
                theClip = braveVeryHappy[Random.Range(0, braveVeryHappy.Length)];
            }
        }

        bumboSource.pitch = 1;

        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble)
        {
            bumboSource.pitch = 1.15f;
        }


        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            bumboSource.pitch = .91f;
        }

        bumboSource.PlayOneShot(theClip);
    }

    /// <summary>
    /// Unlike the other voice methods, the caller picks the clip by index i instead of at random.
    /// Only emptiness is checked, so i must be below the chosen set's length. For example, i = 2
    /// works with 3 brave laughs but throws IndexOutOfRangeException if the weird set has only 2.
    /// </summary>
    public void BumboLaugh(int i)
    {
        AudioClip theClip = null;
        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            if (weirdLaugh.Length > 0)
            {
                theClip = weirdLaugh[i];
            }
        }
        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead)
        {
            if (deadLaugh.Length > 0)
            {
                theClip = deadLaugh[i];
            }
        }
        else
        {
            if (braveLaugh.Length > 0)
            {

                theClip = braveLaugh[i];
            }
        }

        bumboSource.pitch = 1;

        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble)
        {
            bumboSource.pitch = 1.15f;
        }


        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            bumboSource.pitch = .91f;
        }

        bumboSource.PlayOneShot(theClip);
    }

    /// <summary>
    /// This picks a random celebrate clip for the current character's type, with the usual pitch
    /// rules.
    /// </summary>
    public void BumboCelebrate()
    {
        AudioClip theClip = null;
        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheWeird || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            if (weirdCelebrate.Length > 0)
            {
                theClip = weirdCelebrate[Random.Range(0, weirdCelebrate.Length)];
            }
        }
        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheDead)
        {
            if (deadCelebrate.Length > 0)
            {
                theClip = deadCelebrate[Random.Range(0, deadCelebrate.Length)];
            }
        }
        else
        {
            if (braveCelebrate.Length > 0)
            {
                theClip = braveCelebrate[Random.Range(0, braveCelebrate.Length)];
            }
        }

        bumboSource.pitch = 1;

        if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheNimble)
        {
            bumboSource.pitch = 1.15f;
        }


        else if (app.model.characterSheet.bumboType == CharacterSheet.BumboType.TheStout || app.model.characterSheet.bumboType == CharacterSheet.BumboType.Eden)
        {
            bumboSource.pitch = .91f;
        }

        bumboSource.PlayOneShot(theClip);
    }

    /// <summary>
    /// This overload takes the type as an argument instead of reading the character sheet, so it
    /// can voice a type other than the current one. Set and pitch follow the same rules.
    /// </summary>
    public void BumboCelebrate(CharacterSheet.BumboType _type)
    {
        AudioClip theClip = null;
        if (_type == CharacterSheet.BumboType.TheWeird || _type == CharacterSheet.BumboType.Eden)
        {
            if (weirdCelebrate.Length > 0)
            {
                theClip = weirdCelebrate[Random.Range(0, weirdCelebrate.Length)];
            }
        }
        else if (_type == CharacterSheet.BumboType.TheDead)
        {
            if (deadCelebrate.Length > 0)
            {
                theClip = deadCelebrate[Random.Range(0, deadCelebrate.Length)];
            }
        }
        else
        {
            if (braveCelebrate.Length > 0)
            {

                theClip = braveCelebrate[Random.Range(0, braveCelebrate.Length)];
            }
        }

        bumboSource.pitch = 1;

        if (_type == CharacterSheet.BumboType.TheNimble)
        {
            bumboSource.pitch = 1.15f;
        }


        else if (_type == CharacterSheet.BumboType.TheStout || _type == CharacterSheet.BumboType.Eden)
        {
            bumboSource.pitch = .91f;
        }

        bumboSource.PlayOneShot(theClip);
    }
}
