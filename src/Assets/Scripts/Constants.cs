public static class Constants {
	//seconds and milliseconds set to zero when a DateTime is truncated to the minute
	public const int DATETIME_SECS_ZERO = 0;
	public const int DATETIME_MILLI_ZERO = 0;
}
