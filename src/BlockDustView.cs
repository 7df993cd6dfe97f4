/*
 * Plays a set of particle systems forward or backward, and when playback ends returns this object
 * to the "Blocks" pool if despawnOnComplete is set. Forward play simply starts each system, and
 * ends when the ParticleSystem on this object stops playing. Rewind first simulates each system to
 * the root system's duration and sets per-system timers to zero. Update then moves each timer back
 * by the scaled frame delta and re-simulates to that earlier point, so the effect appears to run
 * in reverse.
 */
using UnityEngine;
using PathologicalGames;

public class BlockDustView : MonoBehaviour 
{
    public ParticleSystem[] particleSystems;
    public bool rewind;
    public bool playing;
    public bool debugPlay;
    public bool despawnOnComplete = true;
    private float startTime;
    private float[] simulationTimes;
    private bool[] simulationsPlaying;

    void Update() {

        // Set from the Inspector to trigger Play once; it resets itself.
        if (debugPlay) {
            debugPlay = false;
            Play();
        }

        if (rewind && playing) {

            // Rewind continues only while every system is still rewinding; once any one reaches
            // time zero, the whole effect ends on the next frame.
            bool activeParticleSystem = true;

            for (int index = 0; index < particleSystems.Length; index++) {
                if (!simulationsPlaying[index]) {
                    activeParticleSystem = false;
                    break;
                }
            }

            if (activeParticleSystem) {
                for (int index = 0; index < particleSystems.Length; index++) {

                    particleSystems[index].Stop();
                    // The automatic seed is off during restart and simulate so each re-simulation
                    // reuses the same seed and particles stay consistent between frames; the
                    // setting is restored afterwards.
                    bool _autoRandomSeed = particleSystems[index].useAutoRandomSeed;
                    particleSystems[index].useAutoRandomSeed = false;
                    particleSystems[index].Play(false);

                    float _dt = particleSystems[index].main.useUnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;

                    // With duration 2, speed 1 and 60 fps, the timer is about -0.5 after 30
                    // frames, so the system is simulated at 1.5 seconds.
                    simulationTimes[index] = simulationTimes[index] - (_dt * particleSystems[index].main.simulationSpeed);
                    float _elapsedTime = startTime + simulationTimes[index];

                    particleSystems[index].Simulate(_elapsedTime, false, false);

                    particleSystems[index].useAutoRandomSeed = _autoRandomSeed;

                    // Past the start time the system is cleared and marked done.
                    if (_elapsedTime < 0) {
                        particleSystems[index].Play(false);
                        particleSystems[index].Stop(false, ParticleSystemStopBehavior.StopEmittingAndClear);
                        simulationsPlaying[index] = false;
                    }
                }
            }
            else {
                playing = false;
                if (despawnOnComplete) {
                    // It detaches, and despawns only if still active, so an already inactive
                    // object is not despawned again.
                    transform.SetParent(null);
                    if (gameObject.activeSelf) {
                        PoolManager.Pools["Blocks"].Despawn(gameObject.transform);
                    }
                }
            }
        }
        else if (playing && !GetComponent<ParticleSystem>().isPlaying) {
            playing = false;
            if (despawnOnComplete) {
                transform.SetParent(null);
                if (gameObject.activeSelf) {
                    PoolManager.Pools["Blocks"].Despawn(gameObject.transform);
                }
            }
        }
    }
    
    public void Play() {
        if (!rewind) {
            for (int index = 0; index < particleSystems.Length; index++) {
                particleSystems[index].Play();
            }
        }
        else {
            
            // The start point is the duration of the ParticleSystem on this object, applied to
            // every system in the array.
            startTime = GetComponent<ParticleSystem>().duration;
            simulationTimes = new float[particleSystems.Length];
            simulationsPlaying = new bool[particleSystems.Length];

            for (int index = 0; index < particleSystems.Length; index++) {
                simulationTimes[index] = 0f;
                simulationsPlaying[index] = true;
                particleSystems[index].Simulate(startTime, true, false);
            }
        }
        playing = true;
    }
}
