/*
 * Plays one-shot sound effects through a pool of AudioSources that Awake adds to this object, so
 * several clips can overlap. playSound moves to the next pooled source, stops it and starts the
 * clip there, doing nothing when sound is off. stopSound and stopAll halt sources by clip name or
 * all at once. One static instance, sp, survives scene loads, and the clip fields are set in the
 * inspector.
 */
using UnityEngine;

public class SfxSound: MonoBehaviour {
    public static SfxSound sp;

    public ShotBase straightDrive;
    public BallChar ballchar;

    public AudioClip commFour;
    public AudioClip commSix;
    public AudioClip commOut;
    public AudioClip commGoneRunOut;
    public AudioClip commCatch;
    public AudioClip commBowled;
    public AudioClip BatHit;
    public AudioClip BodyHit;
    public AudioClip Missed;
    public AudioClip commPowerFulMagnitudeHitCouldBeSixOrFour;
    public AudioClip commNoBallSignal;
    public AudioClip commWide;

    public AudioClip commFirstWalkin;
    public AudioClip FielderCatch;
    public AudioClip commGoodBall;
    public AudioClip commBouncer;
    public AudioClip commGoodShot;
    public AudioClip commGoodPlacement;
    public AudioClip commClassyShot;
    public AudioClip commNicelyPlayed;
    public AudioClip commControlledShot;
    public AudioClip commEdged;
    public AudioClip commHalfCentury;
    public AudioClip commCentury;
    public AudioClip commPowerShot;
    public AudioClip commStraightDrive;
    public AudioClip commWhatAShot;

    public AudioClip commSavedCloseRunOut;

    public AudioClip step1;
    public AudioClip step2;
    public AudioClip step3;

    public AudioClip welcomeAndReport;
    public AudioClip teamWalkin;

    public AudioSource[] aS;
    public int AudioSourceCacheSize;

    int size, activeIndex;
    float volume = 1f;

    private void Awake() {
        if(sp != null) {
            if(sp != this) {
                Destroy(this);
                DestroyImmediate(this.gameObject);
            }
            return;
        }

        DontDestroyOnLoad(this);
        sp = this;

        // Pool size comes from AudioSourceCacheSize, which must be set in the inspector before
        // Awake runs.
        aS = new AudioSource[AudioSourceCacheSize];
        size = aS.Length;

        for(int i= 0; i < size; i++) {
            aS[i] = gameObject.AddComponent<AudioSource>();
            aS[i].loop = false;
            aS[i].playOnAwake = false;
            aS[i].volume = 1f;
        }
    }

    public void playSound(AudioClip ac) {
        if(ac == null)
            return;

        if(Prefences.p.IsSoundActive()) {
            // Round robin: the index advances, then wraps to 0 once it exceeds size - 2. With a
            // cache of 4, successive calls use sources 1, 2, 0, 1, 2.
            ++activeIndex;
            if(activeIndex > size-2) {
                activeIndex = 0;
            }

            aS[activeIndex].Stop();
            aS[activeIndex].clip = ac;
            aS[activeIndex].volume = volume;
            aS[activeIndex].Play();
        }
    }

    /// <summary>
    /// Same rotation as above, but the caller's vol replaces the default volume of 1.
    /// </summary>
    public void playSound(AudioClip ac, float vol) {
        if(Prefences.p.IsSoundActive()) {
            ++activeIndex;
            if(activeIndex > size-2) {
                activeIndex = 0;
            }

            aS[activeIndex].Stop();
            aS[activeIndex].clip = ac;
            aS[activeIndex].volume = vol;
            aS[activeIndex].Play();
        }
    }

    /// <summary>
    /// Matches by clip name, so any pooled source holding a clip of the same name is stopped; ac
    /// must not be null.
    /// </summary>
    public void stopSound(AudioClip ac) {
        for(int i = 0; i < aS.Length; i++) {
            if(aS[i].clip != null &&
                aS[i].clip.name == ac.name) {
                aS[i].Stop();
            }
        }
    }

    public void stopAll() {
        for(int i = 0; i < aS.Length; i++) {
            aS[i].loop = false;
            aS[i].Stop();
        }
    }

    void Update() {
    }
}
