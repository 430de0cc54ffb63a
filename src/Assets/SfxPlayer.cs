/*
 * Plays sound effects through a round-robin pool of AudioSources, plus one looping source for
 * music. Both are created in Awake of the single surviving instance. Effects play only while
 * Prefences reports sound as active; music and stop calls ignore that setting.
 */
using UnityEngine;
public class SfxPlayer : MonoBehaviour {

    public static SfxPlayer sp;
    public ShotBase straightDrive;
    public BallChar ballchar;
    public AudioSource[] aS;
    public AudioSource musicS;
    /// <summary>
    /// Pool size read in Awake; the sources are added to this GameObject.
    /// </summary>
    public int AudioSourceCacheSize;

    int size;
    /// <summary>
    /// Last pool slot used; each play advances it before use.
    /// </summary>
    int activeIndex;
    float volume = 1f;

    void Awake()
    {
        if (sp != null)
        {
            if (sp != this)
            {
                Destroy(this);
                DestroyImmediate(this.gameObject);
                // Returning early keeps a duplicate from building its own pool.
                return;
            }

        }
        else
        {
            DontDestroyOnLoad(this);
            sp = this;
        }


        aS = new AudioSource[AudioSourceCacheSize];
        size = aS.Length;

        for (int count = 0; count < size; count++)
        {
            aS[count] = gameObject.AddComponent<AudioSource>();
            aS[count].loop = false;
            aS[count].playOnAwake = false;
            aS[count].volume = 1f;
        }
        musicS = gameObject.AddComponent<AudioSource>();
        musicS.loop = true;
        musicS.playOnAwake = false;
        musicS.volume = 1f;
    }



    public void playSound(AudioClip ac)
    {
        if (ac == null)
        {
            return;
        }
        if (Prefences.p.IsSoundActive())
        {
            // Wraps once the index passes size - 2, so slot size - 1 is never used. With 4 sources
            // the order is 1, 2, 0, 1, 2.
            activeIndex++;

            if (activeIndex > size - 2)
            {
                activeIndex = 0;
            }
            // Stopping first cuts off any effect still playing in the reused slot.
            aS[activeIndex].Stop();
            aS[activeIndex].clip = ac;
            aS[activeIndex].volume = volume;
            aS[activeIndex].Play();
        }
    }




    /// <summary>
    /// Same rotation as the one-argument overload, but with the volume given per call.
    /// </summary>
    public void playSound(AudioClip ac, float vol)
    {
        if (Prefences.p.IsSoundActive())
        {
            activeIndex++;

            if (activeIndex > size - 2)
            {
                activeIndex = 0;
            }
            aS[activeIndex].Stop();
            aS[activeIndex].clip = ac;
            aS[activeIndex].volume = vol;
            aS[activeIndex].Play();
        }
    }

    public void stopSound(AudioClip ac)
    {
        foreach (AudioSource subAuo in aS)
        {
            if (subAuo.clip == null)
            {
                continue;
            }

            // Matches by clip name, so every pooled source holding a clip with that name stops.
            if (subAuo.clip.name == ac.name)
            {
                subAuo.Stop();
            }
        }
    }

    public void stopAll()
    {
        // Clears looping and stops every pooled effect; the music source is not affected.
        foreach (AudioSource auo in aS)
        {
            auo.loop = false;
            auo.Stop();
        }
    }

    public void playMusic(AudioClip ac)
    {
        // A new clip is ignored while music is already playing.
        if (!musicS.isPlaying)
        {
            musicS.clip = ac;
            musicS.volume = 1f;
            musicS.Play();
        }
    }

    public void stopMusic()
    {
        // Stops only when a clip has been assigned.
        if (musicS.clip != null)
        {
            musicS.Stop();
        }
    }

    void Update()
    {

    }
}
