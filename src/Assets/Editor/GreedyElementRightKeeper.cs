/*
 * Registers this object, its ad unit and a placeholder texture from Resources with the GreedyGame
 * agent on Start, and unregisters it when destroyed.
 */
using GreedyGame.Runtime;
using UnityEngine;

public class GreedyElementRightKeeper : MonoBehaviour
{
  public string ad_unit;
  // Start is called before the first frame update
  void Start()
  {
      Texture2D placeholder = (Texture2D)Resources.Load("AdTexture/rightsidekeeper-native7");
      GreedyGameAgent.Instance.registerGameObject(gameObject, placeholder, ad_unit);

  }

  void OnDestroy()
  {
      GreedyGameAgent.Instance.unregisterGameObject(gameObject);

  }
}
