/*
 * Displays one player model from AllPlayerData at a fixed spot and cycles through the roster.
 * Start takes a player object from PlayerGOholder, moves it to showPlayerAt and builds the model
 * for playerIndex. nextPlayer and prevPlayer step the index with wrap-around, then rebuild the
 * same object with the new model definition, the Bowler2 high-poly role and the name label.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerShowcase : MonoBehaviour
{
    Player p1;
    public Transform showPlayerAt;

    public Text playerName;

    public int playerIndex;

    void Start()
    {
        p1 = PlayerGOholder.pp.getPlayer();
        p1.transform.position = showPlayerAt.position;
        p1.transform.rotation = showPlayerAt.rotation;
        // Start always uses the plain definition name, without the Test suffix that the step
        // methods add in TEST mode.
        p1.createPlayer(AllModelDefinations.amd.getModelDefination(AllPlayerData.apd.allplayerInfo[playerIndex].modelDefinationPrefabName));
        p1.playerRenderer.createHighPolyRole("Bowler2");
        playerName.text = AllPlayerData.apd.allplayerInfo[playerIndex].modelDefinationPrefabName;
    }

    public void nextPlayer()
    {
        // Wraps past the end: with 5 entries, index 4 steps to 0; the bound comes from the static
        // AllPlayerData.allPlayerInfos.
        if (++playerIndex >= AllPlayerData.allPlayerInfos.Count)
        {
            playerIndex = 0;
        }

        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            // In TEST mode the lookup uses the prefab name plus "Test", so each player is resolved
            // to a separate definition.
            p1.createPlayer(AllModelDefinations.amd.getModelDefination(AllPlayerData.apd.allplayerInfo[playerIndex].modelDefinationPrefabName+"Test"));
        }
        else
        {
            p1.createPlayer(AllModelDefinations.amd.getModelDefination(AllPlayerData.apd.allplayerInfo[playerIndex].modelDefinationPrefabName));    
        }
        p1.playerRenderer.createHighPolyRole("Bowler2");
        playerName.text = AllPlayerData.apd.allplayerInfo[playerIndex].modelDefinationPrefabName;
    }

    public void prevPlayer()
    {
        // Wraps before the start: from index 0 the index moves to the last entry.
        if (--playerIndex < 0)
        {
            playerIndex = AllPlayerData.allPlayerInfos.Count - 1;
        }
        if (Match.mmd.gameMode.mode == Mode.TEST)
        {
            p1.createPlayer(AllModelDefinations.amd.getModelDefination(AllPlayerData.apd.allplayerInfo[playerIndex].modelDefinationPrefabName+"Test"));    
        }
        else
        {
            p1.createPlayer(AllModelDefinations.amd.getModelDefination(AllPlayerData.apd.allplayerInfo[playerIndex].modelDefinationPrefabName));                
        }
        p1.playerRenderer.createHighPolyRole("Bowler2");
        playerName.text = AllPlayerData.apd.allplayerInfo[playerIndex].modelDefinationPrefabName;
    }
}
