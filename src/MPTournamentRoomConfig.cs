/*
 * Loads the list of tournament room configs in two stages. fetchMPTournamentRoomConfig first shows
 * any copy saved under "User.JRoom", marking the scroll view as cached, then requests fresh
 * configs over RPC. On success the reply overwrites the saved copy and allConfigs, repopulates the
 * cards as non-cached and advances the FTUE. Errors are only logged, so the cached cards stay up
 * with joins blocked.
 */
using Nakama;
using UnityEngine;
using UnityEngine.UI;

public class MPTournamentRoomConfig : MonoBehaviour
{
    public static MPTournamentRoomConfig instance;

    /// <summary>
    /// Mirrors the config list last shown; InitializeFtueItem reads its first element.
    /// </summary>
    public Config[] allConfigs;

    private void Awake()
    {
        instance = this;
    }

    public void fetchMPTournamentRoomConfig()
    {
        // The cached copy is drawn before the RPC so the list appears at once; the server callback
        // later replaces it.
        showCachedCopy();
        GameRPCs.instance.RPC_TournamentConfig(NkSessionMgr.mgr._client, callbackMPRoomConfig, handleError);
    }

    private void callbackMPRoomConfig(MpTournamentConfig mpConfig)
    {
        Debug.Log("MPTournamentRoomConfig:callbackMPRoomConfig(MpTournamentConfig)>>    ");
        if (mpConfig != null)
        {
            // Saved before display so the next fetch can show this list immediately as the cached
            // copy.
            PlayerPrefs.SetString("User.JRoom", JsonUtility.ToJson(mpConfig));
            Debug.Log("From Server" + JsonUtility.ToJson(mpConfig));
            allConfigs = mpConfig.tournament_config.ToArray();
            Debug.Log("MPTournamentRoomConfig:callbackMPRoomConfig(MpTournamentConfig)>>    ");
            MPRoomScrollView.instance.InitAndPopulateMPRoomItems(mpConfig.tournament_config, false);
            MpMainMenuFTUE.instance.showJoinTournament();
        }
        else
        {
            Debug.Log("mpConfig is null, this should not happen or be reached");
        }
    }

    private void showCachedCopy()
    {
        if (PlayerPrefs.HasKey("User.JRoom"))
        {
            MpTournamentConfig mpConfig = JsonUtility.FromJson<MpTournamentConfig>(PlayerPrefs.GetString("User.JRoom"));
            Debug.Log("ffgfd" + JsonUtility.ToJson(mpConfig));
            allConfigs = mpConfig.tournament_config.ToArray();
            Debug.Log("showCachedCopy()   MPTournamentRoomConfig:callbackMPRoomConfig(MpTournamentConfig)>>    ");
            MPRoomScrollView.instance.InitAndPopulateMPRoomItems(mpConfig.tournament_config, true);
            // The cached path shows the FTUE dark panel rather than the join prompt that the
            // server path triggers.
            MpMainMenuFTUE.instance.showDarkPanel();
        }        
    }

    private void handleError(INError error)
    {
        Debug.Log("MPTournamentRoomConfig:handleError()>>    " + error.Message);
    }
}
