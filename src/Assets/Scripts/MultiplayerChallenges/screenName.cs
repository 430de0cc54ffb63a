// The challenge-mode screen on top (MpModeScreen.currentScreen), so the back key closes it.
public enum screenName
{
    NONE,
    E_TEAM,
    STRATEGY,
    M_SETTING,
    M_MAKING
}
