/*
 * Shows one bowler row: name, a type label derived from the turn range, top speed in km/h and the
 * name of the assigned field plan. openFieldPlan records this row and its slot on
 * TeamStrategyScreen and opens field selection. setFieldPLan updates both the stored plan index
 * and its label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ROLBowlerItem : MonoBehaviour {

    public Text playerName, playerType, playerSpeed, fieldPlan;
    public PlayerInfo playerInfo;

    int index;
    public int fieldPlanIndex;

    public void setData(PlayerInfo playerData, int fieldPlanIndex)
    {
        playerInfo = playerData;
        playerName.text = playerData.name;
        transform.parent.gameObject.name = playerData.name;
        string bowlerType = string.Empty;
        // The side whose turn magnitude is larger and past 0.25 wins. For example, minTurn -0.1
        // with maxTurn 0.4 gives Off Spin, -0.5 with 0.3 gives Leg Spin, and -0.2 with 0.2 gives
        // Spin. The pace kinds use the same test for in/out swing. A bowler with none of the three
        // flags gets an empty label.
        if (playerData.ability.isSpinBowler)
        {
            if (playerData.ability.maxTurn > 0.25f && Mathf.Abs(playerData.ability.minTurn) < playerData.ability.maxTurn)
                bowlerType = "Off Spin";
            else if (playerData.ability.minTurn < -0.25f && Mathf.Abs(playerData.ability.minTurn) > playerData.ability.maxTurn)
                bowlerType = "Leg Spin";
            else
                bowlerType = "Spin";
        }
        else if (playerData.ability.isFastBowler)
        {
            if (playerData.ability.maxTurn > 0.25f && Mathf.Abs(playerData.ability.minTurn) < playerData.ability.maxTurn)
                bowlerType = "In Swing Med";
            else if (playerData.ability.minTurn < -0.25f && Mathf.Abs(playerData.ability.minTurn) > playerData.ability.maxTurn)
                bowlerType = "Out Swing Med";
            else
                bowlerType = "Med Fast";
        }
        else if (playerData.ability.isSFastBowler)
        {
            if (playerData.ability.maxTurn > 0.25f && Mathf.Abs(playerData.ability.minTurn) < playerData.ability.maxTurn)
                bowlerType = "In Swing Fast";
            else if (playerData.ability.minTurn < -0.25f && Mathf.Abs(playerData.ability.minTurn) > playerData.ability.maxTurn)
                bowlerType = "Out Swing Fast";
            else
                bowlerType = "Fast";
        }
        playerType.text = bowlerType.ToUpper();
        // Multiplies by 3.6 (m/s to km/h) and rounds to a whole number, so 40 becomes "144 Kmph".
        playerSpeed.text = (playerData.ability.maxBowlingSpeed * 3.6f).ToString("f0")+" Kmph";
        setFieldPLan(fieldPlanIndex);
            }

    public void openFieldPlan()
    {
        // The slot index comes from the drag handler, so it reflects the row's position after any
        // reordering.
        index = GetComponentInParent<ROLDragHandler>().uiIndex;
        TeamStrategyScreen.instance.showFieldSelection(fieldPlanIndex);
        TeamStrategyScreen.instance.selectedBowlerIndex = index;
        TeamStrategyScreen.instance.selectedBowler = this;
        if (CustomPopUp.instance != null)
        {
            CustomPopUp.instance.hide();
        }
    }

    public void setFieldPLan(int value)
    {
        fieldPlanIndex = value;
        // value must be a valid index into fieldArrangements.
        fieldPlan.text = FieldManagerMainMenu.fm.fieldArrangements[fieldPlanIndex].arrangementName.ToUpper();
    }

    public void showInfo()
    {
        InstantiatePlayerStatsDialog.instance.InstantiatePrefab().show(playerInfo);
    }
}
