//the role a batting player's animator plays: the striker (Batsman0) or the non-striker (Runner1)
public enum AnRole {
	Batsman0,
	Runner1
}
