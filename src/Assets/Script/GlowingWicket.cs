using UnityEngine;

//makes the stumps glow while enabled (AnimationEventReciverWickets turns it on when the ball hits them)
public class GlowingWicket : MonoBehaviour {
    public Renderer[] stumps;
    public Color glowColor = Color.yellow;
    public float pulsesPerSecond = 2f;
    Color[] normalColors;

    void Awake() {
        enabled = false;
    }

    void OnEnable() {
        normalColors = new Color[stumps.Length];
        for (int i = 0; i < stumps.Length; i++)
            normalColors[i] = stumps[i].material.color;
    }

    void Update() {
        float t = Mathf.PingPong(Time.time * pulsesPerSecond, 1f);
        for (int i = 0; i < stumps.Length; i++)
            stumps[i].material.color = Color.Lerp(normalColors[i], glowColor, t);
    }

    void OnDisable() {
        for (int i = 0; normalColors != null && i < stumps.Length; i++)
            stumps[i].material.color = normalColors[i];
    }
}
