/*
 * Shows and hides the join-room panel. Showing also requests the tournament room configuration,
 * and hiding clears the dashboard's currentScreen so Escape no longer targets this screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class MPJoinRoomScreen : MonoBehaviour {

    public static MPJoinRoomScreen instance;

    public GameObject mpJoinRoomPanel;

    void Awake() {
        instance = this;
    }

    public void show() {
        // A repeated show hides the panel first, so the hide-side update to the dashboard still
        // runs.
        if(mpJoinRoomPanel.activeSelf) {
            Debug.Log("show called again without hiding, SHOULD NOT BE REACHED usually");
            hide();
        }
        mpJoinRoomPanel.SetActive(true);
        MPTournamentRoomConfig.instance.fetchMPTournamentRoomConfig();
    }

    public void hide() {
        mpJoinRoomPanel.SetActive(false);
        if(LoadMPDashBoardScreen.instance.gameObject.activeSelf) {
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.NONE;
        }
    }
}
