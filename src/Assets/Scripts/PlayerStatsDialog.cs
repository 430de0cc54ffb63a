/*
 * Fills a player stats panel from one PlayerInfo and toggles its visibility. show activates the
 * panel and writes three tables: basic details, per-skill ability and form, and strengths and
 * weaknesses, with rows in batting, bowling, fielding order.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatsDialog : MonoBehaviour
{
    public Table basicInfo;
    public Table performanceStats;
    public Table strengthsWeaknesses;

    public void show(PlayerInfo pi)
    {
        Debug.Log("PlayerStatsDialog:show()");
        gameObject.SetActive(true);

        // Row 0 gets six cells; handedness shows as RHB when isRightHanded is true and as LHB
        // otherwise.
        basicInfo.setTexts(0, new string[] { "NAME : " + pi.name, "AGE : " + pi.age, "COUNTRY : " + pi.country, "ROLE: " + pi.role, (pi.isRightHanded) ? "STYLE : RHB" : "STYLE : LHB" ,"S/R : " + pi.sr});

        // Ability is on a 0 to 5 scale and shown as a percentage, so 5 gives "100%"; the second
        // cell holds FormUtil's form text.
        performanceStats.setTexts(0, new string[] { pi.ability.batting * 20 + "%", FormUtil.getForm(pi.battingForm) });
        performanceStats.setTexts(1, new string[] { pi.ability.bowling * 20 + "%", FormUtil.getForm(pi.bowlingForm) });
        performanceStats.setTexts(2, new string[] { pi.ability.fielding * 20 + "%", FormUtil.getForm(pi.fieldingForm) });
        // The form cell, column 1 of each row, is tinted with FormUtil's colour for the same form
        // value.
        performanceStats.texts[0].texts[1].color = FormUtil.getFormColor(pi.battingForm);
        performanceStats.texts[1].texts[1].color = FormUtil.getFormColor(pi.bowlingForm);
        performanceStats.texts[2].texts[1].color = FormUtil.getFormColor(pi.fieldingForm);
        // Bar width is anchorMax.x = ability / 5 * 0.9 + 0.1, so ability 0 still leaves a 0.1
        // sliver and ability 5 fills to 1.
        performanceStats.images[0].images[0].rectTransform.anchorMax = MyMath.setX(performanceStats.images[0].images[0].rectTransform.anchorMax, pi.ability.batting / 5 * 0.9f + 0.1f);
        performanceStats.images[1].images[0].rectTransform.anchorMax = MyMath.setX(performanceStats.images[1].images[0].rectTransform.anchorMax, pi.ability.bowling / 5 * 0.9f + 0.1f);
        performanceStats.images[2].images[0].rectTransform.anchorMax = MyMath.setX(performanceStats.images[2].images[0].rectTransform.anchorMax, pi.ability.fielding / 5 * 0.9f + 0.1f);

        strengthsWeaknesses.setTexts(0, new string[] { pi.battingStrength, pi.battingWeakness });
        strengthsWeaknesses.setTexts(1, new string[] { pi.bowlingStrength, pi.bowlingWeakness });
        strengthsWeaknesses.setTexts(2, new string[] { pi.fieldingStrength, pi.fieldingWeakness });
    }

    public void hide()
    {
        Debug.Log("PlayerStatsDialog:hide()");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Button hook; closing only hides the panel, so the next show reuses it.
    /// </summary>
    public void closeButton()
    {
        Debug.Log("PlayerStatsDialog:closeButton()");
        hide();

    }
}
