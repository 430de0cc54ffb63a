using UnityEngine;
using UnityEngine.UI;

//the field the user sets by hand (the last of FieldManager's arrangements): checks it against the fielding rule before the radar closes
public class ManualFielding : MonoBehaviour
{
    public static ManualFielding instance;

    public CanvasGroup warningMessage;
    public Color normalMarkerColor = Color.white;
    public int maxFieldersOnLegSide = 5;

    void Awake()
    {
        instance = this;
    }

    //at most maxFieldersOnLegSide fielders on the batsman's leg side (x > 0 for a right-hander, as the keeper stands off side at x < 0); shows the warning if not
    public bool checkIfFieldArrangementIsCorrect()
    {
        FieldArrangement custom = FieldManager.fm.fieldArrangements[FieldManager.fm.fieldArrangements.Length - 1];
        float legSide = Match.mmd.currentInnings.battingTeam.currentBatsman.info.isRightHanded ? 1f : -1f;
        int onLegSide = 0;
        foreach (FieldPosition fp in custom.fieldPositions)
        {
            if (fp.position.x * legSide > 0)
                onLegSide++;
        }
        bool correct = onLegSide <= maxFieldersOnLegSide;
        warningMessage.alpha = correct ? 0f : 1f;
        return correct;
    }
}
