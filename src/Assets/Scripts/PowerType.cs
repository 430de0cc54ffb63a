//the power level chosen on the PowerMeter: its index 0-8 (0 off, 6-8 lofted shots)
public enum PowerType {
	OFF = 0,
	LOFTED_LEG_SPIN = 6
}
