//the kind of delivery a bowler sends down (BallChar.balltype)
public enum BallType {
	FAST,
	SPIN,
	SWING
}
