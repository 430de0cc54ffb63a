/*
 * Drives crowd ambience from a single enthusiasm value. Callers set a target and a time with
 * SetEnthusiasmTo, Update eases enthusiasm toward it each frame, and setVolume maps the value onto
 * three looping sources (background, foreground and chirp). One static instance survives scene
 * loads.
 */
using UnityEngine;

public class CrowdSoundModulator: MonoBehaviour {
    public static CrowdSoundModulator csm;
    public AudioSource crowdAudioSource;
    public AudioSource bgSound;
    public AudioSource foreGroundSound;
    public AudioSource chirp;
    public float enthusiasm;
    public float enthusiasmTarget;
    private float inTime = 0f;
    public float maxVolume;
    public float maxVolumeTarget;
    public float minCrowdSound;

    private void Awake() {
        if(csm != null) {
            if(csm != this) {
                Destroy(this);
                DestroyImmediate(this.gameObject);
            }

            return;
        }

        DontDestroyOnLoad(this);
        csm = this;
        crowdAudioSource = GetComponent<AudioSource>();

        // With sound on, the three loops start near silence; with sound off they are muted and
        // stopped.
        if(Prefences.p.IsSoundActive()) {
            bgSound.Play();
            chirp.Play();
            foreGroundSound.Play();
            SetEnthusiasmTo(0.01f, 0.01f);
            setVolume(0.01f);
        } else {
            bgSound.volume = 0f;
            bgSound.Stop();
            chirp.volume = 0f;
            chirp.Stop();
            foreGroundSound.volume = 0f;
            foreGroundSound.Stop();
        }
    }

    private float lowestBG =0.2f;
    private float highestBG = 0.5f;
    private float lowestFore = 0.3f;
    private float HighestFore = 0.75f;

    public void Update() {
        // Within 0.001 of the target it stops updating, leaving the volumes as last set.
        if(enthusiasm > enthusiasmTarget-0.001f && 
            enthusiasm < enthusiasmTarget+ 0.001f) {
            return;
        }

        // The step fraction is frame time over (remaining time + 0.1), clamped to 1, and inTime
        // shrinks every frame so the approach tightens. With inTime 0.4 and a 0.02 s frame, the
        // first step covers 4% of the gap.
        enthusiasm = Mathf.Lerp(enthusiasm, enthusiasmTarget, Mathf.Clamp01(Time.deltaTime / (inTime+ 0.1f)));

        inTime -= Time.deltaTime;
        setVolume(enthusiasm);
    }

    public void SetEnthusiasmTo(float val, float inTime) {
        enthusiasmTarget = val;
        this.inTime = inTime;
    }

    /// <summary>
    /// enthu is scaled by 1.5 and placed in a band whose branch sets all three volumes. Enthusiasm
    /// 0.3 becomes 0.45, giving background 0, foreground 0.35 (halfway from 0.2 to 0.5) and chirp
    /// 0. Scaled values of 0.6 or more, meaning enthusiasm 0.4 and up, hold a fixed mix.
    /// </summary>
    public void setVolume(float enthu) {
        bgSound.volume = Mathf.Lerp(lowestBG, highestBG, enthu);
        foreGroundSound.volume = Mathf.Lerp(lowestFore, HighestFore, enthu);
        enthu *= 1.5f;

        if(enthu < 0.05f) {
            bgSound.volume = Mathf.Lerp(0f, 0.04f, enthu / (0.05f));
            foreGroundSound.volume = 0;
            chirp.volume = 0;
        } else if(enthu <0.2f) {
            bgSound.volume = Mathf.Lerp(0.04f, 0.15f, Mathf.InverseLerp(0.05f,0.2f, enthu));
            foreGroundSound.volume = 0;
            chirp.volume = Mathf.Lerp(0f, 0.25f, Mathf.InverseLerp(0.05f, 0.2f, enthu));
        } else if(enthu < 0.3f) {
            bgSound.volume = Mathf.Lerp(0.15f, 0.31f, Mathf.InverseLerp(0.2f,0.3f, enthu));
            foreGroundSound.volume = Mathf.Lerp(0f, 0.1f, Mathf.InverseLerp(0.2f, 0.3f, enthu));
            chirp.volume = Mathf.Lerp(0.25f, 0.1f, Mathf.InverseLerp(0.2f, 0.3f, enthu));
        } else if(enthu < 0.4f) {
            bgSound.volume = 0f;
            foreGroundSound.volume = 0.2f;
            chirp.volume = Mathf.Lerp(0.1f, 0f, Mathf.InverseLerp(0.3f, 0.4f, enthu));
        } else if(enthu < 0.5f) {
            bgSound.volume = 0f;
            foreGroundSound.volume = Mathf.Lerp(0.2f, 0.5f, Mathf.InverseLerp(0.4f, 0.5f, enthu));
            chirp.volume = 0;
        } else if(enthu < 0.6f) {
            bgSound.volume = Mathf.Lerp(0f, 0.1f, Mathf.InverseLerp(0.5f, 0.6f, enthu));
            foreGroundSound.volume = Mathf.Lerp(0.5f, 0.6f, Mathf.InverseLerp(0.5f, 0.6f, enthu));
            chirp.volume = 0;
        } else {
            bgSound.volume = 0.1f;
            foreGroundSound.volume = 0.7f;
            chirp.volume = 0f;
        }
    }
}
