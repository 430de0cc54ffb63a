//the kind of match a GameMode plays (GameMode.mode)
public enum Mode {
	FULLGAME,
	TEST,
	QUICK,
	T20,
	CHASETARGET,
	FIRST_10,
	SINGLEINNING,
	TURBO,
	FRIEND_MATCH
}
