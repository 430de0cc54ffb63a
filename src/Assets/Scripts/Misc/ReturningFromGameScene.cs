/*
 * Keeps a static handle to the latest instance, a return flag and a fresh multiplayer tournament
 * config.
 */
using UnityEngine;

public class ReturningFromGameScene : MonoBehaviour
{
	public static ReturningFromGameScene instance;  

	public bool mpIsReturningFromGameScene;
    
    [Header("MULTIPLAYER")]

    public MpTournament mpTournamentConfig;

    void Awake()
	{
		instance = this;
        mpTournamentConfig = new MpTournament();
	}
	

}
