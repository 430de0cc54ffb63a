/*
 * Drives the shot power meter: a fill value in 0 to 1 is snapped to one of nine levels, and the
 * level index becomes the current PowerType. That type then picks the swipe range and blends
 * between low- and high-power animation curves for the current difficulty. The slider lets the
 * player set the value directly, and highLight greys out and locks the meter.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerMeter : MonoBehaviour
{
    [Header("SetFromInspector")]
    public Image fill;
    public GameObject canvasGO;
    public Slider slider;
    private GameObject sliderGO;
    public Image colorIndicator;
    public Slider fillIndicatorSlider;

    public int index;
    public PowerType powerType;

    [Header("PowerTypeBehaviour")]
    public AnimationCurvePair easy;
    public AnimationCurvePair medium;
    public AnimationCurvePair hard;



    public static PowerMeter pm;

    [Header("Others")]
    public float fillAmount;
    public bool sliderUsed;

    public Color[] sliderColors;
    [Header("Digitiser")]
    public readonly float[] clampPoints =  {0.13f, 0.23f, 0.34f, 0.45f, 0.55f, 0.66f, 0.77f, 0.88f, 1f };
    public float[] allowedSwipeRangeMin = { -6, -6, -6, -5, -5, -4.5f, -4.5f, -3, -3, };
    public float[] allowedSwipeRangeMax = { +5, +5, +5, +4, +4, +4, +4, +3.5f, +3.5f, };

    public void Awake()
    {
        pm = this;
        sliderGO = slider.gameObject;
    }

    public void setFill(float value)
    {
        fillAmount = Mathf.Clamp(value, 0, 1);
        // The snapped value drives the image, while fillIndicatorSlider shows the unsnapped
        // fillAmount.
        fill.fillAmount = MyMath.clampToArrayPoints(fillAmount, clampPoints, out index);
        powerType = (PowerType)index;
        fillIndicatorSlider.value = fillAmount;
    }

    public void addFill(float value)
    {
        fillAmount += value;
        fillAmount = Mathf.Clamp(fillAmount, 0, 1);
        fill.fillAmount = MyMath.clampToArrayPoints(fillAmount, clampPoints, out index);
        powerType = (PowerType)index;
        fillIndicatorSlider.value = fillAmount;
    }

    public void onSliderValueChanged(float f)
    {
        sliderUsed = true;
        setFill(f);
        // sliderColors needs an entry for every index the snapping can return.
        colorIndicator.color = sliderColors[index];
    }

    public void highLight(bool value)
    {
        if (value)
        {
            fill.color = MyMath.setColorGray(fill.color, 170);
            slider.interactable = false;
            sliderGO.SetActive(false);
            // Locking also hides the canvas, and the unlock branch does not show it again; show()
            // has to be called for that.
            canvasGO.SetActive(false);
        }
        else
        {
            fill.color = MyMath.setColorGray(fill.color, 255);
            slider.interactable = true;
            sliderGO.SetActive(true);
        }
    }

    public void show()
    {
        canvasGO.SetActive(true);
    }

    public void hide()
    {
        canvasGO.SetActive(false);
    }

    public float Evaluate(float t, string difficulty)
    {
        // Curves are picked from Match.mmd.difficulty; any value other than EASY or MEDIUM uses
        // hard.
        AnimationCurvePair curvePair = (Match.mmd.difficulty == "EASY") ? easy : ((Match.mmd.difficulty == "MEDIUM") ? medium : hard);
        // Level index over 8 is the blend weight: index 0 uses only the low-power curve, index 8
        // only the high one, and index 4 sits halfway.
        return curvePair.Evaluate(t, (int)powerType / 8f);
    }

    public float swipeAllowedMin()
    {
        return allowedSwipeRangeMin[(int)powerType];
    }

    public float swipeAllowedMax()
    {
        return allowedSwipeRangeMax[(int)powerType];
    }
}

public static class PowerTypeMethods
{
    public static bool allowsLofted(this PowerType powerType)
    {
        // Depends on enum order: every PowerType at or after LOFTED_LEG_SPIN allows a lofted shot.
        if (powerType < PowerType.LOFTED_LEG_SPIN)
        {
            return false;
        }
        return true;
    }
}

[System.Serializable]
public class AnimationCurvePair
{
    public AnimationCurve highPower;
    public AnimationCurve lowPower;

    public float Evaluate(float t, float power01)
    {
        // Mathf.Lerp clamps power01 to the range 0 to 1.
        return Mathf.Lerp(lowPower.Evaluate(t), highPower.Evaluate(t), power01);
    }
}
