using GreedyGame.Runtime;
using UnityEngine;

/// <summary>
/// Unlike the other element components, this one has no ad unit and registers nothing with the
/// agent.
/// </summary>
public class GreedyElementStadium : MonoBehaviour
{
  // Start is called before the first frame update
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }
}
