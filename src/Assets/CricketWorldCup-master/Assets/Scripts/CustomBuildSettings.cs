//Settings chosen for this build of the game
public static class CustomBuildSettings
{
	//full player models and cut scenes (false: the low end device models)
	public static bool isForHighEndDevices = true;
	//a match saved by another version of the game can be resumed
	public static bool isSaveModeCompatible = false;
}
