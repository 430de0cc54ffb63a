using UnityEngine;
using UnityEngine.UI;

//one batsman's row of the batting sheet (BattingSheetDataAssignment)
public class ShowBattingSheet : MonoBehaviour
{
    public Text palName;
    public Text palStatus;
    public Text palRuns;
    public Text palBalls;
}
