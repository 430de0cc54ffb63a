//pitch numbers; MpInboxItem passes one where Team takes a rank (a challenge team has none)
public static class numPitches
{
	public const int torontoZX = 0;
}
