using GreedyGame.Runtime;
using UnityEngine;

/// <summary>
/// Each registration in Start is paired with unregistering in OnDestroy, so the agent is told when
/// this object goes away.
/// </summary>
public class GreedyElement : MonoBehaviour
{
    public Texture2D defaultTexture;
    public string ad_unit;
    // Start is called before the first frame update
    void Start()
    {
        GreedyGameAgent.Instance.registerGameObject(gameObject, defaultTexture, ad_unit);
    }

    void OnDestroy()
    {
        GreedyGameAgent.Instance.unregisterGameObject(gameObject);
    }
}
