//how a batsman got out on a delivery (BallChar.outType); NOT_OUT until a wicket falls
public enum OUT_TYPE {
	NOT_OUT,
	BOLD_CATCH_LBW,
	BOLD,
	CATCH,
	LBW,
	RUNOUT
}
