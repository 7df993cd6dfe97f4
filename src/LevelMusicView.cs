/*
 * Plays chapter, boss, victory and death music through the one AudioSource on this object. Each
 * method sets looping and the clip before calling Play. It plays only when the model's music
 * setting is on, so with music off the clip is set but stays silent.
 */
using UnityEngine;

public class LevelMusicView : BumboElement {

    public AudioClip[] bossIntroMusic;
    public AudioClip[] bossMusic;
    public AudioClip beatBossMusic;
    public AudioClip youDiedMusic;

    public void PlayLevelIntroMusic(int _chapter) {
        gameObject.GetComponent<AudioSource>().loop = false;
        // Clips load from Resources by chapter, so chapter 2 loads "Music/Ch2 Intro".
        gameObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Music/Ch" + _chapter + " Intro");
        // Unlike the other methods, this one also plays when there is no app at all.
        if ((app != null && app.model != null && app.model.music) || app == null) {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void PlayLevelIntroMusic() {
        gameObject.GetComponent<AudioSource>().loop = false;
        gameObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Music/Ch" + app.model.characterSheet.currentFloor + " Intro");
        if (app != null && app.model != null && app.model.music) {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void PlayLevelMusic() {
        gameObject.GetComponent<AudioSource>().loop = true;
        // Level music has no suffix, so floor 2 loads "Music/Ch2", and it loops.
        gameObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Music/Ch" + app.model.characterSheet.currentFloor); 
        if (app != null && app.model != null && app.model.music) {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void PlayBossIntroMusic() {
        gameObject.GetComponent<AudioSource>().loop = false;
        // Boss tracks alternate by floor: floor 1 uses index 0, floor 2 index 1 and floor 3 index
        // 0 again, so each array needs at least two clips.
        int i = (app.model.characterSheet.currentFloor + 1) % 2;
        gameObject.GetComponent<AudioSource>().clip = bossIntroMusic[i]; 
        if (app != null && app.model != null && app.model.music) {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void PlayBossMusic() {
        gameObject.GetComponent<AudioSource>().loop = true;
        int i = (app.model.characterSheet.currentFloor + 1) % 2;

        gameObject.GetComponent<AudioSource>().clip = bossMusic[i];
        if (app != null && app.model != null && app.model.music) {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void PlayBeatBossMusic() {
        gameObject.GetComponent<AudioSource>().loop = false;
        gameObject.GetComponent<AudioSource>().clip = beatBossMusic; 
        if (app != null && app.model != null && app.model.music) {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }

    public void PlayYouDiedMusic() {
        // Death music loops, while the boss-beaten clip plays once.
        gameObject.GetComponent<AudioSource>().loop = true;
        gameObject.GetComponent<AudioSource>().clip = youDiedMusic;
        if (app != null && app.model != null && app.model.music) {
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
}
