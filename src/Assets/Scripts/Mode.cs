//the kind of match a GameMode plays (GameMode.mode); the chase of a made-up first innings is read under several names
public enum Mode {
	FULLGAME,
	TEST,
	CHASETARGET,
	QUICK = CHASETARGET,
	T20 = CHASETARGET,
	FIRST_10 = CHASETARGET,
	SINGLEINNING = CHASETARGET,
	TURBO = CHASETARGET,
	FRIEND_MATCH
}
