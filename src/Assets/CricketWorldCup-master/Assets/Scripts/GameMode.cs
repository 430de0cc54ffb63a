//a match format: the modes and overs it offers; the presets are replaced by MlAppConfig when it loads
[System.Serializable]
public class GameMode {
	public string name;
	public string difficulty;
	public Mode mode;
	public Mode[] allowedModes;
	public int defaultModeIndex;
	public int[] allowedOvers;
	public int defaultOverIndex;
	public int[] maxOversPerBowler;
	public int[] followOnRuns;
	public BowlingSequence bowlingSequence;
	public BowlingSequence[] bowlingSequenceArray;

	public static GameMode quick = create ("QUICK", new Mode[] { Mode.FULLGAME, Mode.CHASETARGET }, new int[] { 2, 5, 10 }, new int[] { 1, 1, 2 });
	public static GameMode tournamentBlitz = create ("TOURNAMENT", new Mode[] { Mode.FULLGAME }, new int[] { 2, 5, 10 }, new int[] { 1, 1, 2 });
	public static GameMode t20 = create ("T20", new Mode[] { Mode.FULLGAME }, new int[] { 20 }, new int[] { 4 });
	public static GameMode oneDay = create ("ONE DAY", new Mode[] { Mode.FULLGAME }, new int[] { 50 }, new int[] { 10 });
	public static GameMode testMatch = create ("TEST", new Mode[] { Mode.TEST }, new int[] { 90 }, new int[] { 90 }, new int[] { 200 });
	public static GameMode multiplayer = create ("MULTIPLAYER", new Mode[] { Mode.FULLGAME, Mode.FULLGAME }, new int[] { 2, 5 }, new int[] { 1, 1 });

	public static GameMode create (string name, Mode[] allowedModes, int[] allowedOvers, int[] maxOversPerBowler, int[] followOnRuns = null) {
		GameMode gm = new GameMode () { name = name, mode = allowedModes [0], allowedModes = allowedModes, allowedOvers = allowedOvers,
			maxOversPerBowler = maxOversPerBowler, followOnRuns = followOnRuns ?? new int[allowedOvers.Length] };
		//the five bowlers (indexes 0-4) bowl an over each in turn, so none passes his limit (overs / 5)
		gm.bowlingSequenceArray = new BowlingSequence[allowedOvers.Length];
		for (int i = 0; i < allowedOvers.Length; i++)
			gm.bowlingSequenceArray [i] = new BowlingSequence (new BowlingSession[] { new BowlingSession (0, 4, 1) });
		gm.bowlingSequence = gm.bowlingSequenceArray [0];
		return gm;
	}

	public static string modeToString (Mode mode) {
		return mode.ToString ();
	}
}
