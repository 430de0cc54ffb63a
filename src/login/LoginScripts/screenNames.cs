//the multiplayer dashboard screen shown over LoadMPDashBoardScreen (its back key returns to NONE)
public enum screenNames {
	NONE,
	STORE,
	E_TEAM,
	STRATEGY,
	STATS,
	LEADERBOARD,
	J_ROOM,
	D_BONUS
}
