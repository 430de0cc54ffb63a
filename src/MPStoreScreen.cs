/*
 * Shows and hides the store panel; hiding also resets the dashboard's current screen to NONE when
 * the dashboard exists and is active.
 */
using UnityEngine;
using UnityEngine.UI;


public class MPStoreScreen : MonoBehaviour
{
    public static MPStoreScreen instance;
    public GameObject mpStorePanel;

    private void Awake()
    {
        instance = this;
    }
    public void show()
    {
        mpStorePanel.SetActive(true);
    }

    public void hide()
    {
        mpStorePanel.SetActive(false);
        
        if(LoadMPDashBoardScreen.instance != null && LoadMPDashBoardScreen.instance.gameObject.activeSelf)
        {
            LoadMPDashBoardScreen.instance.currentScreen = screenNames.NONE;
        }
    }
}
