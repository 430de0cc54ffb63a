//the states of GameManager.currentState
public static class GameStates {
	public const string MatchRunning1 = "MatchRunning1";
}
