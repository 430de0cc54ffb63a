/*
 * Stores player settings in PlayerPrefs behind a singleton, p, that survives scene loads. Awake
 * clears a tutorial started from settings and sets a first-match value once, and Start then hands
 * this object to ServerApi to run its request coroutines. Flags are stored as 1/0 ints, except the
 * tutorial flags, which are stored as "True"/"False" strings.
 */
using UnityEngine;
using System.Text;

public class Prefences : MonoBehaviour {

    public static Prefences p;

    bool _isSoundActive = false;
    bool _isSwipeActive = false;
    void Awake() {
        p = this;

        // Keeps p valid and ServerApi's coroutines running across scene loads.
        DontDestroyOnLoad(this);
        DontDestroyOnLoad(this.gameObject);

        // A tutorial launched from settings is not resumed on the next launch.
        if (p.FTUEStartedFromSettings)
        {
            p.IsFTUE = false;
            p.FTUEStartedFromSettings = false;
        }

        // Set only once: 3 if First_Mathc_End was stored as 0, otherwise 0. A missing
        // First_Mathc_End also gives 0, because its default here is 1.
        if (!PlayerPrefs.HasKey("keepItEasyForFirstMatch"))
        {
            if (PlayerPrefs.GetInt("First_Mathc_End", 1) == 0)
            {
                PlayerPrefs.SetInt("keepItEasyForFirstMatch", 3);
            }
            else
            {
                PlayerPrefs.SetInt("keepItEasyForFirstMatch", 0);
            }
        }

    }

    void Start() {
        ServerApi.Initialise(this);
    }

    public void setSound(bool val) {
        PlayerPrefs.SetInt("isSoundActive", val ? 1 : 0);
    }

    public bool IsSoundActive() {

        // A missing key counts as on, so sound and music both default to enabled.
        return PlayerPrefs.GetInt("isSoundActive", 1) == 1;
    }

    public void setMusic(bool val)
    {
        PlayerPrefs.SetInt("isMusicActive", val ? 1 : 0);
    }

    public bool IsMusicActive()
    {
        return PlayerPrefs.GetInt("isMusicActive", 1) == 1;
    }

    public int timesTutorialShown() {
        return PlayerPrefs.GetInt("timesTutorialShown", 0);
    }

    public void timesTutorialShown(int times) {
        PlayerPrefs.SetInt("timesTutorialShown", times);
    }

    /// <summary>
    /// With makeTutorialActive set, the stored string decides, and a missing key reads as "True",
    /// so a fresh install starts in the tutorial. Otherwise the result is just
    /// makeTutorialAlwaysActive. "" + true gives "True", which matches what the setter writes.
    /// </summary>
    public bool IsFTUE
    {
        get
        {
            if (TestingManager.instance.makeTutorialActive)
            {
                return (PlayerPrefs.GetString("IsFTUE", "True") == "" + true);
            }
            else
            {
                if (TestingManager.instance.makeTutorialAlwaysActive)
                {
                    return true;
                }
            }
            return false;
        }
        set
        {
            PlayerPrefs.SetString("IsFTUE", "" + value);
        }
    }

    public bool FTUEStartedFromSettings {
        get {
            return PlayerPrefs.GetInt("FTUEStartedFromSettings", 0) == 1;
        }
        set {
            
            PlayerPrefs.SetInt("FTUEStartedFromSettings", value ? 1 : 0);
        }
    }

    public bool IsBattingTutorial
    {
        get
        {
            return false;
        }
        set
        {
            PlayerPrefs.SetString("IsBattingTutorial", "" + value);
        }
    }

    public bool IsBowlingTutorial
    {
        get
        {
            return false;
        }
        set
        {
            PlayerPrefs.SetString("IsBowlingTutorial", "" + value);
        }
    }

    public void setReplay(bool val)
    {
        PlayerPrefs.SetInt("isReplayActive", val ? 1 : 0);
    }

    public bool IsReplayActive()
    {

        return PlayerPrefs.GetInt("isReplayActive", 0) == 1;
    }

    public void setVisualQuality(int val)
    {
        PlayerPrefs.SetInt("visualQuality", val);
    }

    public int getVisualQuality()
    {

        return PlayerPrefs.GetInt("visualQuality", 0);
    }
    
    public void setIsShadowHighQuality(bool val)
    {
        PlayerPrefs.SetInt("isShadowHighQuality", val ? 1 : 0);
    }

    public bool getIsShadowHighQuality()
    {
        return false;
    }

    public bool hasNormalBattingControls()
    {
        // Normal controls are forced during the FTUE and while the server kill switch is on.
        // Otherwise the stored choice applies, and it is normal when never set.
        if (IsFTUE)
        {
            return true;
        }
        if (ServerApi.KillProControls == true)
        { return true; }
        else

        { return (PlayerPrefs.GetInt("hasNormalBattingControls2", 1) == 1); }

    }

    public bool hasAdvanceBattingControls()
    {
        return !hasNormalBattingControls();
    }

    public void setAdvanceBattingControls(bool val)
    {
        // Stored inverted: true writes 0, which hasNormalBattingControls reads as advanced.
        PlayerPrefs.SetInt("hasNormalBattingControls2", (val ? 0 : 1));
    }    

    public bool IsKillProControls(bool defaultValue)
    {
        
        return PlayerPrefs.GetInt("KillProControls", defaultValue ? 1 : 0)== 1 ;
    }

    public void setKillProControls(bool value)
    {

        PlayerPrefs.SetInt("KillProControls", (value ? 1 : 0));
    }

}
