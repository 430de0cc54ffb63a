/*
 * Describes one kind of special delivery by a name, a bounce point, a spin or swing value and a
 * speed. Six preset static instances are the values SpecialBallPanel assigns to
 * BowlingUser.bUI.sbp.
 */
using UnityEngine;

public class SpecialBallProperty {

    public SpecialBallProperty(string name, Vector3 bounceAt, float isSpinSwingValue, float speed) {
        this.name = name;
        this.bounceAt = bounceAt;
        this.isSpinSwingValue = isSpinSwingValue;
        this.speed = speed;
    }

    public string name;
    public Vector3 bounceAt;
    public float isSpinSwingValue;
    public float speed;

    /// <summary>
    /// All presets bounce at z 9 except reverseSwing at z 5; googly uses 0.2, while carrom and
    /// doosra use -0.2. The statics are shared objects with public fields, so changing one affects
    /// every user.
    /// </summary>
    public static SpecialBallProperty googly = new SpecialBallProperty (name: "Googly", bounceAt: new Vector3(x:0f, y:0f, z:9f), isSpinSwingValue: 0.2f, speed: 22f);
    public static SpecialBallProperty flipper = new SpecialBallProperty (name: "Flipper", bounceAt: new Vector3(x:0f, y:0f, z:9f), isSpinSwingValue: 0f, speed: 25f);
    public static SpecialBallProperty carrom = new SpecialBallProperty (name: "Carrom", bounceAt: new Vector3(x:0f, y:0f, z:9f), isSpinSwingValue: -0.2f, speed: 22f);
    public static SpecialBallProperty doosra = new SpecialBallProperty (name: "Doosra", bounceAt: new Vector3(x:0f, y:0f, z:9f), isSpinSwingValue: -0.2f, speed: 22f);
    public static SpecialBallProperty yorker = new SpecialBallProperty (name: "Yorker", bounceAt: new Vector3(x:0f, y:0f, z:9f), isSpinSwingValue: 0f, speed: 36f);
    public static SpecialBallProperty reverseSwing = new SpecialBallProperty (name: "ReverseSwing", bounceAt: new Vector3(x:0f, y:0f, z:5f), isSpinSwingValue: 0f, speed: 30f);

}
