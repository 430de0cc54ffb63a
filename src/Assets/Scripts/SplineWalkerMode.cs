//what a SplineWalker does at the end of its spline
public enum SplineWalkerMode {
	Once,
	Loop,
	PingPong
}
