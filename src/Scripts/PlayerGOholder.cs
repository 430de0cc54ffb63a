/*
 * Keeps one persistent pool of player objects, eleven per side, and binds them to the current
 * match's teams. Awake makes the first instance the static pp and builds the pool. generateModels
 * instantiates the high-end or low-end prefab and gives each object and component an id for
 * runtime serialization. generatePlayers then loads roster infos and looks into the pool and fills
 * in captains and bowler lists. While the match runs, Update refreshes one player's detail level
 * per frame, and the remaining methods apply a single operation to every pooled player.
 */
using UnityEngine;
using VoxelBusters.RuntimeSerialization;

[RuntimeSerializable(typeof(MonoBehaviour), true, false)]
public class PlayerGOholder : MonoBehaviour
{
    public Transform parentYour;

    public Transform parentOppo;

    public static PlayerGOholder pp;

    public Player[] yourPlayers;

    public Player[] oppPlayers;

    /// <summary>
    /// Round-robin cursor for getPlayer(). It starts at 0 and is incremented before use, so the
    /// first call returns yourPlayers[1].
    /// </summary>
    private int getPlayerActiveIndex;

    public Player player_LowEndDevices;

    public Player player_HighEndDevices;

    /// <summary>
    /// Works out to (-1030, 0, -1430). New players spawn here, and resetPlayerPositions sends them
    /// back here.
    /// </summary>
    private Vector3 instantiatingPos = -Vector3.forward * 1430f - Vector3.right * 1030f;

    /// <summary>
    /// Update's cursor over both arrays: 0 to 10 index yourPlayers, 11 to 21 index oppPlayers, and
    /// -1 restarts the cycle.
    /// </summary>
    private int i;

    private bool isRefreshingModels = true;

    /// <summary>
    /// Builds the pool only once; a non-empty oppPlayers means it already exists. This relies on
    /// oppPlayers starting as an empty array rather than null. The prefab not chosen is nulled, and
    /// both parents get a hierarchy capacity preset for the build type.
    /// </summary>
    public void generateModels()
    {
        if (oppPlayers.Length != 0)
        {
            return;
        }
        Player player;
        if (CustomBuildSettings.isForHighEndDevices)
        {
            player = player_HighEndDevices;
            player_LowEndDevices = null;
            parentYour.hierarchyCapacity = 2915;
            parentOppo.hierarchyCapacity = 2750;
        }
        else
        {
            player = player_LowEndDevices;
            player_HighEndDevices = null;
            parentYour.hierarchyCapacity = 2065;
            parentOppo.hierarchyCapacity = 1815;
        }
        yourPlayers = new Player[11];
        oppPlayers = new Player[11];
        int num = 1;
        Component[] components;
        for (int i = 0; i < 11; i++)
        {
            yourPlayers[i] = Object.Instantiate(player, instantiatingPos, Quaternion.identity);
            yourPlayers[i].transform.SetParent(parentYour);
            // Game-object ids are 1 to 11 for your side and 12 to 22 for the opponent.
            yourPlayers[i].GetComponent<UIDSystem>().SetGameObjectUID((i + 1).ToString());
            num = 1;
            // Each other component gets its player's id followed by a counter from 1. For example,
            // player 3's components become "31", "32" and so on.
            components = yourPlayers[i].gameObject.GetComponents<Component>();
            foreach (Component component in components)
            {
                // Compared by full type name, so the UIDSystem component gets no component id and
                // does not advance the counter.
                if (component.GetType().ToString() != "VoxelBusters.RuntimeSerialization.UIDSystem")
                {
                    yourPlayers[i].GetComponent<UIDSystem>().Set(component, (i + 1).ToString() + num.ToString());
                    num++;
                }
            }
            oppPlayers[i] = Object.Instantiate(player, instantiatingPos, Quaternion.identity);
            oppPlayers[i].transform.SetParent(parentOppo);
            oppPlayers[i].GetComponent<UIDSystem>().SetGameObjectUID((i + 12).ToString());
            num = 1;
            components = oppPlayers[i].gameObject.GetComponents<Component>();
            foreach (Component component2 in components)
            {
                if (component2.GetType().ToString() != "VoxelBusters.RuntimeSerialization.UIDSystem")
                {
                    oppPlayers[i].GetComponent<UIDSystem>().Set(component2, (i + 12).ToString() + num.ToString());
                    num++;
                }
            }
        }
    }

    /// <summary>
    /// Returns every pooled player to the spawn point, restores the placeholder look and clears its
    /// data, so the pool is reused rather than re-instantiated.
    /// </summary>
    public void resetPlayerPositions()
    {
        Debug.Log("PlayerGOholder: resetPlayerPositions()");
        Player[] array = yourPlayers;
        foreach (Player player in array)
        {
            player.transform.position = instantiatingPos;
            player.playerRenderer.deRefrenceLook();
            player.resetAllData();
        }
        array = oppPlayers;
        foreach (Player player2 in array)
        {
            player2.transform.position = instantiatingPos;
            player2.playerRenderer.deRefrenceLook();
            player2.resetAllData();
        }
    }

    /// <summary>
    /// Builds the pool if needed, then hands out your-side players in rotation. The index wraps
    /// after 10, giving 1, 2, …, 10, 0, 1.
    /// </summary>
    public Player getPlayer()
    {
        generateModels();
        if (++getPlayerActiveIndex > yourPlayers.Length - 1)
        {
            getPlayerActiveIndex = 0;
        }
        return yourPlayers[getPlayerActiveIndex];
    }

    /// <summary>
    /// Searches your side first, then the opponent, by info.keyName. Returns the first match, or
    /// null if no player matches.
    /// </summary>
    public Player getPlayer(string playerKey)
    {
        Player[] array = yourPlayers;
        foreach (Player player in array)
        {
            if (player.info.keyName == playerKey)
            {
                return player;
            }
        }
        array = oppPlayers;
        foreach (Player player2 in array)
        {
            if (player2.info.keyName == playerKey)
            {
                return player2;
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup, limited to one array. setBowlingOrder uses it, so a bowling order key with no
    /// match becomes a null bowler.
    /// </summary>
    public Player getPlayer(string playerKey, Player[] players)
    {
        foreach (Player player in players)
        {
            if (player.info.keyName == playerKey)
            {
                return player;
            }
        }
        return null;
    }

    public void setAnimatorSpeed1()
    {
        Player[] array = yourPlayers;
        foreach (Player player in array)
        {
            player.animator.speed = 1f;
        }
        array = oppPlayers;
        foreach (Player player2 in array)
        {
            player2.animator.speed = 1f;
        }
    }

    /// <summary>
    /// Binds roster infos to pool slots by position and builds each look from the model definition
    /// the info names. The roster must not be longer than the pool of 11. The whole pool array
    /// becomes rosterPlayers, even if the roster is shorter.
    /// </summary>
    public void generatePlayers()
    {
        Team yourTeam = Match.mmd.yourTeam;
        PlayerInfo[] rosterPlayerInfos = yourTeam.rosterPlayerInfos;
        for (int i = 0; i < rosterPlayerInfos.Length; i++)
        {
            yourPlayers[i].info = rosterPlayerInfos[i];
            yourPlayers[i].createPlayer(AllModelDefinations.amd.getModelDefination(rosterPlayerInfos[i].modelDefinationPrefabName));
        }
        yourTeam.rosterPlayers = yourPlayers;
        // captainIndex indexes the pool array, which follows roster order because slots were
        // filled by position.
        yourTeam.captain = yourPlayers[yourTeam.captainIndex];
        yourTeam.captain.isCaptain = true;
        Team opponentTeam = Match.mmd.opponentTeam;
        rosterPlayerInfos = opponentTeam.rosterPlayerInfos;
        for (int j = 0; j < rosterPlayerInfos.Length; j++)
        {
            oppPlayers[j].info = rosterPlayerInfos[j];
            oppPlayers[j].createPlayer(AllModelDefinations.amd.getModelDefination(rosterPlayerInfos[j].modelDefinationPrefabName));
        }
        opponentTeam.rosterPlayers = oppPlayers;
        opponentTeam.captain = oppPlayers[opponentTeam.captainIndex];
        opponentTeam.captain.isCaptain = true;
        // Must run before setMP_PlayersFieldArrangements, which reads the bowlers arrays created
        // here.
        setBowlingOrder(opponentTeam, yourTeam);
        if (Match.mmd.isMultiplayerMatch)
        {
            setMP_PlayersFieldArrangements();
        }
    }

    /// <summary>
    /// Rebuilds each team's bowlers from its bowlingOrder keys, searching only that team's own pool
    /// array.
    /// </summary>
    private void setBowlingOrder(Team oppTeam, Team yourTeam)
    {
        oppTeam.bowlers = new Player[oppTeam.bowlingOrder.Length];
        for (int i = 0; i < oppTeam.bowlingOrder.Length; i++)
        {
            oppTeam.bowlers[i] = getPlayer(oppTeam.bowlingOrder[i], oppPlayers);
        }
        yourTeam.bowlers = new Player[yourTeam.bowlingOrder.Length];
        for (int j = 0; j < yourTeam.bowlingOrder.Length; j++)
        {
            yourTeam.bowlers[j] = getPlayer(yourTeam.bowlingOrder[j], yourPlayers);
        }
    }

    /// <summary>
    /// preferredFieldArrangements is read at the same index as bowlers, so it needs at least as
    /// many entries as the bowling order.
    /// </summary>
    private void setMP_PlayersFieldArrangements()
    {
        if (Match.mmd.isMultiplayerMatch)
        {
            for (int i = 0; i < Match.mmd.yourTeam.bowlers.Length; i++)
            {
                Match.mmd.yourTeam.bowlers[i].preferredFiedlArrangement = Match.mmd.yourTeam.preferredFieldArrangements[i];
            }
            for (int j = 0; j < Match.mmd.opponentTeam.bowlers.Length; j++)
            {
                Match.mmd.opponentTeam.bowlers[j].preferredFiedlArrangement = Match.mmd.opponentTeam.preferredFieldArrangements[j];
            }
        }
    }

    public void hideDemoBallInHand()
    {
        Player[] array = yourPlayers;
        foreach (Player player in array)
        {
            player.playerRenderer.hideDemoBallInHand();
        }
        array = oppPlayers;
        foreach (Player player2 in array)
        {
            player2.playerRenderer.hideDemoBallInHand();
        }
    }

    public void resetPlayerMachines()
    {
        Player[] array = yourPlayers;
        foreach (Player player in array)
        {
            player.resetPlayerMachine();
        }
        array = oppPlayers;
        foreach (Player player2 in array)
        {
            player2.resetPlayerMachine();
        }
    }

    /// <summary>
    /// Singleton guard. A later instance removes its component and immediately destroys its game
    /// object. The first instance survives scene loads and builds the pool at once.
    /// </summary>
    private void Awake()
    {
        if (pp != null)
        {
            if (pp != this)
            {
                Object.Destroy(this);
                Object.DestroyImmediate(base.gameObject);
            }
            return;
        }
        Object.DontDestroyOnLoad(this);
        pp = this;
        generateModels();
    }

    private void Start()
    {
    }

    /// <summary>
    /// Returns true as soon as any player on either side has playerStillRunning set; your side is
    /// checked first.
    /// </summary>
    public bool checkIfPlayersStillRunning()
    {
        Player[] array = yourPlayers;
        foreach (Player player in array)
        {
            if (player.playerStillRunning)
            {
                return true;
            }
        }
        array = oppPlayers;
        foreach (Player player2 in array)
        {
            if (player2.playerStillRunning)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Refreshes at most one player per frame while the game state is "MatchRunning1". With 11 per
    /// side, i runs 1 to 10 for your side, and 11 to 21 map to oppPlayers[0] to [10]. At 22 it
    /// resets to -1, so the next frame refreshes yourPlayers[0], and a full pass takes 23 frames.
    /// </summary>
    private void Update()
    {
        if (GameManager.gm && GameManager.gm.currentState == "MatchRunning1" && isRefreshingModels)
        {
            i++;
            if (i < yourPlayers.Length)
            {
                yourPlayers[i].playerRenderer.refreshModel();
            }
            else if (i < yourPlayers.Length + oppPlayers.Length)
            {
                oppPlayers[i - yourPlayers.Length].playerRenderer.refreshModel();
            }
            else
            {
                i = -1;
            }
        }
    }

    /// <summary>
    /// Applies one LOD switch distance to every pooled renderer, which refreshModel compares with
    /// the camera distance.
    /// </summary>
    public void setModelLODFromQualitySettings(float LODDistance)
    {
        Player[] array = yourPlayers;
        foreach (Player player in array)
        {
            player.playerRenderer.LODdistance = LODDistance;
        }
        array = oppPlayers;
        foreach (Player player2 in array)
        {
            player2.playerRenderer.LODdistance = LODDistance;
        }
    }

    /// <summary>
    /// For each player, stops either Unity coroutines or the MEC ones, depending on
    /// SwitchingCoroutine's current flag.
    /// </summary>
    public void StoptheCoroutines()
    {
        Player[] array = yourPlayers;
        foreach (Player player in array)
        {
            if (!SwitchingCoroutine.instance.Switch_To_MEC)
            {
                player.StopAllCoroutines();
            }
            else
            {
                player.StopAllCoroutines_MEC();
            }
        }
        array = oppPlayers;
        foreach (Player player2 in array)
        {
            if (!SwitchingCoroutine.instance.Switch_To_MEC)
            {
                player2.StopAllCoroutines();
            }
            else
            {
                player2.StopAllCoroutines_MEC();
            }
        }
    }
}
